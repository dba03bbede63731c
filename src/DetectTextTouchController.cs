/*
 * Sends the touched object's name to GameControllerScene43, which judges the answer.
 */
using UnityEngine;

public class DetectTextTouchController : MonoBehaviour
{
    public GameControllerScene43 gameController;

    private void OnMouseDown()
    {
        gameController.SetCorrectTouch(gameObject.name);
    }
}
