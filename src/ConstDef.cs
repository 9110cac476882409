using UnityEngine;

/// <summary>
/// 角色类型
/// </summary>
public enum CharacterType
{
    玩家 = 0,
    弓箭手,
    僵尸,
    牛魔兵,
    骷髅兵,
    法师
}

/// <summary>
/// UI_control checks every frame for a change in this state and switches panels and time scale to
/// match.
/// </summary>
public enum GameState
{
    主页,
    游戏中,
    暂停游戏,
    死亡,
    设置,
    是否退出
}

/// <summary>
/// 玩家的状态
/// </summary>
public enum State
{
    Idle = 0, //闲置
    Run, //跑
    Ready, //战斗状态
    Attack, //攻击
    End, //死亡后展现
    Die, //死亡
}
/// <summary>
/// Listed values start at 0; the item picks among five prefabs, more than the three names here.
/// </summary>
public enum SkillName
{
    刀山 = 0,
    剑林,
    散镖
}
