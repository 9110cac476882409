/*
 * Checks the combat rules on a lone player set up by StartAlone. Enemies are placed with the Enemy
 * helper, damage is sent through gm.UsingEvent, and time passes through game.Run and through
 * Until, which waits on a condition. The tests then assert on the states of the player and the
 * enemies, the score and combo counters on gm, and which objects remain in Engine.Objects.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Jobs 3, 4 and 7 to 12 and 16: moving, attacking, enemies, damage, kills, shields, levels, combos.</summary>
public class CombatTests : Play
{
    [Fact]
    public void HoldingTurnsThenRunsTowardsThePoint_AndAPressOnTheUiIsIgnored()
    {
        StartAlone();
        Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(20, 0, 0));
        EventSystem.current.pointerOnUI = true;
        game.Hold(screen.x, screen.y, 30);
        Assert.Equal((State.Idle, 0f), (player.currentState, player.transform.forward.x));

        EventSystem.current.pointerOnUI = false;
        Input.mousePosition = screen;
        Input.mouseHeld = true;
        // After six held frames the player already faces the point but is still Idle, which shows
        // that turning comes before running.
        game.Run(6);
        Assert.Equal(State.Idle, player.currentState);
        Assert.True(player.transform.forward.x > 0.99f);
        game.Run(30);
        Assert.Equal(State.Run, player.currentState);
        Assert.True(player.transform.position.x > 1);
        Assert.Equal(("跑", 2f), (player.animator.clip, player.animator.speed));
        Input.ReleaseMouse();
        game.Run(1);
        Assert.Equal(State.Idle, player.currentState);
    }

    [Fact]
    public void AClickWindsUpSwingsRecoversAndIdles()
    {
        StartAlone();
        Tap(0, 10);
        Assert.Equal(State.Ready, player.currentState);
        game.Run(1);
        Assert.Equal(("准备", 5f), (player.animator.clip, player.animator.speed));
        Assert.True(Until(() => player.currentState == State.Attack, 13));
        Assert.True(player.attackCollider.enabled && player.trailRenderer.enabled && audio.玩家.isPlaying);
        game.Run(1);
        // The swing drives the player forward; with no turn made beforehand, the direction checked
        // is +z.
        Assert.True(player.myRigidbody.velocity.z > 10);
        Assert.True(Until(() => player.currentState == State.End, 13));
        Assert.False(player.attackCollider.enabled || player.trailRenderer.enabled);
        Assert.True(Until(() => player.currentState == State.Idle, 13));
    }

    [Fact]
    public void AnEnemyChasesWindsUpAndHurtsThePlayerOnContact()
    {
        StartAlone();
        Enemy enemy = Enemy(0, 15, 0);
        // While the enemy is in State.Run it is asserted to reach x below 14, so it moves in on
        // the player before winding up.
        enemy.攻击距离 = 6;
        game.Run(30);
        Assert.Equal(State.Run, enemy.currentState);
        Assert.True(enemy.transform.position.x < 14);
        Assert.True(Until(() => enemy.currentState == State.Ready));
        Assert.True(Until(() => player.currentState == State.Die, 120));
        Assert.Equal(GameState.死亡, gm.gameState);
    }

    [Fact]
    public void AShooterFiresAShotThatHurtsItsTarget_AndWallsEndShots()
    {
        StartAlone();
        Enemy archer = Enemy(2, 20, 0);
        Assert.True(Until(() => Under<Bullet_1>(gm.子弹粒子父类).Count > 0));
        Assert.Equal("Player", Under<Bullet_1>(gm.子弹粒子父类)[0].目标层);
        Assert.True(Until(() => player.currentState == State.Die, 120));

        // A shot placed at x 30 and aimed along +x has nothing ahead of it, so its removal within
        // 150 frames is taken as the wall ending it.
        Bullet_1 shot = Object.Instantiate(archer.bullet, new Vector3(30, 1, 0), Quaternion.identity);
        shot.transform.forward = Vector3.right;
        Assert.True(Until(() => !Engine.Objects.Contains(shot.gameObject), 150));
    }

    [Fact]
    public void DamageHurtsOnlyItsTarget_ButNotThroughAShieldOrMidSwing()
    {
        StartAlone();
        Enemy hit = Enemy(3, 10, 10);
        Enemy other = Enemy(3, -10, 10);
        game.Run(1);
        gm.UsingEvent(new DamageAttribute(hit.transform, 1));
        // Only the transform named in the DamageAttribute loses HP: the hit enemy is at 1 while
        // the other of the same kind is still at 2.
        Assert.Equal((1, 2), (hit.currentHP, other.currentHP));
        AttackEffects effect = Under<AttackEffects>(gm.子弹粒子父类).Single();
        Assert.True(Until(() => effect.transform.localScale.y < 1, 2));
        Assert.True(Until(() => !Engine.Objects.Contains(effect.gameObject), 30));

        // Two hits that must both be absorbed follow: one while 护盾时间 is above zero and one while
        // the player is in State.Attack; currentHP still being 1 afterwards shows that neither
        // counted.
        player.护盾时间 = 1;
        gm.UsingEvent(new DamageAttribute(player.transform, 1));
        player.护盾时间 = 0;
        player.currentState = State.Attack;
        gm.UsingEvent(new DamageAttribute(player.transform, 1));
        Assert.Equal(1, player.currentHP);
        player.currentState = State.Idle;
        // The same hit from Idle, with no 护盾时间 left, kills the player at 1 HP.
        gm.UsingEvent(new DamageAttribute(player.transform, 1));
        Assert.Equal(State.Die, player.currentState);
    }

    [Fact]
    public void KillsInOneSwingScoreWithTheComboAndShowTheMultiKill()
    {
        StartAlone();
        game.Run(90);
        Enemy[] enemies = { Enemy(0, 0, 3), Enemy(0, 2, 3) };
        foreach (Enemy e in enemies)
        {
            e.readyInterval = 10;
        }
        Tap(0, 6);
        Assert.True(Until(() => gm.总杀敌数量 == 2, 30));
        game.Run(1);
        Assert.Equal((5, 1, 0), (gm.分数, gm.连击次数, gm.generateEnemyControl.aliveEnemy));
        Assert.Equal(2, Under<MyParticle>(gm.子弹粒子父类).Count);
        Assert.True(audio.敌人.isPlaying);
        Assert.True(gm.textControl.gameObject.activeSelf);
        Assert.Equal("双杀", gm.textControl.spriteRenderer.sprite.name);
        Assert.True(Until(() => gm.textControl.transform.localScale.x >= 1, 10));
        Assert.True(Until(() => !gm.textControl.gameObject.activeSelf, 60));
        // After dying, the enemies lose their colliders and sink below y 0 within 480 frames; they
        // leave Engine.Objects within 130 more.
        Assert.All(enemies, e => Assert.False(e.rigidbodyCollider.enabled));
        Assert.True(Until(() => enemies[0].transform.position.y < 0, 480));
        Assert.True(Until(() => !Engine.Objects.Contains(enemies[0].gameObject), 130));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void KilledEnemiesDropAnItemNowAndThen_OnlyWithTheParticleOptionOn(bool particles)
    {
        StartAlone();
        ui.粒子.isOn = particles;
        int drops = 0;
        for (int i = 0; i < 200; i++)
        {
            Enemy enemy = Enemy(0, 20, 20);
            game.Run(1);
            gm.UsingEvent(new DamageAttribute(enemy.transform, 1));
            game.Run(1);
            drops += gm.item.是否启用 ? 1 : 0;
            // Clearing 是否启用 after each kill lets every later drop count again, so drops counts the
            // kills that set it rather than sticking at true.
            gm.item.是否启用 = false;
        }
        Assert.Equal(200, gm.总杀敌数量);
        // With the option on, 1 to 15 drops in 200 kills is accepted, a band wide enough for a
        // chance per kill; with it off, there must be none.
        Assert.InRange(drops, particles ? 1 : 0, particles ? 15 : 0);
    }

    [Theory]
    [InlineData(1, 0f)]
    [InlineData(2, 2f)]
    [InlineData(3, 4f)]
    [InlineData(4, 6f)]
    [InlineData(6, 8f)]
    public void KillsInOneSwingGiveAShield(int kills, float seconds)
    {
        StartAlone();
        gm.单次杀敌数 = kills;
        // Entering State.Attack is what turns 单次杀敌数 into shield time within one frame, and the
        // count is reset to 0 at the same time.
        player.currentState = State.Attack;
        game.Run(1);
        Assert.Equal(seconds, player.护盾时间);
        Assert.Equal(0, gm.单次杀敌数);
        game.Run(1);
        Assert.Equal(kills > 1, player.护盾.gameObject.activeSelf);
        gm.单次杀敌数 = 5;
        player.currentState = State.Attack;
        game.Run(1);
        // A second award of 5 kills while a shield is already running leaves 护盾时间 under 8; only
        // the one-kill case, which had no shield, may reach 8.
        Assert.True(player.护盾时间 < 8 || kills == 1);
    }

    [Fact]
    public void LevelsRiseByLevelTimesTenKillsUpToThirty()
    {
        StartAlone();
        gm.总杀敌数量 = 10;
        game.Run(1);
        // Reaching level 2 at 10 kills sets the next mark to 30, which is 10 + 2 × 10; reaching
        // level 3 at 30 sets it to 60, which is 30 + 3 × 10.
        Assert.Equal((2, 30), (gm.gameLevel, gm.难度升级条件));
        gm.总杀敌数量 = 29;
        game.Run(1);
        Assert.Equal(2, gm.gameLevel);
        gm.总杀敌数量 = 30;
        game.Run(1);
        Assert.Equal((3, 60), (gm.gameLevel, gm.难度升级条件));
        gm.gameLevel = 29;
        gm.总杀敌数量 = 1000;
        // Two frames are run from level 29 with far more kills than any mark, and the level must
        // stop at 30.
        game.Run(2);
        Assert.Equal(30, gm.gameLevel);
    }

    [Fact]
    public void TheComboShowsForOnePointTwoSecondsAfterAKill()
    {
        StartAlone();
        game.Run(90);
        Enemy(0, 0, 30);
        Enemy(0, 2, 30);
        game.Run(1);
        foreach (Enemy e in Under<Enemy>(gm.generateEnemyControl.transform))
        {
            gm.UsingEvent(new DamageAttribute(e.transform, 1));
            game.Run(30);
        }
        Assert.Equal((2, 1), (gm.总杀敌数量, gm.连击次数));
        Assert.Equal("+1", gm.连击面板.text);
        Assert.True(gm.连击面板.gameObject.activeSelf);
        // The panel is still shown 30 frames after the last kill and must be gone between 90 and
        // 110 frames after it.
        game.Run(60);
        Assert.True(Until(() => !gm.连击面板.gameObject.activeSelf, 20));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void AKilledEnemyPlaysItsDeathSoundWhileSoundIsOn(bool sound)
    {
        StartAlone();
        // 粒子 is held off in both cases, so only 音效 differs between them.
        ui.粒子.isOn = false;
        ui.音效.isOn = sound;
        Enemy enemy = Enemy(0, 20, 20);
        game.Run(1);
        gm.UsingEvent(new DamageAttribute(enemy.transform, 1));
        game.Run(1);
        Assert.Equal(1, gm.总杀敌数量);
        Assert.Equal(sound, audio.敌人.isPlaying);
    }
}
