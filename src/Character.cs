/*
 * Base for Player and Enemy. It runs the attack state machine: a Ready wind-up becomes an Attack
 * window and then an End recovery, each with a deadline of Time.time plus its interval. Subclasses
 * set currentState from input or AI, then call PlayAnimation and ExecuteState every Update, while
 * FixedUpdate applies the run force and the single lunge or bullet for each attack. Injured
 * receives every broadcast damage event and filters on target. An Enemy's death updates
 * GameManage's combo, kill and score counters, and the end of a Player attack turns that attack's
 * kill count into shield time.
 */
using UnityEngine;

public class Character : MonoBehaviour
{
    /// <summary>
    /// 自己是玩家还是敌人
    /// </summary>
    public CharacterType characterType;
    /// <summary>
    /// 角色当前状态（动画状态，和功能状态）
    /// </summary>
    public State currentState;
    //动画组件
    public Animator animator;
    //刚体组件
    public Rigidbody myRigidbody;
    //武器刀光的脚本
    public TrailRenderer trailRenderer;

    /// <summary>
    /// 移动速度
    /// </summary>
    public float runSpeed;
    /// <summary>
    /// 攻击时的移动速度
    /// </summary>
    public float attackMoveSpeed;

    //准备时刻
    public float readyTime;
    /// <summary>
    /// These intervals also drive animation speed: 0.2 gives 1/0.2 = 5x playback.
    /// </summary>
    public float readyInterval = 0.2f;
    //攻击时刻
    public float attackTime;
    public float attackInterval = 0.2f;
    //释放时刻
    public float endTime;
    public float endInterval = 0.2f;
    //攻击移动的开关
    private bool isForce = true;

    //最大值
    public int maxHP;
    //当前血量
    public int currentHP;

    //武器碰撞器
    public Collider attackCollider;
    //刚体碰撞器（角色的碰撞器）
    public Collider rigidbodyCollider;
    //主碰撞器
    public Collider 主碰撞器;
    //攻击后碰撞器是否可用
    public bool attackIsCollider;

    //粒子特效
    public ParticleSystem particle;

    //闲置动画名
    public string 闲置动画名;
    //跑
    public string 跑动画名;

    public string 准备动画名;

    public string 攻击动画名;

    public string 结束动画名;

    public string 死亡动画名;



    public bool 攻击移动;


    //阴影
    public Transform shadow;

    //子弹
    public Bullet_1 bullet;

    //私密变量
    //是否死亡
    private bool isDie;
    //是否攻击时不收到伤害
    public bool 攻击时不伤害 = true;
    //护盾
    public Transform 护盾;

    public float 护盾时间;

    //播放动画
    public void PlayAnimation()
    {
        string name = string.Empty;
        float animSpeed = 1f;
        if (currentState == State.Idle)
        {
            name = 闲置动画名;
            animSpeed = 1f;
        }
        else if (currentState == State.Run)
        {
            name = 跑动画名;
            // Example: a runSpeed of 30 gives 30/3/10 = 1.0x playback, and 60 gives 2.0x.
            animSpeed = runSpeed / 3 / 10;
        }
        else if (currentState == State.Ready)
        {
            name = 准备动画名;
            // Example: a readyInterval of 0.8 gives 1.25, which the floor raises to 2x; any
            // interval above 0.5 s plays at 2x.
            animSpeed = 1 / readyInterval;
            if (animSpeed < 2) animSpeed = 2;
        }
        else if (currentState == State.Attack)
        {
            name = 攻击动画名;
            animSpeed = 1 / attackInterval;
            if (animSpeed < 2) animSpeed = 2;
        }
        else if (currentState == State.End)
        {
            name = 结束动画名;
            animSpeed = 1 / endInterval;
            if (animSpeed < 2) animSpeed = 2;
        }
        else if (currentState == State.Die)
        {
            name = 死亡动画名;
            animSpeed = 1f;
        }

        animator.speed = animSpeed;
        animator.Play(name);
    }
    /// <summary>
    /// 检测状态事件并执行状态中的内容
    /// </summary>
    public void ExecuteState()
    {
        //待机
        if (currentState == State.Idle)
        {
            // Restores the body collider that an attack may have disabled through
            // attackIsCollider.
            isForce = true;
            rigidbodyCollider.enabled = true;
        }

        //准备
        if (currentState == State.Ready)
        {
            // The Ready, Attack and End blocks run in sequence within one call, so a zero interval
            // lets several phases advance in a single frame.
            if (Time.time >= readyTime)//当达到攻击时间
            {
                currentState = State.Attack;
                attackTime = Time.time + attackInterval;
                attackCollider.enabled = true;
                trailRenderer.enabled = true;
                // With attackIsCollider false the body collider is off for the whole Attack window
                // and comes back when Attack ends.
                rigidbodyCollider.enabled = attackIsCollider;

                if (transform.tag == "Player")//当攻击时是玩家的话，播放玩家的攻击声
                {
                    GameManage.Instance.audioControl.PlayerAttack();
                }
            }
        }

        //攻击
        if (currentState == State.Attack)
        {
            if (Time.time >= attackTime)
            {
                currentState = State.End;
                endTime = Time.time + endInterval;
                attackCollider.enabled = false;
                rigidbodyCollider.enabled = true;
                trailRenderer.enabled = false;



                if (transform.tag == "Player")
                {
                    // 单次杀敌数 counts enemy deaths since the last attack ended. At 2, 3, 4 or 5+
                    // kills it grants 2, 4, 6 or 8 s of shield, but only when no shield is
                    // running. The reset below makes every attack start its count from zero.
                    if (GameManage.Instance.单次杀敌数 == 2 && 护盾时间 <= 0)
                        护盾时间 = 2f;
                    else if (GameManage.Instance.单次杀敌数 == 3 && 护盾时间 <= 0)
                        护盾时间 = 4f;
                    else if (GameManage.Instance.单次杀敌数 == 4 && 护盾时间 <= 0)
                        护盾时间 = 6f;
                    else if (GameManage.Instance.单次杀敌数 >= 5 && 护盾时间 <= 0)
                        护盾时间 = 8f;
                    GameManage.Instance.单次杀敌数 = 0;
                }
            }

        }

        //攻击结束
        if (currentState == State.End)
        {
            if (Time.time >= endTime)
            {
                // isForce is re-armed here as well, so the next Attack gets its lunge or bullet.
                currentState = State.Idle;
                isForce = true;
            }
        }

        //死亡
        if (currentState == State.Die && !isDie)
        {
            // isDie keeps this block to a single run, even though the state stays Die on every
            // later frame.
            if (transform.tag == "Enemy")//怪物
            {
                //如果玩家开启泼溅粒子特效
                if (GameManage.Instance.uI_Control.粒子.isOn)
                {
                    Transform particle = Instantiate(GameManage.Instance.prefabControl.喷血粒子);
                    particle.transform.position = transform.position + Vector3.up * 2f;
                    particle.transform.forward = -transform.forward;
                    particle.transform.SetParent(GameManage.Instance.子弹粒子父类);
                    Destroy(particle.gameObject, 5f);


                    //血包掉落
                    float 机会 = Random.Range(0f, 10000f);
                    // A roll above 9700 out of 0–10000 is roughly a 3% chance.
                    if (机会 > 9700)
                    {
                        GameManage.Instance.item.启用();
                    }

                    GameManage.Instance.audioControl.EnemyDie();

                }

                // Disabling colliders and unsubscribing keeps the corpse from blocking or taking
                // damage during the 8 s before it is destroyed.
                主碰撞器.enabled = false;
                rigidbodyCollider.enabled = false;
                //去掉事件
                GameManage.Instance.Injured_DEG -= Injured;
                isDie = true;

                trailRenderer.enabled = false;

                Destroy(shadow.gameObject);
                //连击判没判定
                float time = Time.time - GameManage.Instance.敌人最后死亡时间;
                GameManage.Instance.敌人最后死亡时间 = Time.time;
                if (time < 1.2f)
                {
                    GameManage.Instance.连击次数++;
                }
                else
                {
                    GameManage.Instance.连击次数 = 0;
                }

                GameManage.Instance.audioControl.PlayAudio("死亡");

                //连杀
                GameManage.Instance.单次杀敌数++;
                int 单次杀敌数 = GameManage.Instance.单次杀敌数;


                // The kill image appears only from the second kill within one attack onward.
                if (单次杀敌数 >= 2)
                {
                    if (GameManage.Instance.textControl.gameObject.activeSelf)
                    {
                        GameManage.Instance.textControl.setImage(单次杀敌数);
                        GameManage.Instance.textControl.transform.position = new Vector3(transform.position.x, 2, transform.position.z);
                    }
                    else
                    {
                        GameManage.Instance.textControl.gameObject.SetActive(true);
                        GameManage.Instance.textControl.setImage(单次杀敌数);
                        GameManage.Instance.textControl.transform.position = new Vector3(transform.position.x, 2, transform.position.z);
                    }
                }
                GameManage.Instance.总杀敌数量++;
                // Example: with 连击次数 2 on the third kill of an attack, the score rises by (1+2)*3
                // = 9.
                GameManage.Instance.分数 += (1 + GameManage.Instance.连击次数) * 单次杀敌数;

                //存活数量减1
                GameManage.Instance.generateEnemyControl.aliveEnemy--;

                // The delay leaves time for the death animation and for Enemy's sinking, which
                // starts after 6 s.
                Destroy(gameObject, 8f);

            }
        }

    }
    /// <summary>
    /// 受伤时调用的事件（由事件分发器分发）
    /// </summary>
    public void Injured(DamageAttribute _damageAttribute)
    {
        // Every character receives every damage event, so the shield and attack-immunity checks
        // reject the event before the target comparison.
        if (护盾时间 > 0) return;

        if (currentState == State.Attack && 攻击时不伤害) return;

        if (_damageAttribute.target == transform)
        {
            currentHP -= _damageAttribute.damage;

            AttackEffects attackEffects = Instantiate(GameManage.Instance.prefabControl.刀光, transform.position + Vector3.up, Quaternion.identity);
            attackEffects.transform.Rotate(90, Random.Range(0, 360), 0);
            attackEffects.transform.SetParent(GameManage.Instance.子弹粒子父类);

            // Using <= also handles overkill; the death effects run on the next ExecuteState.
            if (currentHP <= 0)
            {
                currentState = State.Die;
            }

        }
    }


    //执行状态时执行
    //移动
    private void FixedUpdate()
    {
        // Force is added on every physics step while in Run, so movement is continuous pushing
        // rather than a set velocity.
        if (currentState == State.Run)
        {
            if (particle != null && !particle.isPlaying)
            {
                particle.Play();
            }
            if (trailRenderer.enabled)
            {
                trailRenderer.enabled = false;
            }
            myRigidbody.AddForce(transform.forward * runSpeed);
        }
        else
        {

            if (particle != null && particle.isPlaying)
            {
                particle.Stop();
            }

        }

        //攻击时移动
        if (currentState == State.Attack && isForce)
        {
            // FixedUpdate can run several times during one Attack window, and isForce limits the
            // lunge or bullet to the first of those steps.
            if (攻击移动)
            {
                myRigidbody.AddForce(transform.forward * attackMoveSpeed);
            }
            else
            {
                // The bullet spawns one unit up and is destroyed after 3 s if it hits nothing.
                Bullet_1 b = Instantiate(bullet, transform.position + Vector3.up, Quaternion.identity);
                b.transform.forward = transform.forward;
                b.transform.SetParent(GameManage.Instance.子弹粒子父类);
                Destroy(b.gameObject, 3f);
            }
            isForce = false;
        }
    }
}
