/*
 * Pairs a damage amount with the Transform it is meant for, so characters can filter broadcast
 * events.
 */
using UnityEngine;

/// <summary>
/// 伤害属性
/// </summary>
public class DamageAttribute
{
    //受伤目标
    public Transform target;
    //伤害值
    public int damage;

    public DamageAttribute()
    {
    }

    public DamageAttribute(Transform _target, int _damage)
    {
        target = _target;
        damage = _damage;
    }
}
