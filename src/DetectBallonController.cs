/*
 * Every 2D trigger entry, by any collider, raises the balloon counter in GameControllerScene44.
 */
using UnityEngine;

public class DetectBallonController : MonoBehaviour
{
    public GameControllerScene44 gameController;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        gameController.IncrementDetectedBallonCounter();
    }
}
