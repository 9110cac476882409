/*
 * Slides the camera into its resting pose at (27, 36, 2). Move teleports the camera to a start
 * point off one side and sets a direction flag. Update then moves it at MoveSpeed units per second
 * until it reaches or passes the resting coordinate, snaps it exactly there and clears the flag.
 * Only one flag acts per frame, checked in the order up, down, left, right.
 */
using UnityEngine;

public class MyCamera : MonoBehaviour
{
    public float MoveSpeed;

    public bool up;
    public bool down;
    public bool left;
    public bool right;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (up)
        {

            transform.position += Vector3.forward * MoveSpeed * Time.deltaTime;
            // For example, "Up" starts at z = -30, so the camera covers 32 units; at a MoveSpeed
            // of 64 that takes half a second.
            if (transform.position.z >= 2)
            {
                up = false;
                transform.position = new Vector3(27, 36, 2);
            }

        }
        else if (down)
        {
            transform.position -= Vector3.forward * MoveSpeed * Time.deltaTime;
            if (transform.position.z <= 2)
            {
                down = false;
                transform.position = new Vector3(27, 36, 2);
            }
        }
        else if (left)
        {
            // "Left" starts at x = 81 and "Right" starts at x = -27, and both end at x = 27.
            transform.position += Vector3.left * MoveSpeed * Time.deltaTime;

            if (transform.position.x <= 27)
            {
                left = false;
                transform.position = new Vector3(27, 36, 2);
            }
        }
        else if (right)
        {
            transform.position += Vector3.right * MoveSpeed * Time.deltaTime;
            if (transform.position.x >= 27)
            {
                right = false;
                transform.position = new Vector3(27, 36, 2);
            }
        }
    }


    /// <summary>
    /// The direction is compared to four exact strings; any other value leaves the camera where it
    /// is.
    /// </summary>
    public void Move(string direction)
    {
        if (direction == "Up")
        {
            transform.position = new Vector3(27, 36, -30);
            up = true;
        }
        else if (direction == "Down")
        {
            transform.position = new Vector3(27, 36, 34);
            down = true;
        }
        else if (direction == "Left")
        {
            transform.position = new Vector3(81, 36, 2);
            left = true;
        }
        else if (direction == "Right")
        {
            transform.position = new Vector3(-27, 36, 2);
            right = true;
        }
    }
}
