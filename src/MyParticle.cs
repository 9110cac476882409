using UnityEngine;

public class MyParticle : MonoBehaviour
{
    public float deleteTime = 5;
    // Start is called before the first frame update
    void Start()
    {
        // Removes this particle object deleteTime seconds after it starts (5 by default).
        Destroy(gameObject, deleteTime);
    }
}
