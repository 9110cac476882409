using UnityEngine;
/// <summary>
/// 控制地板颜色
/// </summary>
public class FloorColorControl : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
