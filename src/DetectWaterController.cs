/*
 * An object named "Water" entering this trigger reports value 2, the failing outcome, to
 * GameControllerScene42.
 */
using UnityEngine;

public class DetectWaterController : MonoBehaviour
{
    public GameControllerScene42 gameController;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Water")
        {
            gameController.SetCorrectGame(2);
        }
    }
}
