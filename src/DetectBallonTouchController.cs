/*
 * On click, passes this object's name to SetBallonTouched, then destroys the object.
 */
using UnityEngine;

public class DetectBallonTouchController : MonoBehaviour
{
    public GameControllerScene38 gameController;

    private void OnMouseDown()
    {
        gameController.SetBallonTouched(gameObject.name);
        Destroy(gameObject);
    }
}
