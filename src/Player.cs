/*
 * Player controller built on Character. Each frame it flags GameManage as 死亡 when dead, counts
 * down and shows the shield, reads input, and advances the attack phases with ExecuteState. Touch
 * and mouse share one scheme: holding longer than 0.2 s faces the ground point under the pointer
 * and runs, and releasing within 0.2 s from Idle starts a wind-up. A touch that began over UI is
 * remembered so its release is ignored. Attack-time triggers on enemies raise damage events, and
 * touching items named 红心 or 红心框 changes HP.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class Player : Character
{
    private Camera _camera;
    //是否触摸到了UI
    private bool 是否触摸到UI;
    //鼠标响应时间判定攻
    private float mouseResponseTime;
    // Start is called before the first frame update
    void Start()
    {
        _camera = Camera.main;
        GameManage.Instance.Injured_DEG += Injured;
    }

    // Update is called once per frame
    void Update()
    {
        if (currentState == State.Die)
        {
            // This is reassigned on every frame the player stays dead.
            GameManage.Instance.gameState = GameState.死亡;
        }

        if (护盾时间 > 0)
        {
            if (!护盾.gameObject.activeSelf)
            {
                护盾.gameObject.SetActive(true);
            }
            护盾.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * 50f);
            // The countdown must reach 0 before Character can grant a new shield.
            护盾时间 -= Time.deltaTime;
        }
        else
        {
            if (护盾.gameObject.activeSelf)
            {
                护盾.gameObject.SetActive(false);
            }
        }

        PlayAnimation();
        //如果是移动平台则用移动平台的输入
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidInput();
        }
        else
        {
            PC_PlayerInput();
        }

        ExecuteState();
    }
    private void AndroidInput()
    {
        //如果有触摸点
        if (Input.touchCount >= 1)
        {
            //如果点击的对象是UI，等待鼠标抬起在判断
            if (EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                // The flag stays set until every finger lifts, so a drag that started on UI never
                // moves or attacks.
                是否触摸到UI = true;
                mouseResponseTime = 0f;
                return;
            }

            //如果是在按压情况下并且没有触摸到UI
            if (!是否触摸到UI)
            {
                if (currentState == State.Idle || currentState == State.Run)
                {
                    mouseResponseTime += Time.deltaTime;


                    //获得点击点
                    Ray mouseRay = _camera.ScreenPointToRay(Input.mousePosition);
                    //点击点的一个平面
                    Plane plane = new Plane(Vector3.up, Vector3.zero);
                    //射线投射到平面上
                    float distance;
                    // The ray is intersected with the y = 0 ground plane, and looking at that
                    // point at the player's own height keeps the model upright.
                    if (plane.Raycast(mouseRay, out distance))
                    {
                        //射线投射到平面的点
                        Vector3 position = mouseRay.GetPoint(distance);
                        //注视上述点
                        transform.LookAt(new Vector3(position.x, transform.position.y, position.z));
                    }

                    // mouseResponseTime accumulates only while pressing in Idle or Run, and it
                    // separates a tap from a hold.
                    if (mouseResponseTime > 0.2f && currentState == State.Idle)
                    {
                        currentState = State.Run;
                    }
                }
            }


            //按压结束状态
            if (Input.touches[0].phase == TouchPhase.Ended)
            {
                //如果触摸到UI，则直接跳过
                if (是否触摸到UI)
                {
                    return;
                }
                //如果没有按压，则忽略
                if (mouseResponseTime == 0)
                {
                    return;
                }
                //如果松开鼠标时，响应时间在0.2秒内
                if (mouseResponseTime <= 0.2 && currentState == State.Idle)
                {
                    currentState = State.Ready;
                    readyTime = Time.time + readyInterval;
                }
                else if (currentState == State.Run)
                {
                    currentState = State.Idle;
                }
                // Resetting here makes the next press be timed from zero.
                mouseResponseTime = 0;
            }


        }
        else//如果没有触摸
        {
            if (是否触摸到UI)
            {
                是否触摸到UI = false;
            }
        }
    }
    private void PC_PlayerInput()
    {

        //如果点击到UI的话则直接跳过代码块
        if (EventSystem.current.IsPointerOverGameObject())
        {
            // While the pointer is over UI, both pressing and releasing are ignored.
            return;
        }
        //按压状态
        if (Input.GetMouseButton(0))
        {
            if (currentState == State.Idle || currentState == State.Run)
            {
                mouseResponseTime += Time.deltaTime;


                //获得点击点
                Ray mouseRay = _camera.ScreenPointToRay(Input.mousePosition);
                //点击点的一个平面
                Plane plane = new Plane(Vector3.up, Vector3.zero);
                //射线投射到平面上
                float distance;
                if (plane.Raycast(mouseRay, out distance))
                {
                    //射线投射到平面的点
                    Vector3 position = mouseRay.GetPoint(distance);
                    //注视上述点
                    transform.LookAt(new Vector3(position.x, transform.position.y, position.z));
                }

                if (mouseResponseTime > 0.2f && currentState == State.Idle)
                {
                    currentState = State.Run;
                }
            }
        }
        //按压结束状态
        else if (Input.GetMouseButtonUp(0))
        {
            //如果没有按压，则忽略
            if (mouseResponseTime == 0)
            {
                return;
            }
            //如果松开鼠标时，响应时间在0.2秒内
            if (mouseResponseTime <= 0.2 && currentState == State.Idle)
            {
                currentState = State.Ready;
                readyTime = Time.time + readyInterval;
            }
            else if (currentState == State.Run)
            {
                currentState = State.Idle;
            }
            mouseResponseTime = 0;

        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Enemy" && currentState == State.Attack)
        {
            //做伤害
            GameManage.Instance.UsingEvent(new DamageAttribute(other.transform, 1));
            // This endTime is set while still in Attack, and ExecuteState replaces it when Attack
            // ends.
            endTime = Time.time + endInterval;
        }
    }

    /// <summary>
    /// OnCollisionStay keeps checking contact, so an item touched mid-attack is collected once the
    /// player is back in Idle or Run.
    /// </summary>
    private void OnCollisionStay(Collision other)
    {
        if (other.transform.tag == "Item")
        {
            if (other.transform.name == "红心")
            {
                if (currentState == State.Idle || currentState == State.Run)
                {
                    if (currentHP < maxHP)
                    {
                        // A 红心 heals 1 HP, or raises maxHP with no cap when health is already
                        // full; a 红心框 raises maxHP only while it is below 20.
                        currentHP += 1;
                    }
                    else
                    {
                        maxHP += 1;
                    }

                    Destroy(other.transform.gameObject);
                }
            }
            if (other.transform.name == "红心框")
            {
                if (maxHP < 20)
                {
                    if (currentState == State.Idle || currentState == State.Run)
                    {
                        maxHP += 1;

                        Destroy(other.transform.gameObject);
                    }
                }
            }
        }
    }
}
