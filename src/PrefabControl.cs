using UnityEngine;

/// <summary>
/// A scene-held registry of prefabs that other scripts read through GameManage.
/// </summary>
public class PrefabControl : MonoBehaviour
{
    //草
    public Transform[] grassPrefab;
    //敌人
    public Enemy[] enemys;
    //刀光
    public AttackEffects 刀光;
    //地板背景颜色
    public Vector2[] floorColors;
    //喷血粒子
    public Transform 喷血粒子;
    //击杀图片
    public Transform[] 击杀图片;
    //技能图片
    public Transform[] skills;
}
