/*
 * Each frame this reads GameManage's gameState and the UI's 音乐 and 音效 toggles to choose which
 * looping source plays. The battle track plays in 游戏中, the home track and its background particles
 * play on 主页 or the first 设置 page, and the death clip plays in 死亡. Sources start only when not
 * already playing, so polling every frame doesn't restart them. One-shot effects are public
 * methods that other components call, each gated on 音效.
 */
using UnityEngine;
/// <summary>
/// 这是游戏音乐
/// </summary>
public class AudioControl : MonoBehaviour
{
    //主页BGM
    public AudioSource audioSource_主页BGM;
    //战斗BGM
    public AudioSource audioSource_战斗BGM;
    //死亡音效
    public AudioSource audioSource_死亡;
    //按钮音效
    public AudioSource audioSource_按钮;
    //道具
    public AudioSource audioSource_道具;
    //敌人
    public AudioSource 敌人;
    //玩家
    public AudioSource 玩家;

    public ParticleSystem 主页背景粒子;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        //游戏进行时播放战斗BGM
        if ((GameManage.Instance.gameState == GameState.游戏中) &&GameManage.Instance.uI_Control.音乐.isOn)
        {
            // Play restarts a clip, so this guard keeps the per-frame check from restarting the
            // track.
            if (!audioSource_战斗BGM.isPlaying)
            {
                audioSource_战斗BGM.Play();
            }

        }
        else
        {
            if (audioSource_战斗BGM.isPlaying)
                audioSource_战斗BGM.Pause();
        }


        //如果游戏处于主页BGM首次进入播放或者是身处设置并且是进入设置页面的第一个页面时
        if (GameManage.Instance.gameState == GameState.主页 || 
            (GameManage.Instance.gameState == GameState.设置 &&
            GameManage.Instance.uI_Control.setType ==1&&
            GameManage.Instance.uI_Control.音乐.isOn))
        {
            // Only 主页 with music off reaches this branch, because the 设置 case already requires 音乐
            // on; the return skips the 死亡 handling for this frame.
            if (!GameManage.Instance.uI_Control.音乐.isOn)
            {
                if (audioSource_主页BGM.isPlaying)
                {
                    audioSource_主页BGM.Stop();
                }
                return;
            }
            else
            {
                if (!audioSource_主页BGM.isPlaying)
                {
                    // The particles are reactivated and replayed only on the frame the home track
                    // starts; stopping the battle track here rewinds it.
                    audioSource_主页BGM.Play();
                    if (!主页背景粒子.gameObject.activeSelf)
                    {
                        主页背景粒子.gameObject.SetActive(true);
                    }
                    主页背景粒子.Play();
                    audioSource_战斗BGM.Stop();
                }
            }
        }
        else
        {
            // Leaving 主页 and the first 设置 page pauses the track and hides its particles in the
            // same step.
            if (audioSource_主页BGM.isPlaying)
            {
                audioSource_主页BGM.Pause();
                主页背景粒子.Pause();
                主页背景粒子.gameObject.SetActive(false);
            }
        }

        //死亡音效
        if (GameManage.Instance.gameState == GameState.死亡&& GameManage.Instance.uI_Control.音效.isOn)
        {
            // Starts once per entry into 死亡, and silences the battle track so the two don't
            // overlap.
            if (!audioSource_死亡.isPlaying)
            {
                audioSource_死亡.Play();
                audioSource_战斗BGM.Stop();
            }
        }
        else
        {
            // Any other state, or 音效 turned off, stops the death clip.
            if (audioSource_死亡.isPlaying)
                audioSource_死亡.Stop();
        }
    }
    //按钮音效
    public void OnButtonClick()
    {
        if (GameManage.Instance.uI_Control.音效.isOn)
        {
            audioSource_按钮.Play();
        }
    }
    //道具音效
    public void 拾取道具()
    {
        if (GameManage.Instance.uI_Control.音效.isOn)
        {
            audioSource_道具.Play();
        }
    }
    //怪物死亡音效
    public void EnemyDie()
    {
        if (GameManage.Instance.uI_Control.音效.isOn)
        {
            敌人.Play();
        }
    }
    //玩家攻击音效
    public void PlayerAttack()
    {
        if (GameManage.Instance.uI_Control.音效.isOn)
        {
            玩家.Play();
        }
    }


    //按需播放音频的函数
    public void PlayAudio(string name)
    {
        //敌人死亡音效
        if (name == "死亡" && GameManage.Instance.uI_Control.音效.isOn)
        {
            // Only "死亡" is handled, and it uses the same source as EnemyDie; any other name does
            // nothing.
            敌人.Play();
        }
    }
}
