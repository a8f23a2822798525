/*
 * Turns a one-finger horizontal swipe into a fixed sideways step of the camera. A touch's start
 * point is stored when it begins and its end point is updated until it ends. On release, a swipe
 * longer than dragDistance moves the camera by odlegloscRuchu against the swipe direction, with z
 * kept at -10.
 */
using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    Vector3 fp;
    Vector3 lp;
    public float dragDistance;
    public float drag;
    public float odlegloscRuchu;
    void Start()
    {
        // Screen.height is an int, so this is integer arithmetic: at 1080 pixels high, 1080 * 15 /
        // 100 gives a 162-pixel threshold. Start also overwrites any inspector values for both
        // fields.
        dragDistance = Screen.height * 15 / 100;
        odlegloscRuchu = 3.5f;
    }
    void Update()
    {
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                fp = touch.position;
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                lp = touch.position;
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                lp = touch.position;

                drag = Mathf.Abs(lp.x - fp.x);
                if (drag > dragDistance)
                {
                    // A rightward swipe moves the camera left, so the content appears to follow
                    // the finger.
                    if (lp.x > fp.x)
                    {
                        transform.position =
                        new Vector3(this.transform.position.x - odlegloscRuchu, this.transform.position.y, -10);
                    }
                    else
                    {
                        transform.position =
                            new Vector3(this.transform.position.x + odlegloscRuchu, this.transform.position.y, -10);
                    }
                }
            }
        }
    }
}
