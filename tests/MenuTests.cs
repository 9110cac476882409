/*
 * Drives the game's menus from a fresh Game per test through the Play base class, which also seeds
 * Random with 7. game.Do sends text commands and returns a reply string, game.Run advances frames,
 * and Until polls frame by frame. Every check reads the live state through GameManage.Instance, so
 * each test depends on its own new Game having rebuilt that state. The tests cover launch,
 * starting a run, pause, settings, quitting, going home, death, retry, the FPS readout and the
 * sound toggles.
 */
using UnityEngine.UI;
using UnityEngine;
using Xunit;

/// <summary>Jobs 1, 2 and 17 to 24: home, start, pause, settings, quit, back home, death, retry, FPS, sound.</summary>
public class MenuTests : Play
{
    [Fact]
    public void Launch_ShowsHomeWithMusicAndAppliesTheSettings()
    {
        // No command is sent, so these values are what constructing the Game applies at launch.
        Assert.Equal(GameState.主页, gm.gameState);
        Assert.True(ui.主页面板.gameObject.activeSelf);
        Assert.False(player.gameObject.activeSelf);
        Assert.True(audio.audioSource_主页BGM.isPlaying);
        Assert.True(audio.主页背景粒子.isPlaying);
        Assert.Equal(10, gm.难度升级条件);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(ShadowResolution.Medium, QualitySettings.shadowResolution);
        Assert.Equal(2, QualitySettings.antiAliasing);
    }

    [Fact]
    public void StartingARun_ShowsThePlayerAndEnemiesAppear()
    {
        // A successful Do returns "clicked" plus the button name; a refused click returns a
        // different reply, as the back-home test checks.
        Assert.Equal("clicked 开始游戏按钮", game.Do("click 开始游戏按钮"));
        Assert.Equal(GameState.游戏中, gm.gameState);
        Assert.True(player.gameObject.activeSelf && gm.wall.gameObject.activeSelf && ui.暂停按钮.gameObject.activeSelf);
        Assert.Equal(1, player.currentHP);
        Assert.Equal(State.Idle, player.currentState);
        Assert.True(audio.audioSource_战斗BGM.isPlaying);
        Assert.False(audio.audioSource_主页BGM.isPlaying);
        // Until gives up after 180 frames and returns the condition's final value, so this fails
        // if the seeded spawner places no enemy within 180 frames.
        Assert.True(Until(() => Under<Enemy>(gm.generateEnemyControl.transform).Count > 0, 180));
    }

    [Fact]
    public void PauseStopsTimeAndResumeRestartsIt()
    {
        game.Do("click 开始游戏按钮");
        game.Do("click 暂停按钮");
        Assert.Equal(GameState.暂停游戏, gm.gameState);
        Assert.True(ui.暂停面板.gameObject.activeSelf);
        // Time.time is captured here and must be exactly equal after 30 paused frames.
        float time = Time.time;
        game.Run(30);
        Assert.Equal(time, Time.time);
        game.Do("click 返回游戏按钮");
        // One frame has to pass after resuming, otherwise Time.time would not yet have moved.
        game.Run(1);
        Assert.Equal(GameState.游戏中, gm.gameState);
        Assert.True(Time.time > time);
    }

    [Fact]
    public void SettingsLabelsFollowTheSliders_AndDoneAppliesThem()
    {
        game.Do("click 主页设置按钮");
        Assert.True(ui.设置面板.gameObject.activeSelf);
        // Each entry sets one slider and expects its label, with neighbouring values probing band
        // edges: resolution 0.5 and 0.6 give different labels, while fpsLock 0.8 and 0.9 both read
        // "55".
        var bands = new (string slider, float value, Text label, string text)[]
        {
            ("resolution", 0.6f, ui.分辨率提示, "高"), ("resolution", 0.5f, ui.分辨率提示, "低"),
            ("shadow", 0.1f, ui.阴影提示, "关"), ("shadow", 0.3f, ui.阴影提示, "低"), ("shadow", 0.5f, ui.阴影提示, "低"),
            ("shadow", 0.6f, ui.阴影提示, "中"), ("shadow", 0.9f, ui.阴影提示, "高"),
            ("anti", 0.1f, ui.抗锯齿提示, "关"), ("anti", 0.3f, ui.抗锯齿提示, "x2"), ("anti", 0.6f, ui.抗锯齿提示, "x4"), ("anti", 0.9f, ui.抗锯齿提示, "x8"),
            ("fpsLock", 0, ui.帧率锁提示, "30"), ("fpsLock", 0.1f, ui.帧率锁提示, "35"), ("fpsLock", 0.3f, ui.帧率锁提示, "40"), ("fpsLock", 0.5f, ui.帧率锁提示, "45"),
            ("fpsLock", 0.7f, ui.帧率锁提示, "50"), ("fpsLock", 0.9f, ui.帧率锁提示, "55"), ("fpsLock", 0.8f, ui.帧率锁提示, "55"), ("fpsLock", 1, ui.帧率锁提示, "60"),
        };
        foreach (var band in bands)
        {
            // InvariantCulture writes the value with a decimal point whatever the host's culture
            // is.
            game.Do("slider " + band.slider + " " + band.value.ToString(System.Globalization.CultureInfo.InvariantCulture));
            // Prefixing the slider name to both sides makes a failed assertion show which slider's
            // band broke.
            Assert.Equal(band.slider + band.text, band.slider + band.label.text);
        }
        // The other sliders keep their last table values: shadow 0.9, anti 0.9 and fpsLock 1.
        // Together with resolution 0.9 these give the 1920x1080, HardOnly/High, 8x MSAA and 60 fps
        // asserted below.
        game.Do("slider resolution 0.9");
        game.Do("click 设置完成按钮");
        Assert.Equal((1920, 1080), (Screen.width, Screen.height));
        Assert.Equal((ShadowQuality.HardOnly, ShadowResolution.High), (QualitySettings.shadows, QualitySettings.shadowResolution));
        Assert.Equal((8, true), (QualitySettings.antiAliasing, Camera.main.allowMSAA));
        Assert.Equal(60, Application.targetFrameRate);
        Assert.Equal(GameState.主页, gm.gameState);
        Assert.True(ui.主页面板.gameObject.activeSelf);

        game.Do("click 开始游戏按钮");
        game.Do("click 暂停按钮");
        game.Do("click 暂停设置按钮");
        game.Do("slider anti 0.1");
        game.Do("slider shadow 0.1");
        game.Do("click 设置完成按钮");
        // Anti 0.1 turns antialiasing off and also clears the camera's allowMSAA, and shadow 0.1
        // disables shadows entirely.
        Assert.Equal((0, false), (QualitySettings.antiAliasing, Camera.main.allowMSAA));
        Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
        // Opened from pause, the settings panel returns to the paused state instead of the home
        // screen.
        Assert.Equal(GameState.暂停游戏, gm.gameState);
    }

    [Fact]
    public void QuitAsksFromPause_AndQuitsFromHome()
    {
        game.Do("click 开始游戏按钮");
        game.Do("click 暂停按钮");
        game.Do("click 暂停退出按钮");
        Assert.True(ui.是否退出面板.gameObject.activeSelf);
        game.Do("click 退出_否");
        Assert.Equal(GameState.暂停游戏, gm.gameState);
        game.Do("click 暂停退出按钮");
        game.Do("click 退出_是");
        // Quitting only sets the Game's Quit flag, so the test process keeps running.
        Assert.True(game.Quit);

        var home = new Game();
        // From home, the quit button quits at once, without the confirmation panel used from
        // pause.
        Assert.Equal("clicked 主页退出按钮", home.Do("click 主页退出按钮"));
        Assert.True(home.Quit);
    }

    [Fact]
    public void BackHomeHidesThePlayerAndClearsTheField()
    {
        game.Do("click 开始游戏按钮");
        Until(() => Under<Enemy>(gm.generateEnemyControl.transform).Count > 0);
        // An empty child is added so that the clearing is checked on a bullet parent that is not
        // already empty.
        new GameObject().transform.SetParent(gm.子弹粒子父类);
        game.Do("click 暂停按钮");
        game.Do("click 暂停返回主页");
        Assert.Equal(GameState.主页, gm.gameState);
        Assert.False(player.gameObject.activeSelf || gm.wall.gameObject.activeSelf);
        Assert.Empty(Under<Enemy>(gm.generateEnemyControl.transform));
        Assert.Equal(0, gm.子弹粒子父类.childCount);
        Assert.Equal(0, gm.generateEnemyControl.aliveEnemy);
        // Once home, the pause button refuses clicks.
        Assert.Equal("暂停按钮 cannot be clicked now", game.Do("click 暂停按钮"));
    }

    [Fact]
    public void DeathSlowsTimeShowsTheScoreAndKeepsTheBest()
    {
        // The spawner is off, so no enemy can hit the player or change the score.
        StartAlone();
        gm.分数 = 12;
        game.Run(1);
        // One damage against currentHP 1 kills the player.
        gm.UsingEvent(new DamageAttribute(player.transform, 1));
        game.Run(2);
        Assert.Equal(GameState.死亡, gm.gameState);
        // The timeScale is compared exactly, so the death slowdown must be precisely 0.2.
        Assert.Equal(0.2f, Time.timeScale);
        Assert.True(audio.audioSource_死亡.isPlaying);
        Assert.False(audio.audioSource_战斗BGM.isPlaying);
        Assert.Equal(("12", "12", 12), (ui.死亡分数.text, ui.历史最高分数.text, ui.topscore));
        // The death panel grows over frames, polled for up to the default 600.
        Assert.True(Until(() => ui.死亡面板.localScale.x > 1));

        game.Do("click 重新再战按钮");
        Assert.Equal(GameState.游戏中, gm.gameState);
        Assert.Equal((1f, 1, 0), (Time.timeScale, player.currentHP, gm.分数));
        Assert.Equal(State.Idle, player.currentState);
        gm.分数 = 5;
        game.Run(1);
        gm.UsingEvent(new DamageAttribute(player.transform, 1));
        game.Run(2);
        // A lower second score of 5 still shows 5, but the best stays at 12.
        Assert.Equal(("5", "12", 12), (ui.死亡分数.text, ui.历史最高分数.text, ui.topscore));
    }

    [Fact]
    public void RetryClearsTheFieldAndResetsTheCounters()
    {
        game.Do("click 开始游戏按钮");
        Until(() => Under<Enemy>(gm.generateEnemyControl.transform).Count > 0);
        gm.总杀敌数量 = 15;
        gm.gameLevel = 3;
        // Moving the player off the origin makes the reset to zero observable.
        player.transform.position = new Vector3(5, 0, 5);
        gm.UsingEvent(new DamageAttribute(player.transform, 1));
        game.Run(2);
        game.Do("click 重新再战按钮");
        Assert.Equal((GameState.游戏中, 1, 0, 1), (gm.gameState, gm.gameLevel, gm.总杀敌数量, player.currentHP));
        // Comparing the printed strings tolerates float differences below the printed precision.
        Assert.Equal(Vector3.zero.ToString(), player.transform.position.ToString());
        // At most one enemy is allowed, since the spawner is running again after retry.
        Assert.True(Under<Enemy>(gm.generateEnemyControl.transform).Count <= 1);
        Assert.False(ui.死亡面板.gameObject.activeSelf);
    }

    [Fact]
    public void FpsShowsWhenItsToggleIsOn()
    {
        game.Do("click 主页设置按钮");
        game.Do("toggle isShowFPS on");
        game.Do("click 设置完成按钮");
        game.Run(60);
        Assert.True(ui.FPStext.gameObject.activeSelf);
        // Substring(5) skips a five-character prefix, and the number must lie within 4 of the 60
        // fps target.
        Assert.InRange(int.Parse(ui.FPStext.text.Substring(5)), 56, 64);
        game.Do("click 主页设置按钮");
        game.Do("toggle isShowFPS off");
        // Turning the toggle off hides the readout a frame later, without pressing the done
        // button.
        game.Run(1);
        Assert.False(ui.FPStext.gameObject.activeSelf);
    }

    [Fact]
    public void MusicAndSoundTogglesSilenceWhatTheyCover()
    {
        game.Do("click 主页设置按钮");
        game.Do("toggle 音乐 off");
        game.Do("toggle 音效 off");
        game.Do("click 设置完成按钮");
        // The sound of the settings clicks is stopped so the check below sees only what the start
        // click does.
        audio.audioSource_按钮.Stop();
        game.Do("click 开始游戏按钮");
        Assert.False(audio.audioSource_主页BGM.isPlaying || audio.audioSource_按钮.isPlaying || audio.audioSource_战斗BGM.isPlaying);
        audio.拾取道具();
        audio.PlayerAttack();
        Assert.False(audio.audioSource_道具.isPlaying || audio.玩家.isPlaying);

        // The toggles are set directly, not through Do, and battle music resumes after one frame.
        ui.音乐.isOn = true;
        ui.音效.isOn = true;
        game.Run(1);
        Assert.True(audio.audioSource_战斗BGM.isPlaying);
        game.Do("click 暂停按钮");
        game.Do("click 暂停返回主页");
        Assert.True(audio.audioSource_按钮.isPlaying);
        audio.拾取道具();
        audio.PlayerAttack();
        audio.EnemyDie();
        Assert.True(audio.audioSource_道具.isPlaying && audio.玩家.isPlaying && audio.敌人.isPlaying);
    }
}
