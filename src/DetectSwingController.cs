/*
 * When an object named "Swing And Ball" enters this trigger, sets the Animator State on
 * swingAndBall to 2.
 */
using UnityEngine;

public class DetectSwingController : MonoBehaviour
{
    public GameObject swingAndBall;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Swing And Ball")
        {
            swingAndBall.GetComponent<Animator>().SetInteger("State",2);
        }
    }
}
