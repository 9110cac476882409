/*
 * Drives the game through touch input and through a config saved on disk, stepping it frame by
 * frame with game.Run and pressing UI controls with game.Do. The first test checks that a touch
 * begun over the UI stays ignored until the finger lifts, and that a later touch moves and
 * attacks. The second test changes settings, ends a run with a set score, then starts a second
 * Game on the same folder and checks what it read back.
 */
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

/// <summary>Jobs 5 and 25: touch input, and the settings and best score saved on Android.</summary>
public class AndroidTests : Play
{
    /// <summary>
    /// Because this is static, every instance of this class, and so both tests, uses the same
    /// random temp folder, and a config written in one run can be read by the next.
    /// </summary>
    static readonly string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

    public AndroidTests() : base(true, folder)
    {
    }

    [Fact]
    public void TouchesMoveAndAttack_AndATouchBegunOnTheUiIsIgnoredTillAllFingersLift()
    {
        StartAlone();
        Input.mousePosition = Camera.main.WorldToScreenPoint(new Vector3(20, 0, 0));
        // The pointer counts as over the UI only in the frame where the touch begins; the 30
        // frames after it, with the flag cleared, check that the same touch is still ignored.
        EventSystem.current.pointerOnUI = true;
        Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
        game.Run(1);
        EventSystem.current.pointerOnUI = false;
        game.Run(30);
        Assert.Equal((State.Idle, 0f), (player.currentState, player.transform.forward.x));
        Input.touches[0].phase = TouchPhase.Ended;
        // Two frames pass so that the Ended touch is seen and dropped before a fresh touch is set.
        game.Run(2);

        Input.touches = new[] { new Touch { phase = TouchPhase.Began } };
        game.Run(30);
        Assert.Equal(State.Run, player.currentState);
        Assert.True(player.transform.forward.x > 0.99f);
        Input.touches[0].phase = TouchPhase.Ended;
        game.Run(1);
        Assert.Equal(State.Idle, player.currentState);
        Tap(0, 10);
        Assert.Equal(State.Ready, player.currentState);
    }

    [Fact]
    public void TheFirstLaunchWritesTheConfig_AndALaterLaunchReadsSettingsAndBest()
    {
        Assert.True(File.Exists(folder + "/Data/config.zz"));
        game.Do("click 主页设置按钮");
        game.Do("slider shadow 0.9");
        game.Do("toggle 粒子 off");
        game.Do("click 设置完成按钮");
        StartAlone();
        gm.分数 = 7;
        game.Run(1);
        // The player is damaged after 分数 is set to 7, so the run ends with that score, and the
        // relaunch below must read it back as the best.
        gm.UsingEvent(new DamageAttribute(player.transform, 1));
        game.Run(2);

        // A second Game on the same folder reads the config that the settings and the finished run
        // wrote.
        new Game(true, folder);
        Assert.Equal(0.9f, ui.shadow.value);
        Assert.False(ui.粒子.isOn);
        Assert.Equal((7, "7"), (ui.topscore, ui.历史最高分数.text));
        // The test expects a shadow slider value of 0.9 to map to High shadow resolution.
        Assert.Equal(ShadowResolution.High, QualitySettings.shadowResolution);
    }
}
