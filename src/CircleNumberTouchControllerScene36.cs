/*
 * Clicking a circle reports its name to the controller and destroys it, unless a wrong touch
 * already happened.
 */
using UnityEngine;

public class CircleNumberTouchControllerScene36 : MonoBehaviour
{
    public GameControllerScene36 gameController;

    private void OnMouseDown()
    {
        if(!gameController.GetIncorrectTouch())
        {
            gameController.SetNumberTouched(gameObject.name);
            Destroy(gameObject);
        }
    }
}
