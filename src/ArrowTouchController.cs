/*
 * Forwards a mouse click on this object to the scene controller, passing the object's name.
 */
using UnityEngine;

public class ArrowTouchController : MonoBehaviour
{

    public GameControllerScene49 gameController;


    private void OnMouseDown()
    {

        gameController.IncrementCorrectMovementCounter(gameObject.name);

    }

}
