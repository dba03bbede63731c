/*
 * Passes the touched object's name to GameControllerScene40 through SetNumberTouched.
 */
using UnityEngine;

public class NumberTouchController : MonoBehaviour
{
    public GameControllerScene40 gameController;

    private void OnMouseDown()
    {
        gameController.SetNumberTouched(gameObject.name);
    }
}
