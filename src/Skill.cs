/*
 * A skill button. A click spawns a copy of ejectorControl at the player's position, locks the
 * button and fills the mask. Update then drains the mask over 技能冷却时间 seconds and unlocks the
 * button when it is empty. 是否冷却 being true means the skill is ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class Skill : MonoBehaviour
{
    public Button _button;
    public EjectorControl ejectorControl;
    public Image mask;
    public SkillName skillName;
    public float 技能冷却时间;
    private bool 是否冷却=true;
    // Start is called before the first frame update
    void Start()
    {
        _button.onClick.AddListener( 使用技能);
    }

    // Update is called once per frame
    void Update()
    {
        if (!是否冷却)
        {
            // With a cooldown of 4 seconds the mask drops 0.25 per second, from 1 to 0. Because
            // this uses scaled time, the cooldown stops while Time.timeScale is 0.
            mask.fillAmount -= 1f / 技能冷却时间 * Time.deltaTime;
            if (mask.fillAmount<=0)
            {
                是否冷却 = true;
                _button.interactable = true;
            }
        }
        else
        {
            if (mask.enabled)
            {
                mask.enabled = false;
            }
        }
    }


    void 使用技能()
    {
       EjectorControl ejector = Instantiate(ejectorControl);
        ejector.发射位置 = GameManage.Instance.player.transform.position;
        是否冷却 = false;
        mask.fillAmount = 1;
        _button.interactable = false;
        mask.enabled = true;
        
    }

}
