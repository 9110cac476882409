// The start: plays the engine's part. It builds the scene, runs frames of 1/60 s and hands typed commands
// to the scripts as a player's clicks, presses and touches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Game
{
    public const float FrameTime = 1f / 60;
    public bool Quit;
    readonly bool android;

    public Game(bool android = false, string dataFolder = null)
    {
        this.android = android;
        Engine.Reset();
        Application.platform = android ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        Application.persistentDataPath = dataFolder ?? Application.persistentDataPath;
        Application.quitting += () => Quit = true;
        Scene.Build();
        Engine.Load();
        Run(1);
    }

    public void Run(int frames)
    {
        for (int i = 0; i < frames && !Quit; i++)
        {
            Engine.Frame(FrameTime);
        }
    }

    public static T Find<T>(string name) where T : Component
    {
        return Engine.Objects.Where(g => g.name == name).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>Holds the mouse, or one finger on Android, at a screen point for some frames, then lets go.</summary>
    public void Hold(float x, float y, int frames)
    {
        Input.mousePosition = new Vector3(x, y, 0);
        if (android)
        {
            Input.touches = new[] { new Touch { fingerId = 0, phase = TouchPhase.Began } };
        }
        else
        {
            Input.mouseHeld = true;
        }
        Run(frames);
        if (android)
        {
            Input.touches[0].phase = TouchPhase.Ended;
        }
        else
        {
            Input.ReleaseMouse();
        }
        Run(1);
    }

    /// <summary>Carries out one command and answers it.</summary>
    public string Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return "";
        }
        switch (words[0])
        {
            case "click":
                Button button = Find<Button>(words[1]);
                if (button == null || !button.gameObject.activeInHierarchy || !button.interactable)
                {
                    return words[1] + " cannot be clicked now";
                }
                button.onClick.Invoke();
                Run(1);
                return "clicked " + words[1];
            case "hold":
            case "tap":
                Hold(Number(words[1]), Number(words[2]), words[0] == "tap" ? 1 : int.Parse(words[3]));
                return words[0] + " done";
            case "toggle":
                Toggle toggle = Find<Toggle>(words[1]);
                if (toggle == null || !toggle.gameObject.activeInHierarchy)
                {
                    return words[1] + " is not shown";
                }
                toggle.isOn = words[2] == "on";
                Run(1);
                return words[1] + " " + words[2];
            case "slider":
                Slider slider = Find<Slider>(words[1]);
                if (slider == null || !slider.gameObject.activeInHierarchy)
                {
                    return words[1] + " is not shown";
                }
                slider.value = Math.Clamp(Number(words[2]), 0, 1);
                Run(1);
                return words[1] + " " + slider.value.ToString(CultureInfo.InvariantCulture);
            case "wait":
                Run(int.Parse(words[1]));
                return "waited " + words[1] + " frames";
            case "status":
                return Status();
            default:
                return "commands: click NAME, hold X Y N, tap X Y, toggle NAME on|off, slider NAME VALUE, wait N, status";
        }
    }

    static string Screen(Transform t)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(t.position);
        return "(" + Math.Round(p.x) + ", " + Math.Round(p.y) + ")";
    }

    /// <summary>The components of a kind on an object and all below it.</summary>
    public static IEnumerable<T> Under<T>(Transform root) where T : Component
    {
        T own = root.gameObject.GetComponent<T>();
        if (own != null)
        {
            yield return own;
        }
        for (int i = 0; i < root.childCount; i++)
        {
            foreach (T found in Under<T>(root.GetChild(i)))
            {
                yield return found;
            }
        }
    }

    public string Status()
    {
        GameManage game = GameManage.Instance;
        UI_control ui = game.uI_Control;
        Player player = game.player;
        var s = new StringBuilder();
        s.AppendLine("state " + game.gameState + ", score " + game.分数 + ", best " + ui.topscore + ", level " + game.gameLevel
            + ", kills " + game.总杀敌数量 + ", combo " + game.连击次数);
        s.AppendLine(player.gameObject.activeSelf
            ? "player HP " + player.currentHP + "/" + player.maxHP + " at " + Screen(player.transform) + " " + player.currentState
                + ", shield " + player.护盾时间.ToString("F1", CultureInfo.InvariantCulture)
            : "player hidden");
        foreach (Enemy enemy in Under<Enemy>(game.generateEnemyControl.transform))
        {
            s.AppendLine("enemy " + enemy.name + " at " + Screen(enemy.transform) + " " + enemy.currentState);
        }
        foreach (Transform panel in new[] { ui.主页面板, ui.暂停面板, ui.设置面板, ui.死亡面板, ui.是否退出面板 }.Where(p => p.gameObject.activeSelf))
        {
            s.AppendLine("panel " + panel.name + ": " + string.Join(", ", Under<Text>(panel).Select(t => t.name + " " + t.text)));
        }
        s.AppendLine("texts: " + string.Join(", ", new[] { ui.分数面板, ui.FPStext, game.连击面板 }
            .Where(t => t.gameObject.activeInHierarchy).Select(t => t.name + " " + t.text)));
        s.Append("buttons: " + string.Join(", ", Engine.Objects.Select(g => g.GetComponent<Button>())
            .Where(b => b != null && b.gameObject.activeInHierarchy && b.interactable).Select(b => b.name)));
        return s.ToString();
    }
}

public static class Program
{
    public static void Main(string[] args)
    {
        int data = Array.IndexOf(args, "--data");
        var game = new Game(args.Contains("--android"), data >= 0 ? args[data + 1] : null);
        Console.WriteLine(game.Status());
        string line;
        while (!game.Quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(game.Do(line));
        }
        if (game.Quit)
        {
            Console.WriteLine("quit");
        }
    }
}
