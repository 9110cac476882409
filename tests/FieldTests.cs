/*
 * Checks the field around the player: enemy spawning and its pace by level, the dropped item and
 * the skill button, the skill emitters and the blades they fire, the heart pickups, the main
 * camera's shake and the MyCamera slide. The tests step the game with game.Run, press named
 * controls with game.Do, find objects by name with Game.Find, and list children of a parent with
 * Under.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Jobs 6, 13 to 15 and 26 to 28: spawning, items, skills, emitters and blades, hearts, the cameras.</summary>
public class FieldTests : Play
{
    /// <summary>
    /// The list is rebuilt on every use, so it always holds the enemies under the spawner's
    /// transform at that moment.
    /// </summary>
    List<Enemy> Enemies => Under<Enemy>(gm.generateEnemyControl.transform);

    [Fact]
    public void EnemiesSpawnOnlyInARunUpToLevelPlusTwo_AndClearEnemyRemovesThem()
    {
        game.Run(120);
        Assert.Empty(Enemies);
        game.Do("click 开始游戏按钮");
        // A 护盾时间 of 1000 keeps the player from being hurt for the whole wait, so the run is still
        // going when the enemies are counted.
        player.护盾时间 = 1000;
        game.Run(600);
        // At level 1 the cap is 1 + 2 = 3, so 600 frames of spawning stop at three enemies.
        Assert.Equal((3, 3), (Enemies.Count, gm.generateEnemyControl.aliveEnemy));
        Assert.All(Enemies, e => Assert.Contains(e.name, new[] { "僵尸", "骷髅兵" }));
        gm.generateEnemyControl.ClearEnemy();
        game.Run(1);
        // One frame after ClearEnemy the check allows at most one enemy to remain.
        Assert.True(Enemies.Count <= 1);
    }

    [Theory]
    [InlineData(1, 0.8f, 0.2f)]
    [InlineData(3, 0.7f, 0.2f)]
    [InlineData(5, 0.6f, 0.2f)]
    [InlineData(7, 0.5f, 0.2f)]
    [InlineData(15, 0.5f, 0.2f)]
    [InlineData(16, 0.3f, 1f)]
    public void TheSpawnIntervalAndAttackIntervalFollowTheLevel(int level, float interval, float attackInterval)
    {
        game.Do("click 开始游戏按钮");
        player.护盾时间 = 1000;
        gm.gameLevel = level;
        // Waiting for a second spawn lets Enemies.Last() be an enemy made after gameLevel was set.
        Assert.True(Until(() => gm.generateEnemyControl.currentCount == 2));
        Assert.Equal(interval, gm.generateEnemyControl.generateInterval);
        Assert.Equal(attackInterval, Enemies.Last().attackInterval);
    }

    [Fact]
    public void AnItemDropsSpinsAndGivesASkillWhenPickedUp()
    {
        StartAlone();
        gm.item.启用();
        Vector3 at = gm.item.transform.position;
        Assert.InRange(at.x, -35, 34);
        Assert.InRange(at.z, -18, 17);
        Assert.True(gm.item.model.gameObject.activeSelf && gm.item._collider.enabled && gm.item.particle.isPlaying);
        game.Run(10);
        Assert.NotEqual(0, gm.item.transform.rotation.z);
        // Only x and z are copied from the item, with y at 0, so the player stands on its spot;
        // picking it up adds one emitter under gm.wall.
        player.transform.position = new Vector3(at.x, 0, at.z);
        game.Run(2);
        Assert.Single(Under<EjectorControl>(gm.wall));
        Assert.True(audio.audioSource_道具.isPlaying);
        Assert.False(gm.item.是否启用 || gm.item.model.gameObject.activeSelf || gm.item._collider.enabled);
    }

    [Fact]
    public void TheSkillButtonFiresAtThePlayerAndCoolsDown()
    {
        StartAlone();
        player.transform.position = new Vector3(5, 0, 5);
        Skill skill = Game.Find<Skill>("技能按钮");
        game.Do("click 技能按钮");
        Assert.False(skill._button.interactable);
        Assert.True(skill.mask.enabled);
        // While the button is not interactable, game.Do answers with this text instead of clicking
        // it.
        Assert.Equal("技能按钮 cannot be clicked now", game.Do("click 技能按钮"));
        Assert.True(Until(() => Under<Bullet>(gm.子弹粒子父类).Count > 0, 5));
        Assert.All(Under<Bullet>(gm.子弹粒子父类), b => Assert.Equal((5f, 5f), (b.transform.position.x, b.transform.position.z)));
        float fill = skill.mask.fillAmount;
        game.Run(120);
        // 120 frames take away half of the mask, so the whole cool-down lasts about 240 frames,
        // and the next wait of up to 150 frames covers the rest.
        Assert.InRange(fill - skill.mask.fillAmount, 0.49f, 0.51f);
        Assert.True(Until(() => skill._button.interactable, 150));
        game.Run(1);
        Assert.False(skill.mask.enabled);
    }

    /// <summary>The new blades' first points while an emitter made from one of the skills prefabs runs.</summary>
    List<Vector3> Shots(int skill, out EjectorControl emitter)
    {
        emitter = Object.Instantiate(gm.prefabControl.skills[skill]).gameObject.GetComponent<EjectorControl>();
        var seen = new HashSet<Bullet>();
        var points = new List<Vector3>();
        // All 330 frames run whether or not the emitter has finished, so callers can also check
        // that the emitter is gone by then.
        for (int i = 0; i < 330; i++)
        {
            game.Run(1);
            // HashSet.Add is true only for a Bullet not seen before, so each blade's position is
            // recorded from the first frame it appears under gm.子弹粒子父类.
            foreach (Bullet b in Under<Bullet>(gm.子弹粒子父类).Where(seen.Add))
            {
                points.Add(b.transform.position);
            }
        }
        return points;
    }

    [Fact]
    public void EmittersShootTheirCountFromTheirSpotUntilTheirTimeIsUp()
    {
        StartAlone();
        player.transform.position = new Vector3(-5, 0, 4);
        List<Vector3> random = Shots(1, out EjectorControl emitter);
        Assert.InRange(random.Count, 12, 20);
        Assert.All(random, p => Assert.True(p.x >= -36 && p.x <= 33 && p.z >= -18 && p.z <= 17));
        // The emitter from skills[1] must be gone from Engine.Objects by the end of the 330
        // frames.
        Assert.DoesNotContain(emitter.gameObject, Engine.Objects);
        List<Vector3> fromPlayer = Shots(2, out _);
        Assert.InRange(fromPlayer.Count, 20, 30);
        Assert.All(fromPlayer, p => Assert.Equal((-5f, 4f), (p.x, p.z)));
        // skills[0] fires from the origin, not from the player, who is still standing at (−5, 4).
        Assert.All(Shots(0, out _), p => Assert.Equal((0f, 0f), (p.x, p.z)));
    }

    [Fact]
    public void ABladeFliesStopsIsRecalledAndGoes_HurtingEnemiesAndEndingOnWalls()
    {
        StartAlone();
        Bullet prefab = gm.prefabControl.skills[4].gameObject.GetComponent<EjectorControl>().发射物体;
        Bullet blade = Object.Instantiate(prefab);
        game.Run(1);
        Vector3 start = blade.transform.position;
        Assert.Equal(1, start.y);
        Assert.True(Until(() => blade.currentState == BulletState.停止, 40));
        Vector3 stop = blade.transform.position;
        Assert.InRange(Vector3.Distance(start, stop), 14, 16);
        game.Run(20);
        // Positions are compared as ToString text, which rounds to one decimal, so small float
        // drift does not fail the check.
        Assert.Equal(stop.ToString(), blade.transform.position.ToString());
        Assert.True(Until(() => blade.currentState == BulletState.撤回, 20));
        game.Run(20);
        // The blade flew 14 to 16 units out, so being under 10 from the start means it has come
        // back at least 4 units.
        Assert.True(Vector3.Distance(start, blade.transform.position) < 10);
        Assert.True(Until(() => !Engine.Objects.Contains(blade.gameObject), 20));

        Enemy enemy = Enemy(0, 10, 10);
        game.Run(1);
        Bullet hit = Object.Instantiate(prefab, new Vector3(10, 1, 10), Quaternion.identity);
        Bullet wall = Object.Instantiate(prefab, new Vector3(36, 1, 0), Quaternion.identity);
        // Two frames must be enough for the blade placed on the enemy to kill it and be removed,
        // and for the blade at x 36 to be removed too.
        game.Run(2);
        Assert.Equal(State.Die, enemy.currentState);
        Assert.DoesNotContain(hit.gameObject, Engine.Objects);
        Assert.DoesNotContain(wall.gameObject, Engine.Objects);
    }

    [Fact]
    public void HeartsHealOrRaiseMaxHp_AndTheFrameStopsAtTwenty()
    {
        StartAlone();
        GameObject heart = Game.Find<Transform>("红心").gameObject;
        GameObject spare = Object.Instantiate(heart, new Vector3(0, 0, -15), Quaternion.identity);
        GameObject frame = Game.Find<Transform>("红心框").gameObject;
        GameObject spareFrame = Object.Instantiate(frame, new Vector3(0, 0, 15), Quaternion.identity);
        player.transform.position = heart.transform.position;
        game.Run(2);
        Assert.Equal((2, 3), (player.currentHP, player.maxHP));
        Assert.DoesNotContain(heart, Engine.Objects);
        player.transform.position = frame.transform.position;
        game.Run(2);
        Assert.Equal(4, player.maxHP);
        // With currentHP filled to its maxHP of 4, the spare heart meets a player at full HP and
        // gives (4, 5): maxHP rises by one and currentHP stays as it was.
        player.currentHP = 4;
        player.transform.position = spare.transform.position;
        game.Run(2);
        Assert.Equal((4, 5), (player.currentHP, player.maxHP));
        player.maxHP = 20;
        player.transform.position = spareFrame.transform.position;
        game.Run(2);
        Assert.Equal(20, player.maxHP);
        // At the cap of 20 the spare frame is not taken at all: it stays in Engine.Objects.
        Assert.Contains(spareFrame, Engine.Objects);
    }

    [Fact]
    public void TheCameraShakesThenGoesBackToItsPose()
    {
        gm.cameraIsShake = true;
        game.Run(6);
        Assert.NotEqual(0, Camera.main.transform.position.x);
        Assert.True(Until(() => !gm.cameraIsShake, 30));
        // The resting pose is (0, 42, 0) looking straight down, and both values are compared as
        // one-decimal text.
        Assert.Equal(new Vector3(0, 42, 0).ToString(), Camera.main.transform.position.ToString());
        Assert.Equal(Vector3.down.ToString(), Camera.main.transform.forward.ToString());
    }

    [Theory]
    [InlineData("Up", 27, -30)]
    [InlineData("Down", 27, 34)]
    [InlineData("Left", 81, 2)]
    [InlineData("Right", -27, 2)]
    public void TheCameraSlidesBackToItsRestPosition(string direction, float x, float z)
    {
        MyCamera slide = Game.Find<MyCamera>("MyCamera");
        slide.Move(direction);
        // Move puts the camera at an offset from the rest point (27, 36, 2): Up and Down shift z
        // by −32 and +32, and Left and Right shift x by +54 and −54.
        Assert.Equal(new Vector3(x, 36, z).ToString(), slide.transform.position.ToString());
        game.Run(10);
        Assert.True(Vector3.Distance(slide.transform.position, new Vector3(27, 36, 2)) < Vector3.Distance(new Vector3(x, 36, z), new Vector3(27, 36, 2)));
        // The slide counts as over once all four direction flags are cleared, and the camera must
        // then sit exactly on the rest point to one decimal.
        Assert.True(Until(() => !(slide.up || slide.down || slide.left || slide.right), 120));
        Assert.Equal(new Vector3(27, 36, 2).ToString(), slide.transform.position.ToString());
    }
}
