// The scene that the Unity editor would hold, built in code: every object that the scripts' fields name,
// wired as the scene holds it. Art is left out; sprites are blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scene
{
    static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.SetParent(parent);
        g.SetActive(active);
        return g;
    }

    static T Add<T>(string name, Transform parent = null, bool active = true) where T : Component, new()
    {
        return Make(name, parent, active).AddComponent<T>();
    }

    static BoxCollider Box(GameObject g, float width, float depth, bool trigger, bool enabled = true)
    {
        BoxCollider box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(width, 4, depth);
        box.isTrigger = trigger;
        box.enabled = enabled;
        return box;
    }

    /// <summary>Every part that Character reads: the weapon reaches half its width around the body.</summary>
    static void Body(Character c, CharacterType type, float runSpeed, float attackMoveSpeed, int hp, float reach)
    {
        GameObject g = c.gameObject;
        c.characterType = type;
        c.animator = g.AddComponent<Animator>();
        c.myRigidbody = g.AddComponent<Rigidbody>();
        c.myRigidbody.drag = 5;
        c.trailRenderer = g.AddComponent<TrailRenderer>();
        c.trailRenderer.enabled = false;
        c.attackCollider = Box(g, reach, reach, true, false);
        c.rigidbodyCollider = Box(g, 2, 2, false);
        c.主碰撞器 = c.rigidbodyCollider;
        c.shadow = Make("阴影", g.transform).transform;
        c.runSpeed = runSpeed;
        c.attackMoveSpeed = attackMoveSpeed;
        c.maxHP = hp;
        c.currentHP = hp;
        c.闲置动画名 = "闲置";
        c.跑动画名 = "跑";
        c.准备动画名 = "准备";
        c.攻击动画名 = "攻击";
        c.结束动画名 = "结束";
        c.死亡动画名 = "死亡";
    }

    static Enemy EnemyPrefab(string name, CharacterType type, int hp, float runSpeed, int 攻击距离加成, Bullet_1 shot)
    {
        Enemy e = Add<Enemy>(name);
        e.tag = "Enemy";
        Body(e, type, runSpeed, 2400, hp, 5);
        e.readyInterval = 0.5f;
        e.攻击距离 = 10 + 攻击距离加成;
        e.攻击距离加成 = 攻击距离加成;
        e.攻击移动 = shot == null;
        e.bullet = shot;
        Engine.KeepOut(e.gameObject);
        return e;
    }

    static Bullet Blade(string name, bool recall)
    {
        Bullet b = Add<Bullet>(name);
        Box(b.gameObject, 2, 2, true);
        b.speed = 30;
        b.moveDirection = Vector3.forward;
        b.是否旋转 = true;
        b.旋转目标 = Make("刀身", b.transform).transform;
        b.旋转轴 = Vector3.up;
        b.旋转速度 = 720;
        b.飞行时间 = 0.5f;
        b.停止时间 = 0.5f;
        b.撤回时间 = 0.5f;
        b.是否撤回 = recall;
        b.撤回方向 = -Vector3.forward;
        b.初始高度位置 = 1;
        Engine.KeepOut(b.gameObject);
        return b;
    }

    static EjectorControl Emitter(string name, Bullet blade, bool random, bool fromPlayer, int shots, int min, int max)
    {
        EjectorControl e = Add<EjectorControl>(name);
        e.发射物体 = blade;
        e.是否随机位置 = random;
        e.是否从玩家身上发出 = fromPlayer;
        e.发射位置 = new Vector3(0, 1, 0);
        e.随机数量值 = new Vector2(min, max);
        e.发射次数 = shots;
        e.发射间隔 = 0.5f;
        e.销毁时间 = 5;
        Engine.KeepOut(e.gameObject);
        return e;
    }

    /// <summary>Builds the whole scene; Engine.Load then wakes it.</summary>
    public static void Build()
    {
        Camera camera = Add<Camera>("Main Camera");
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 42, 0);
        camera.transform.eulerAngles = new Vector3(90, 0, 0);
        Add<EventSystem>("EventSystem");
        MyCamera slide = Add<MyCamera>("MyCamera");
        slide.MoveSpeed = 40;
        slide.transform.position = new Vector3(27, 36, 2);

        // 预制体
        PrefabControl prefabs = Add<PrefabControl>("PrefabControl");
        Bullet_1 arrow = Add<Bullet_1>("箭");
        arrow.目标层 = "Player";
        Box(arrow.gameObject, 1, 1, true);
        Engine.KeepOut(arrow.gameObject);
        prefabs.enemys = new[]
        {
            EnemyPrefab("僵尸", CharacterType.僵尸, 1, 30, 0, null),
            EnemyPrefab("骷髅兵", CharacterType.骷髅兵, 1, 40, 0, null),
            EnemyPrefab("弓箭手", CharacterType.弓箭手, 1, 30, 10, arrow),
            EnemyPrefab("牛魔兵", CharacterType.牛魔兵, 2, 35, 0, null),
            EnemyPrefab("法师", CharacterType.法师, 1, 30, 10, arrow),
            EnemyPrefab("骷髅弓箭手", CharacterType.骷髅兵, 1, 40, 10, arrow),
        };
        prefabs.刀光 = Add<AttackEffects>("刀光");
        prefabs.刀光.消失速度 = 5;
        Engine.KeepOut(prefabs.刀光.gameObject);
        ParticleSystem blood = Add<ParticleSystem>("喷血粒子");
        blood.gameObject.AddComponent<MyParticle>();
        prefabs.喷血粒子 = blood.transform;
        Engine.KeepOut(blood.gameObject);
        Bullet blade = Blade("飞刀", false);
        Bullet boomerang = Blade("回旋刀", true);
        prefabs.skills = new[]
        {
            Emitter("刀山", blade, false, false, 3, 6, 8).transform,
            Emitter("剑林", blade, true, false, 4, 3, 5).transform,
            Emitter("散镖", blade, false, true, 5, 4, 6).transform,
            Emitter("飞刀雨", blade, true, false, 6, 5, 8).transform,
            Emitter("回旋镖", boomerang, false, true, 3, 6, 8).transform,
        };

        // 场地
        GameObject wall = Make("wall", null, false);
        foreach (var (x, z, w, d) in new[] { (-38f, 0f, 2f, 42f), (36f, 0f, 2f, 42f), (-1f, -20f, 76f, 2f), (-1f, 20f, 76f, 2f) })
        {
            GameObject side = Make("墙", wall.transform, true, "Wall");
            side.transform.position = new Vector3(x, 0, z);
            Box(side, w, d, false);
        }
        GameObject heart = Make("红心", wall.transform, true, "Item");
        heart.transform.position = new Vector3(-20, 0, 10);
        Box(heart, 2, 2, false);
        GameObject heartFrame = Make("红心框", wall.transform, true, "Item");
        heartFrame.transform.position = new Vector3(20, 0, -10);
        Box(heartFrame, 2, 2, false);

        Player player = Add<Player>("Player");
        player.tag = "Player";
        Body(player, CharacterType.玩家, 60, 1500, 3, 8);
        player.currentHP = 1;
        player.攻击移动 = true;
        player.particle = Add<ParticleSystem>("跑步粒子", player.transform);
        player.护盾 = Make("护盾", player.transform, false).transform;
        player.gameObject.SetActive(false);

        Item item = Add<Item>("道具");
        item._collider = Box(item.gameObject, 2, 2, true, false);
        item.model = Make("道具模型", item.transform, false).transform;
        item.particle = Add<ParticleSystem>("道具粒子", item.transform);

        TextControl kills = Add<TextControl>("连杀图片", null, false);
        kills.spriteRenderer = kills.gameObject.AddComponent<SpriteRenderer>();
        kills.images = new[] { "双杀", "三杀", "四杀", "五杀", "超神" }.Select(n => new Sprite { name = n }).ToArray();
        kills.transform.localScale = Vector3.zero;

        AudioControl audio = Add<AudioControl>("AudioControl");
        audio.audioSource_主页BGM = Add<AudioSource>("主页BGM", audio.transform);
        audio.audioSource_战斗BGM = Add<AudioSource>("战斗BGM", audio.transform);
        audio.audioSource_死亡 = Add<AudioSource>("死亡", audio.transform);
        audio.audioSource_按钮 = Add<AudioSource>("按钮", audio.transform);
        audio.audioSource_道具 = Add<AudioSource>("道具", audio.transform);
        audio.敌人 = Add<AudioSource>("敌人", audio.transform);
        audio.玩家 = Add<AudioSource>("玩家", audio.transform);
        audio.主页背景粒子 = Add<ParticleSystem>("主页背景粒子", audio.transform);

        UI_control ui = BuildUI(prefabs.skills[0].gameObject.GetComponent<EjectorControl>());

        GameManage game = Add<GameManage>("GameManage");
        game.prefabControl = prefabs;
        game.generateEnemyControl = Add<GenerateEnemyControl>("GenerateEnemyControl");
        game.uI_Control = ui;
        game.configDataControl = Add<ConfigDataControl>("ConfigDataControl");
        game.player = player;
        game.textControl = kills;
        game.audioControl = audio;
        game.item = item;
        game.wall = wall.transform;
        game.子弹粒子父类 = Make("子弹粒子父类").transform;
        game.连击面板 = Add<TextMesh>("连击面板", null, false);
    }

    static UI_control BuildUI(EjectorControl skillEmitter)
    {
        UI_control ui = Add<UI_control>("Canvas");
        Transform canvas = ui.transform;
        Transform hud = Make("HUD", canvas).transform;
        ui.暂停按钮 = Add<Button>("暂停按钮", hud, false);
        ui.分数面板 = Add<TextMesh>("分数面板", hud);
        ui.FPStext = Add<TextMesh>("FPStext", hud, false);
        Skill skill = Add<Skill>("技能按钮", hud);
        skill._button = skill.gameObject.AddComponent<Button>();
        skill.mask = Add<Image>("冷却遮罩", skill.transform);
        skill.mask.enabled = false;
        skill.ejectorControl = skillEmitter;
        skill.skillName = SkillName.刀山;
        skill.技能冷却时间 = 4;

        ui.主页面板 = Make("主页面板", canvas).transform;
        ui.开始游戏按钮 = Add<Button>("开始游戏按钮", ui.主页面板);
        ui.主页设置按钮 = Add<Button>("主页设置按钮", ui.主页面板);
        ui.主页退出按钮 = Add<Button>("主页退出按钮", ui.主页面板);

        ui.暂停面板 = Make("暂停面板", canvas, false).transform;
        ui.返回游戏按钮 = Add<Button>("返回游戏按钮", ui.暂停面板);
        ui.暂停设置按钮 = Add<Button>("暂停设置按钮", ui.暂停面板);
        ui.暂停返回主页 = Add<Button>("暂停返回主页", ui.暂停面板);
        ui.暂停退出按钮 = Add<Button>("暂停退出按钮", ui.暂停面板);

        ui.设置面板 = Make("设置面板", canvas, false).transform;
        ui.设置完成按钮 = Add<Button>("设置完成按钮", ui.设置面板);
        ui.resolution = Add<Slider>("resolution", ui.设置面板);
        ui.resolution.value = 0.4f;
        ui.shadow = Add<Slider>("shadow", ui.设置面板);
        ui.shadow.value = 0.6f;
        ui.anti = Add<Slider>("anti", ui.设置面板);
        ui.anti.value = 0.3f;
        ui.fpsLock = Add<Slider>("fpsLock", ui.设置面板);
        ui.fpsLock.value = 1;
        ui.isShowFPS = Add<Toggle>("isShowFPS", ui.设置面板);
        ui.音乐 = Add<Toggle>("音乐", ui.设置面板);
        ui.音乐.isOn = true;
        ui.音效 = Add<Toggle>("音效", ui.设置面板);
        ui.音效.isOn = true;
        ui.粒子 = Add<Toggle>("粒子", ui.设置面板);
        ui.粒子.isOn = true;
        ui.分辨率提示 = Add<Text>("分辨率提示", ui.设置面板);
        ui.阴影提示 = Add<Text>("阴影提示", ui.设置面板);
        ui.抗锯齿提示 = Add<Text>("抗锯齿提示", ui.设置面板);
        ui.帧率锁提示 = Add<Text>("帧率锁提示", ui.设置面板);

        ui.死亡面板 = Make("死亡面板", canvas, false).transform;
        ui.重新再战按钮 = Add<Button>("重新再战按钮", ui.死亡面板);
        ui.死亡返回主页按钮 = Add<Button>("死亡返回主页按钮", ui.死亡面板);
        ui.死亡分数 = Add<Text>("死亡分数", ui.死亡面板);
        ui.历史最高分数 = Add<Text>("历史最高分数", ui.死亡面板);
        ui.历史最高分数.text = "0";

        ui.是否退出面板 = Make("是否退出面板", canvas, false).transform;
        ui.退出_是 = Add<Button>("退出_是", ui.是否退出面板);
        ui.退出_否 = Add<Button>("退出_否", ui.是否退出面板);
        return ui;
    }
}
