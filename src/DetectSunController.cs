/*
 * When an object named Sun enters this trigger, it calls SetGreatBearAppeared on the scene
 * controller and shows the night object.
 */
using UnityEngine;

public class DetectSunController : MonoBehaviour
{
    public GameControllerScene32 gameController;

    public GameObject night;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Sun")
        {
            gameController.SetGreatBearAppeared();

            night.SetActive(true);
        }
    }
}
