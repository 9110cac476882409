
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>A fresh game as example/ builds and runs it, seeded where chance matters.</summary>
public abstract class Play
{
    protected readonly Game game;
    protected static GameManage gm => GameManage.Instance;
    protected static UI_control ui => gm.uI_Control;
    protected static AudioControl audio => gm.audioControl;
    protected static Player player => gm.player;

    protected Play(bool android = false, string data = null)
    {
        game = new Game(android, data);
        Random.InitState(7);
    }

    /// <summary>Starts a run with the spawner off, so that only the test's enemies are on the field.</summary>
    protected void StartAlone()
    {
        gm.generateEnemyControl.enabled = false;
        game.Do("click 开始游戏按钮");
    }

    /// <summary>Runs frames until the condition holds, at most max of them.</summary>
    protected bool Until(System.Func<bool> condition, int max = 600)
    {
        for (int i = 0; i < max && !condition(); i++)
        {
            game.Run(1);
        }
        return condition();
    }

    protected static List<T> Under<T>(Transform parent) where T : Component
    {
        return Game.Under<T>(parent).ToList();
    }

    /// <summary>An enemy placed as GenerateEnemyControl places one, at the given point.</summary>
    protected static Enemy Enemy(int prefab, float x, float z)
    {
        Enemy enemy = Object.Instantiate(gm.prefabControl.enemys[prefab]);
        enemy.transform.SetParent(gm.generateEnemyControl.transform);
        enemy.transform.position = new Vector3(x, 0, z);
        gm.generateEnemyControl.aliveEnemy++;
        return enemy;
    }

    /// <summary>Taps the ground point: a short click or touch there.</summary>
    protected void Tap(float x, float z)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(new Vector3(x, 0, z));
        game.Hold(screen.x, screen.y, 1);
    }
}
