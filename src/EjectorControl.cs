using UnityEngine;


/// <summary>
/// 种子发射器
/// </summary>
public class EjectorControl : MonoBehaviour
{
    //发射物体
    public Bullet 发射物体;
    //是否随机位置
    public bool 是否随机位置;
    //发射的位置
    public Vector3 发射位置;
    //分裂数量
    public Vector2 随机数量值;
    private Vector3 随机位置;
    public float 销毁时间;

    //发射次数
    public int 发射次数;
    //发射间隔
    public float 发射间隔;
    //当前次数
    private int 当前发射次数;
    //时间日志
    private float _time;
    //是否从玩家身上发出
    public bool 是否从玩家身上发出;
    // Start is called before the first frame update
    void Start()
    {
        // Emission is capped both by 发射次数 and by this lifetime.
        Destroy(gameObject, 销毁时间);
    }

    // Update is called once per frame
    void Update()
    {
        //这些情况下才发射
        if (当前发射次数 < 发射次数 && Time.time > _time)
        {
            _time = Time.time + 发射间隔;
            当前发射次数++;

            开始发射();
        }

    }
    //开始发射
    private void 开始发射()
    {

        //随机发射数量
        int 随机数量 = Random.Range((int)随机数量值.x, (int)随机数量值.y + 1);
        //随机种子位置
        for (int i = 0; i < 随机数量; i++)
        {
            Bullet b = Instantiate(发射物体);
            b.transform.SetParent(GameManage.Instance.子弹粒子父类);
            if (是否随机位置)
            {
                // Random positions cover X from -36 to 33 and Z from -18 to 17, because integer
                // Range excludes the max.
                随机位置 = new Vector3(Random.Range(-36, 34), 发射位置.y, Random.Range(-18, 18));
                b.transform.position = 随机位置;
            }
            else if (是否从玩家身上发出)
            {
                b.transform.position = GameManage.Instance.player.transform.position;
            }
            else
            {
                b.transform.position = 发射位置;
            }
        }
    }

    private void OnDisable()
    {
        // Disabling marks all shots as used, so re-enabling never resumes the emission.
        当前发射次数 = 发射次数;
    }
}
