/*
 * Runs the menus and settings screen. Button listeners only change GameManage.Instance.gameState.
 * Update notices the change by comparing it with gameState_ui, closes every panel, opens the one
 * for the new state and sets Time.timeScale. It also mirrors the score into the score panel, runs
 * the FPS counter, labels the sliders while settings are open, and grows the death panel. 完成设置
 * applies the slider values to resolution, shadows, anti-aliasing and frame rate, then returns to
 * whichever screen opened the settings, as recorded in setType, and saves.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_control : MonoBehaviour
{
    public TextMesh 分数面板;

    public int 分数;

    public Button 暂停按钮;
    public Button 返回游戏按钮;
    public Button 暂停设置按钮;
    public Button 主页设置按钮;
    public Button 设置完成按钮;
    public Button 开始游戏按钮;
    public Button 重新再战按钮;
    public Button 死亡返回主页按钮;
    public Button 暂停返回主页;
    public Button 暂停退出按钮;
    public Button 主页退出按钮;
    public Button 退出_是;
    public Button 退出_否;
    public Transform 暂停面板;
    public Transform 设置面板;
    public Transform 死亡面板;
    public Transform 主页面板;
    public Transform 是否退出面板;
    public GameState gameState_ui;

    public Slider resolution;
    public Slider shadow;
    public Slider anti;
    public Slider fpsLock;
    public Toggle isShowFPS;
    public Toggle 音乐;
    public Toggle 音效;
    public Toggle 粒子;
    public Text 分辨率提示;
    public Text 阴影提示;
    public Text 抗锯齿提示;
    public Text 帧率锁提示;
    public Text 死亡分数;
    public Text 历史最高分数;
    int count;
    public TextMesh FPStext;
    public int topscore;

    int fps;
    private float fpst;
    /// <summary>
    /// Records which screen opened the settings: 0 means none, 1 means the home page, 2 means the
    /// pause menu.
    /// </summary>
    public int setType;
    // Start is called before the first frame update
    void Start()
    {
        count = GameManage.Instance.总杀敌数量;
        暂停按钮.onClick.AddListener(游戏暂停);
        返回游戏按钮.onClick.AddListener(返回游戏);
        暂停设置按钮.onClick.AddListener(暂停设置);
        设置完成按钮.onClick.AddListener(完成设置);
        重新再战按钮.onClick.AddListener(重新再战);
        开始游戏按钮.onClick.AddListener(开始游戏);
        死亡返回主页按钮.onClick.AddListener(返回主页);
        暂停返回主页.onClick.AddListener(返回主页);
        暂停退出按钮.onClick.AddListener(确认是否退出);
        退出_是.onClick.AddListener(退出游戏);
        // 退出_否 reuses the pause toggle; since the state is then 是否退出 rather than 暂停游戏, it switches
        // to 暂停游戏, which reopens the pause panel.
        退出_否.onClick.AddListener(游戏暂停);
        主页设置按钮.onClick.AddListener(主页设置);
        // The home-page quit button exits at once, without showing the confirmation panel.
        主页退出按钮.onClick.AddListener(退出游戏);
        // setType 0 lets this first 完成设置 apply the settings without navigating. GameManage.Awake
        // has already copied any saved values into the widgets, so the saved settings take effect
        // at launch; the call also saves them.
        setType = 0;
        完成设置();
        分数面板.text = "0";
    }

    float 死亡时间;

    // Update is called once per frame
    void Update()
    {
        if (gameState_ui == GameState.死亡)
        {
            // The panel starts growing after a 0.25-second delay and stops once its x scale passes
            // 1. At the death time scale of 0.2, that delay is 1.25 real seconds, and the growth
            // of 10 per second becomes 2 per real second.
            if (死亡面板.transform.localScale.x <= 1)
            {
                死亡时间 += Time.deltaTime;
                if (死亡时间>=0.25f)
                {
                    死亡面板.transform.localScale += new Vector3(1, 1, 0) * Time.deltaTime * 10;
                }
                
            }
        }
        if (isShowFPS.isOn)
        {
            if (!FPStext.gameObject.activeSelf)
            {
                FPStext.gameObject.SetActive(true);
            }



            // Frames are counted over half-second windows of unscaled time and then doubled; for
            // example, 28 frames in one window shows "FPS: 56". Unscaled time keeps the counter
            // running while the game is paused.
            fps++;
            if (Time.unscaledTime > fpst)
            {
                FPStext.text = "FPS: " + (fps * 2).ToString();
                fps = 0;
                fpst = Time.unscaledTime + 0.5f;
            }
        }
        else
        {
            if (FPStext.gameObject.activeSelf)
            {
                FPStext.gameObject.SetActive(false);
            }
        }
        // These labels use the same thresholds as 完成设置, so each label names the value that
        // pressing Done will apply; for example, an fpsLock value of 0.5 reads "45".
        if (gameState_ui == GameState.设置)
        {
            #region 分辨率提示
            if (resolution.value > 0.5000)
            {
                分辨率提示.text = "高";
            }
            else
            {
                分辨率提示.text = "低";
            }
            #endregion

            #region 阴影提示
            if (shadow.value >= 0 && shadow.value < 0.25f)
            {
                阴影提示.text = "关";
            }
            else if (shadow.value > 0.25f && shadow.value < 0.5f)
            {
                阴影提示.text = "低";
            }
            else if (shadow.value > 0.5f && shadow.value < 0.75f)
            {
                阴影提示.text = "中";
            }
            else if(shadow.value > 0.75f)
            {
                阴影提示.text = "高";
            }
            #endregion

            #region 抗锯齿提示
            if (anti.value >= 0f && anti.value < 0.25f)
            {
                抗锯齿提示.text = "关";
            }
            else if(anti.value > 0.25f && anti.value < 0.5f)
            {
                抗锯齿提示.text = "x2";
            }
            else if(anti.value > 0.5f && anti.value < 0.75f)
            {
                抗锯齿提示.text = "x4";
            }
            else if(anti.value >0.75)
            {
                抗锯齿提示.text = "x8";
            }
            #endregion

            #region 帧率锁
            if (fpsLock.value <= 0f)
            {
                帧率锁提示.text = "30";
            }else if(fpsLock.value > 0 && fpsLock.value < 0.2f)
            {
                帧率锁提示.text = "35";
            }
            else if(fpsLock.value > 0.2f && fpsLock.value < 0.4f)
            {
                帧率锁提示.text = "40";
            }
            else if(fpsLock.value > 0.4f && fpsLock.value < 0.6f)
            {
                帧率锁提示.text = "45";
            }
            else if(fpsLock.value > 0.6f && fpsLock.value < 0.8f)
            {
                帧率锁提示.text = "50";
            }
            else if(fpsLock.value > 0.8f && fpsLock.value < 1)
            {
                帧率锁提示.text = "55";
            }
            else if(fpsLock.value >= 1f)
            {
                帧率锁提示.text = "60";
            }
            #endregion

        }

        // Panels and the time scale are changed only once per state change, not every frame.
        if (gameState_ui != GameManage.Instance.gameState)
        {
            gameState_ui = GameManage.Instance.gameState;
            if (gameState_ui == GameState.暂停游戏)
            {
                // 关闭所有面板 also hides FPStext, but the FPS block turns it back on in the next frame
                // if the toggle is still on.
                关闭所有面板();
                暂停面板.gameObject.SetActive(true);
                暂停按钮.gameObject.SetActive(true);
                // A time scale of 0 stops all motion and cooldowns that use scaled deltaTime until
                // the game resumes.
                Time.timeScale = 0;
            }
            else if (gameState_ui == GameState.游戏中)
            {
                关闭所有面板();
                暂停按钮.gameObject.SetActive(true);
                Time.timeScale = 1;
            }
            else if (gameState_ui == GameState.设置)
            {
                关闭所有面板();
                设置面板.gameObject.SetActive(true);
            }
            else if (gameState_ui == GameState.死亡)
            {
                关闭所有面板();
                // The game keeps running at a fifth of normal speed behind the death panel.
                Time.timeScale = 0.2f;
                死亡分数.text = 分数.ToString();

                死亡时间 = 0;
                死亡面板.gameObject.SetActive(true);
                死亡面板.transform.localScale = Vector3.zero;
                // The settings file is written here only when the score beats the stored top
                // score, so topscore is saved with the current slider values.
                if (分数 > topscore)
                {
                    历史最高分数.text = 分数.ToString();
                    topscore = 分数;
                    储存设置();
                }

            }
            else if (gameState_ui == GameState.主页)
            {
                Time.timeScale = 1;
                关闭所有面板();
                主页面板.gameObject.SetActive(true);
            }
            else if(gameState_ui == GameState.是否退出)
            {
                关闭所有面板();
                是否退出面板.gameObject.SetActive(true);
            }

        }


        // Polls the score kept by GameManage and rewrites the panel text only when it changes.
        if (分数 != GameManage.Instance.分数)
        {
            分数 = GameManage.Instance.分数;
            分数面板.text = 分数.ToString();
        }
    }

    void 关闭所有面板()
    {
        暂停面板.gameObject.SetActive(false);
        设置面板.gameObject.SetActive(false);
        死亡面板.gameObject.SetActive(false);
        暂停按钮.gameObject.SetActive(false);
        主页面板.gameObject.SetActive(false);
        是否退出面板.gameObject.SetActive(false);
        FPStext.gameObject.SetActive(false);
    }
    /// <summary>
    /// Flips between paused and playing. The pause button, the "no" button of the quit dialog and
    /// the return from pause-opened settings all go through this method.
    /// </summary>
    void 游戏暂停()
    {
        if (GameManage.Instance.gameState == GameState.暂停游戏)
        {
            GameManage.Instance.gameState = GameState.游戏中;
        }
        else
        {
            GameManage.Instance.gameState = GameState.暂停游戏;
        }
    }

    void 确认是否退出()
    {
        GameManage.Instance.audioControl.OnButtonClick();
        GameManage.Instance.gameState = GameState.是否退出;
    }

    void 暂停设置()
    {
        GameManage.Instance.audioControl.OnButtonClick();
        setType = 2;
        GameManage.Instance.gameState = GameState.设置;
    }
    void 主页设置()
    {
        GameManage.Instance.audioControl.OnButtonClick();
        setType = 1;
        GameManage.Instance.gameState = GameState.设置;
    }
    void 完成设置()
    {
        if (resolution.value > 0.5000)
        {
            // The false argument keeps the game windowed at either resolution.
            Screen.SetResolution(1920, 1080, false);
        }
        else
        {
            Screen.SetResolution(1280, 720, false);
        }
        #region 阴影设置
        if (shadow.value >= 0f && shadow.value < 0.25f)
        {
            QualitySettings.shadows = ShadowQuality.Disable;
        }
        else if (shadow.value > 0.25f && shadow.value < 0.5f)
        {
            QualitySettings.shadows = ShadowQuality.HardOnly;
            QualitySettings.shadowResolution = ShadowResolution.Low;
        }
        else if (shadow.value > 0.5f && shadow.value < 0.75f)
        {
            QualitySettings.shadows = ShadowQuality.HardOnly;
            QualitySettings.shadowResolution = ShadowResolution.Medium;
        }
        else if (shadow.value > 0.75f)
        {
            QualitySettings.shadows = ShadowQuality.HardOnly;
            QualitySettings.shadowResolution = ShadowResolution.High;
        }
        #endregion

        #region 抗锯齿设置
        if (anti.value >= 0f && anti.value < 0.25f)
        {
            QualitySettings.antiAliasing = 0;
            Camera.main.allowMSAA = false;
        }
        else if (anti.value > 0.25f && anti.value < 0.5f)
        {
            Camera.main.allowMSAA = true;
            QualitySettings.antiAliasing = 2;
        }
        else if (anti.value > 0.5f && anti.value < 0.75f)
        {
            Camera.main.allowMSAA = true;
            QualitySettings.antiAliasing = 4;
        }
        else if (anti.value > 0.75)
        {
            Camera.main.allowMSAA = true;
            QualitySettings.antiAliasing = 8;
        }
        #endregion
        #region 帧率锁设置
        if (fpsLock.value <= 0f)
        {
            Application.targetFrameRate = 30;
        }
        else if (fpsLock.value > 0 && fpsLock.value < 0.2f)
        {
            Application.targetFrameRate = 35;
        }
        else if (fpsLock.value > 0.2f && fpsLock.value < 0.4f)
        {
            Application.targetFrameRate = 40;
        }
        else if (fpsLock.value > 0.4f && fpsLock.value < 0.6f)
        {
            Application.targetFrameRate = 45;
        }
        else if (fpsLock.value > 0.6f && fpsLock.value < 0.8f)
        {
            Application.targetFrameRate = 50;
        }
        else if (fpsLock.value > 0.8f && fpsLock.value < 1)
        {
            Application.targetFrameRate = 55;
        }
        else if (fpsLock.value >= 1f)
        {
            Application.targetFrameRate = 60;
        }
        #endregion

        // Settings opened from the home page go back there. Settings opened from the pause menu
        // call the toggle, which, since the state is 设置, sets it to 暂停游戏.
        if (setType == 1)
        {
            返回主页();
        }
        else if (setType == 2)
        {
            游戏暂停();
        }
        储存设置();
    }

    /// <summary>
    /// Saves on Android only, matching the load in GameManage.Awake. It also replaces the in-memory
    /// configData, so both copies agree.
    /// </summary>
    void 储存设置()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            ConfigData config = new ConfigData();
            config.resolution = resolution.value;
            config.shadown = shadow.value;
            config.anti = anti.value;
            config.fpsLock = fpsLock.value;
            config.isShowFPS = isShowFPS.isOn;
            config.dieParticle = 粒子.isOn;
            config.topScore = topscore;
            config.BGM = 音乐.isOn;
            config.soundEffect = 音效.isOn;
            GameManage.Instance.configDataControl.WriteConfig(config);
            GameManage.Instance.configData = config;
        }
    }

    void 返回游戏()
    {
        GameManage.Instance.gameState = GameState.游戏中;
    }

    void 退出游戏()
    {
        Application.Quit();
    }
    /// <summary>
    /// Hides the player and the arena and clears enemies and bullets before switching state; Update
    /// then restores a time scale of 1 and opens the home panel.
    /// </summary>
    void 返回主页()
    {
        GameManage.Instance.audioControl.OnButtonClick();
        GameManage.Instance.player.gameObject.SetActive(false);
        GameManage.Instance.wall.gameObject.SetActive(false);
        GameManage.Instance.generateEnemyControl.ClearEnemy();
        GameManage.Instance.ClearBullet();
        GameManage.Instance.gameState = GameState.主页;
    }
    /// <summary>
    /// Resets the run counters through 初始化, puts the player back at the origin in Idle with 1 HP,
    /// and starts play.
    /// </summary>
    void 开始游戏()
    {
        GameManage.Instance.audioControl.OnButtonClick();
        Player player = GameManage.Instance.player;
        player.gameObject.SetActive(true);
        GameManage.Instance.wall.gameObject.SetActive(true);
        GameManage.Instance.初始化();
        player.currentState = State.Idle;
        player.currentHP = 1;
        player.transform.position = Vector3.zero;
        GameManage.Instance.gameState = GameState.游戏中;
    }
    /// <summary>
    /// The same reset as starting a new game, with leftover enemies and bullets cleared first,
    /// since this runs straight from the death screen.
    /// </summary>
    void 重新再战()
    {
        GameManage.Instance.audioControl.OnButtonClick();
        GameManage.Instance.generateEnemyControl.ClearEnemy();
        GameManage.Instance.ClearBullet();
        Player player = GameManage.Instance.player;
        player.currentState = State.Idle;
        player.currentHP = 1;
        player.transform.position = Vector3.zero;
        GameManage.Instance.初始化();
        GameManage.Instance.gameState = GameState.游戏中;
    }
}
