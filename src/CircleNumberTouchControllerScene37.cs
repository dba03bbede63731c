/*
 * Reports a clicked circle's name to the Scene37 controller and destroys it, ignoring clicks after
 * a wrong touch.
 */
using UnityEngine;

public class CircleNumberTouchControllerScene37 : MonoBehaviour
{
    public GameControllerScene37 gameController;

    private void OnMouseDown()
    {
        if (!gameController.GetIncorrectTouch())
        {
            gameController.SetNumberTouched(gameObject.name);
            Destroy(gameObject);
        }
    }
}
