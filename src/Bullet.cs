/*
 * Moves a spawned projectile through the timed BulletState sequence. It flies along moveDirection
 * for 飞行时间 seconds, holds still for 停止时间, then moves for 撤回时间 along 撤回方向 or again along
 * moveDirection, depending on 是否撤回, and then destroys itself. Each phase's deadline is an absolute
 * Time.time set when that phase begins. Hitting an Enemy-tagged object raises a 1-point
 * DamageAttribute through GameManage.UsingEvent and destroys the bullet; a Wall trigger destroys
 * it without damage.
 */
using UnityEngine;

/// <summary>
/// Update advances through these in declaration order, and reaching 销毁 destroys the object in that
/// same frame.
/// </summary>
public enum BulletState
{
    前进,
    停止,
    撤回,
    销毁
}

/// <summary>
/// 子弹
/// </summary>
public class Bullet : MonoBehaviour
{
    //当前状态
    public BulletState currentState;
    //子弹速度
    public float speed;
    //移动到的最远的位置
    public float 移动最远距离;
    //移动方向
    public Vector3 moveDirection;
    //初始位置
    private Vector3 初始位置;
    //是否需要旋转
    public bool 是否旋转;
    //旋转目标
    public Transform 旋转目标;
    public Vector3 旋转轴;
    //旋转速度
    public float 旋转速度;
    //是否撤回
    public bool 是否撤回;
    //目标到达后停留一会设置为true
    private bool 是否移动完成;
    public float 飞行时间;
    public float 停止时间;
    public float 撤回时间;
    public float 销毁时间;
    //撤回方向
    public Vector3 撤回方向;
    //发射高度
    public float 初始高度位置;
    //飞行时间记录
    private float 飞行记录;
    //停止飞行事件记录
    private float 停止记录;
    //撤回时间记录
    private float 撤回记录;
    //销毁时间记录
    private float 销毁记录;
    // Start is called before the first frame update
    void Start()
    {
        初始位置 = this.transform.position;
        // Translate works in local space, so this random yaw turns moveDirection into a different
        // world heading for each bullet.
        this.transform.eulerAngles = Vector3.up * Random.Range(0, 360);
        // Example: with 飞行时间 2 and a spawn at Time.time 10, the bullet switches to 停止 after 12.
        飞行记录 = 飞行时间 + Time.time;
        // Only the height is replaced, and x and z keep whatever spawn position was assigned.
        this.transform.position = new Vector3(transform.position.x, 初始高度位置, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {
        // Phase changes are checked before movement, so the frame a phase ends already moves by
        // the next phase's rule.
        if (currentState == BulletState.前进)
        {
            if (Time.time > 飞行记录)
            {
                currentState = BulletState.停止;
                停止记录 = 停止时间 + Time.time;
            }
        }
        else if (currentState == BulletState.停止)
        {
            if (Time.time > 停止记录)
            {
                currentState = BulletState.撤回;
                撤回记录 = 撤回时间 + Time.time;

            }
        }
        else if(currentState==BulletState.撤回)
        {
            if(Time.time>撤回记录)
            {
                // The movement block below sees 销毁 in this same frame and destroys the object
                // right away.
                currentState = BulletState.销毁;
                销毁记录 += Time.time;
            }
        }

        if (currentState == BulletState.前进)
        {
            飞行(moveDirection, speed);
        }
        else if (currentState == BulletState.撤回)
        {
            // With 是否撤回 false the bullet keeps flying outward during this phase instead of
            // reversing.
            if(是否撤回)
            飞行(撤回方向, speed);
            else
            飞行(moveDirection, speed);
        }
        else if (currentState == BulletState.停止)
        {

        }
        else if (currentState == BulletState.销毁)
        {
            Destroy(gameObject);
        }

        //旋转
        if (是否旋转)
        {
            // 旋转目标 must be assigned whenever 是否旋转 is set; deltaTime makes the spin rate per
            // second.
            旋转目标.Rotate(旋转轴 * 旋转速度 * Time.deltaTime);
        }
    }
    private void 飞行(Vector3 v, float _speed)
    {
        this.transform.Translate(v * _speed * Time.deltaTime);
    }

    /// <summary>
    /// The non-trigger path deals damage only to Enemy-tagged objects and ignores walls.
    /// </summary>
    private void OnCollisionEnter(Collision other)
    {
        if (other.transform.tag == "Enemy")
        {
            //做伤害
            GameManage.Instance.UsingEvent(new DamageAttribute(other.transform, 1));
            //销毁
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Enemy"||other.transform.tag=="Wall")
        {
            if(other.transform.tag == "Enemy")
            {
                //做伤害
                GameManage.Instance.UsingEvent(new DamageAttribute(other.transform, 1));
            }            
            //销毁
            Destroy(gameObject);
        }
    }
}
