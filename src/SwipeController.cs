/*
 * Tracks the first touch from its start position to its end position and, when it ends to the
 * right of where it began, sets the camera Animator's State to 1.
 */
using UnityEngine;

public class SwipeController : MonoBehaviour
{
    public GameObject cameraObject;
    private Vector2 startPos;
    private Vector2 endPos;
    private Vector2 direction;

    void Update()
    {
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                startPos = Input.GetTouch(0).position;
            }
        }

        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                endPos = Input.GetTouch(0).position;
                direction = startPos - endPos;

                // -direction.x is endPos.x - startPos.x, so this is true for any rightward
                // movement, e.g. start 100, end 300.
                if (-direction.x > 0)
                {
                    // Only rightward swipes set the state; leftward or purely vertical ones leave
                    // the Animator unchanged, and nothing here sets it to another value.
                    cameraObject.GetComponent<Animator>().SetInteger("State", 1);
                }
            }
        }
    }
}
