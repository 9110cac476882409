/*
 * Enemy AI built on Character. Each frame it plays the current animation, either chases a target
 * point at the player or begins an attack wind-up, and then lets Character advance the attack
 * phases. Injured is subscribed to GameManage.Injured_DEG in Start and unsubscribed in OnDestroy.
 * Once dead, the body sinks after six seconds.
 */
using UnityEngine;

public class Enemy : Character
{
    private Player player;
    //巡逻目标位置
    private Vector3 currentTargetPoint;
    //自身与目标的距离
    private float toPlayerDistance;
    private float toTargetDistance;
    private float playerToTargetDistance;

    public int 攻击距离;

    public int 攻击距离加成;

    private float 死亡时间;
    // Start is called before the first frame update
    void Start()
    {
        GameManage.Instance.Injured_DEG += Injured;
        player = GameManage.Instance.player;
        currentTargetPoint = player.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        if (currentState == State.Die)
        {
            死亡时间 += Time.deltaTime;
            // Example: the body sinks 1 unit per second from 6 s after death until Character
            // destroys it at 8 s, a drop of about 2 units.
            if (死亡时间 > 6)
            {
                transform.position += Vector3.down * Time.deltaTime;
            }
        }

        PlayAnimation();
        Ai();
        ExecuteState();
    }
    private void Ai()
    {
        //获得目标距离
        toPlayerDistance = Vector3.Distance(transform.position, player.transform.position);
        //获得距离
        toTargetDistance = Vector3.Distance(transform.position, currentTargetPoint);
        playerToTargetDistance = Vector3.Distance(player.transform.position, currentTargetPoint);
        // Only Idle and Run face the target point, with height flattened; Ready uses a full 3D
        // LookAt at the player.
        if (currentState == State.Idle || currentState == State.Run)
        {
            transform.LookAt(new Vector3(currentTargetPoint.x, transform.position.y, currentTargetPoint.z));
        }

        if (currentState == State.Ready)
        {
            transform.LookAt(player.transform.position);
        }

        // Entering range starts a wind-up, then rerolls the range to 5–24 plus 攻击距离加成, so each
        // attack uses a new threshold.
        if (toPlayerDistance < 攻击距离)
        {
            if (currentState == State.Idle || currentState == State.Run)
            {
                currentState = State.Ready;
                readyTime = Time.time + readyInterval;
                攻击距离 =Random.Range(5,25)+攻击距离加成;
            }
        }
        else
        {
            if (currentState == State.Idle || currentState == State.Run)
            {
                //当距离目标点距离很近||玩家比目标点离自己更近||玩家到目标点的距离大于自己到目标点的距离
                if (toTargetDistance < 1 || toPlayerDistance < toTargetDistance || playerToTargetDistance > toTargetDistance)
                {
                    float x = Random.Range(0, 0);
                    float z = Random.Range(0, 0);
                    currentTargetPoint = new Vector3(player.transform.position.x + x, player.transform.position.y, player.transform.position.z + z);
                }

                // Out of range, this is reassigned every frame, so an Idle enemy starts running
                // immediately.
                currentState = State.Run;
            }
        }

    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player" && currentState == State.Attack)
        {
            //做伤害
            GameManage.Instance.UsingEvent(new DamageAttribute(other.transform, 1));
            endTime = Time.time + endInterval;
        }
    }
    private void OnDestroy()
    {
        // Death already removes the handler, and removing a delegate that isn't subscribed changes
        // nothing.
        GameManage.Instance.Injured_DEG -= Injured;
    }

}
