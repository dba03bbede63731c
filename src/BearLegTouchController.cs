/*
 * Forwards a mouse click on this object's collider to gameController.SetLeftLegTouched.
 */
using UnityEngine;

public class BearLegTouchController : MonoBehaviour
{
    public GameControllerScene24 gameController;

    void OnMouseDown()
    {
        gameController.SetLeftLegTouched();
    }
}
