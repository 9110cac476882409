/*
 * Spawns enemies as children while the game is 游戏中, keeping the alive count below gameLevel + 2
 * and spacing spawns by a level-dependent interval. aliveEnemy is shared state: it is incremented
 * here and decremented by Character when an enemy dies. ClearEnemy resets the count and destroys
 * the children.
 */
using UnityEngine;

public class GenerateEnemyControl : MonoBehaviour
{
    //生成时间间隔
    public float generateInterval;
    //总数量
    public int 最多存活的敌人;
    public int currentCount;
    //存活敌人
    public int aliveEnemy = 0;
    //日志
    private float time;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        int gameLevel = GameManage.Instance.gameLevel;
        //当满足时，设置时间，然后执行内容
        if (Time.time > time && aliveEnemy < gameLevel + 2 && GameManage.Instance.gameState == GameState.游戏中)
        {
            // The prefab index ranges over 0..min(gameLevel, 5); at level 2, Random.Range(0, 3)
            // picks 0, 1 or 2, and enemys needs six entries once the level reaches 5.
            int maxRandomNum = gameLevel;

            if (maxRandomNum >= 5)
            {
                maxRandomNum = 5;
            }
            int t = Random.Range(0, maxRandomNum + 1);
            Enemy enemy = Instantiate(GameManage.Instance.prefabControl.enemys[t]);
            enemy.transform.SetParent(transform);
            // The integer Range excludes its maximum, so x falls in -32..31 and z in -18..17.
            enemy.transform.position = new Vector3(Random.Range(-32, 32), 0, Random.Range(-18, 18));

            //初始0.8
            generateInterval = 0.8f;

            // The interval is 0.8 s below level 3, 0.7 s for levels 3–4, 0.6 s for levels 5–6 and
            // 0.5 s from level 7; above level 15, 0.3 s replaces all of these.
            if (gameLevel >= 3 && gameLevel < 5)
            {
                //0.7
                generateInterval = 0.7f;
            }

            if (gameLevel >= 5 && gameLevel < 7)
            {
                //0.6
                generateInterval = 0.6f;
            }

            if (gameLevel >= 7)
            {
                //0.5
                generateInterval = 0.5f;
            }


            //15+ 0.3
            if (gameLevel > 15)
            {
                generateInterval = 0.3f;
                // Above level 15, each new enemy also gets a 1 s attack window.
                enemy.attackInterval = 1;
            }

            time = Time.time + generateInterval;
            currentCount++;

            //当前存活
            aliveEnemy++;
        }
    }

    //删除所有敌人
    public void ClearEnemy()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Destroy takes effect at the end of the frame, so childCount and the indices stay
            // stable during this loop.
            Destroy(transform.GetChild(i).gameObject);
        }
        currentCount = 0;
        aliveEnemy = 0;
    }
}
