/*
 * Holds the shared game state in a static Instance that other scripts reach. On Android it loads
 * the settings file at Awake: stored values are copied into the UI_control widgets, or, when
 * nothing is read, the current widget values are written as a new file. Each frame it shows the
 * combo count, raises gameLevel as kills pile up, and runs a short camera shake while
 * cameraIsShake is set. UI_control writes gameState from its buttons and reads gameState and 分数
 * back every frame. 初始化 resets level, kill count, score and combo, and switches the item off.
 */
using UnityEngine;

public class GameManage : MonoBehaviour
{
    /// <summary>
    /// 声明一个伤害委托事件
    /// </summary>
    /// <param name="damageAttribute"></param>
    public delegate void DEG(DamageAttribute damageAttribute);
    /// <summary>
    /// 声明一个伤害委托事件的对象
    /// </summary>
    public event DEG Injured_DEG;

    /// <summary>
    /// UI_control polls this value every frame, so assigning it is how menus, pausing and death are
    /// switched.
    /// </summary>
    public GameState gameState;

    public static GameManage Instance;

    public PrefabControl prefabControl;
    public GenerateEnemyControl generateEnemyControl;
    public UI_control uI_Control;
    public ConfigDataControl configDataControl;
    public Player player;

    public TextControl textControl;

    public int gameLevel = 1; //游戏等级
    public int 单次杀敌数;

    public int 总杀敌数量;

    public int 难度升级条件;
    public TextMesh 连击面板;
    private float speed = 20;
    private Camera myCamera;

    public bool cameraIsShake; //震动

    public float 敌人最后死亡时间;

    public int 连击次数;

    public ConfigData configData;

    public Transform wall;
    public Transform 子弹粒子父类;
    /// <summary>
    /// 分数
    /// </summary>
    public int 分数;

    public AudioControl audioControl;

    float shakeTime;

    public Item item;



    private void Awake()
    {
        // Assigned in Awake, which runs before any Start, so UI_control.Start can already read
        // GameManage.Instance.
        Instance = this;
        gameState = GameState.主页;
        // 初始化 writes to item, so the item reference must be set before this Awake runs.
        初始化();
        myCamera = Camera.main;

        // On other platforms configData keeps its Inspector value and no file is read or written
        // here.
        if (Application.platform == RuntimePlatform.Android)
        {
            configDataControl.filePath = Application.persistentDataPath + "/Data/config.zz";
            configDataControl.folderPath = Application.persistentDataPath + "/Data";
            configData = configDataControl.ReadConfig();
            // A null result is taken to mean no saved file, so the widgets' current values become
            // the first saved config.
            if (configData == null)
            {

                ConfigData config = new ConfigData();
                config.resolution = uI_Control.resolution.value;
                config.shadown = uI_Control.shadow.value;
                config.anti = uI_Control.anti.value;
                config.fpsLock = uI_Control.fpsLock.value;
                config.isShowFPS = uI_Control.isShowFPS.isOn;
                config.dieParticle = uI_Control.粒子.isOn;
                config.BGM = uI_Control.音乐.isOn;
                config.soundEffect = uI_Control.音效.isOn;
                configDataControl.WriteConfig(config);
            }
            else
            {
                uI_Control.resolution.value = configData.resolution;
                uI_Control.shadow.value = configData.shadown;
                uI_Control.anti.value = configData.anti;
                uI_Control.fpsLock.value = configData.fpsLock;
                uI_Control.isShowFPS.isOn = configData.isShowFPS;
                uI_Control.粒子.isOn = configData.dieParticle;
                uI_Control.topscore = configData.topScore;
                uI_Control.历史最高分数.text = configData.topScore.ToString();
                uI_Control.音效.isOn = configData.soundEffect;
                uI_Control.音乐.isOn = configData.BGM;
            }

        }


    }
    private void Update()
    {
        // The combo text stays up for 1.2 seconds after the last enemy death; if an enemy died at
        // time 10.0, the text shows at 11.1 and is hidden at 11.2.
        if (连击次数 > 0 && Time.time - 敌人最后死亡时间 < 1.2f)
        {
            连击面板.gameObject.SetActive(true);
            连击面板.text = "+" + 连击次数;
        }
        else
        {
            if (连击面板.gameObject.activeSelf)
            {
                连击面板.gameObject.SetActive(false);
            }
        }
        // Worked example: the threshold starts at 10, so at 10 kills the level becomes 2 and the
        // threshold 2*10+10 = 30, and at 30 kills the level becomes 3 and the threshold 3*10+30 =
        // 60.
        if (总杀敌数量 >= 难度升级条件)
        {
            gameLevel++;
            // The level is capped at 30, but the threshold still grows by 300 kills per step after
            // that.
            if (gameLevel >= 30)
            {
                gameLevel = 30;
            }
            难度升级条件 = gameLevel * 10 + 总杀敌数量;
        }
        if (cameraIsShake)
        {
            shakeTime += Time.deltaTime;
            // The shake lasts about 0.4 seconds of scaled time, after which the camera snaps back
            // to its fixed top-down pose at height 42.
            if (shakeTime <= .4f)
            {
                CameraShake();
            }
            else
            {
                shakeTime = 0;
                cameraIsShake = false;
                myCamera.transform.eulerAngles = new Vector3(90, 0, 0);
                myCamera.transform.position = new Vector3(0, 42, 0);
            }
        }


    }
    /// <summary>
    /// Passes the damage data to every method subscribed to Injured_DEG.
    /// </summary>
    public void UsingEvent(DamageAttribute _damageAttribute)
    {
        //触发订阅的受伤事件
        Injured_DEG(_damageAttribute);
    }

    public void ClearBullet()
    {
        // Destroy only removes objects at the end of the frame, so childCount and the indices stay
        // stable while this loop runs.
        for (int i = 0; i < 子弹粒子父类.childCount; i++)
        {
            Destroy(子弹粒子父类.GetChild(i).gameObject);
        }
    }

    public void 初始化()
    {
        gameLevel = 1;
        难度升级条件 = gameLevel * 10;
        总杀敌数量 = 0;
        分数 = 0;
        连击次数 = 0;
        item.是否启用 = false;
        
    }

    /// <summary>
    /// Turns the camera and moves it along x at speed units per second, reversing direction once x
    /// reaches 1 or -1, so it sways between about -1 and 1.
    /// </summary>
    public void CameraShake()
    {
        myCamera.transform.Rotate(new Vector3(speed, 0, 0) * Time.deltaTime);
        myCamera.transform.Translate(new Vector3(speed, 0, 0) * Time.deltaTime);
        if (myCamera.transform.position.x >= 1)
        {
            speed = -20;
        }
        else if (myCamera.transform.position.x <= -1)
        {
            speed = 20;
        }
    }
}
