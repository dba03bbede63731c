/*
 * When an object named exactly "Basketball" enters this trigger, reports success to the Scene17
 * game controller.
 */
using UnityEngine;

public class DetectBallController : MonoBehaviour
{
    public GameControllerScene17 gameController;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Basketball")
        {
            gameController.SetSuccess();
        }
    }
}
