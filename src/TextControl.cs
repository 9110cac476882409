/*
 * A pop-up sprite that grows at 15 units per second until its x scale reaches 1, holds for about
 * half a second, shrinks at 15 units per second, and deactivates itself at scale 0. OnDisable
 * resets the timer and speed, so activating it again replays the animation. setImage picks the
 * sprite from a number.
 */
using UnityEngine;

public class TextControl : MonoBehaviour
{
    public Sprite[] images; //精灵

    public SpriteRenderer spriteRenderer; //精灵动画控件

    private float speed; //文本放大速度

    private float t;

    private void Start()
    {
        speed = 15;
    }

    private void Update()
    {
        transform.localScale += new Vector3(1, 1, 1) * Time.deltaTime * speed;
        // Growth can overshoot 1 by up to one frame's step; at 60 fps that step is 0.25.
        if (transform.localScale.x >= 1)
        {
            t += Time.deltaTime;
            if (t > 0.5f)
            {
                speed = -15;
            }
            else
            {
                speed = 0;
            }
            
        }
        if (transform.localScale.x <= 0)
        {
            gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Value 2 selects images[0] and each step up selects the next sprite through 5, which selects
    /// images[3]; anything above 5 selects images[4]. A value below 2 leaves the current sprite
    /// unchanged.
    /// </summary>
    public void setImage(int i)
    {
        if (i == 2)
        {
            spriteRenderer.sprite = images[0];
        }
        else if (i == 3)
        {
            spriteRenderer.sprite = images[1];
        }
        else if (i == 4)
        {
            spriteRenderer.sprite = images[2];
        }
        else if (i == 5)
        {
            spriteRenderer.sprite = images[3];
        }
        else if (i > 5)
        {
            spriteRenderer.sprite = images[4];
        }
    }

    private void OnDisable()
    {
        // Adds 0.1 on each axis to whatever scale the sprite shrank to, and restores the grow
        // speed, so the next activation starts growing again.
        transform.localScale += new Vector3(.1f, .1f, .1f);
        t = 0;
        speed = 15;
    }
}
