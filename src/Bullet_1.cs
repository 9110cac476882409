using UnityEngine;

public class Bullet_1 : MonoBehaviour
{
    public string 目标层;
    //需要旋转
    public bool 是否旋转;
    public Transform 旋转目标;
    public Vector3 旋转轴;
    //旋转速度
    public float 旋转速度;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along its own forward axis at a fixed 32 units per second, so the spawner must set
        // the facing first.
        transform.Translate(Vector3.forward* 32 * Time.deltaTime);
        if (是否旋转)
        {
            旋转目标.Rotate(旋转轴 * 旋转速度 * Time.deltaTime);
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        // 目标层 holds a tag name, not a layer; an empty value matches only untagged colliders.
        if (other.transform.tag == 目标层||other.transform.tag=="Wall")
        {
            if(other.transform.tag == 目标层)
            {
                //做伤害
                GameManage.Instance.UsingEvent(new DamageAttribute(other.transform, 1));
            }
            
            //销毁
            Destroy(gameObject);
        }
    }
}
