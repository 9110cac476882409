using UnityEngine;

public class AttackEffects : MonoBehaviour
{
    public float 消失速度;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Shrinks the effect vertically each frame and destroys it once its Y scale drops below
        // zero.
        if(transform.localScale.y>=0)
        transform.localScale-= Vector3.up*Time.deltaTime*消失速度;
        else
        {
            Destroy(gameObject);
        }
    }


}
