/*
 * Adds one to GameControllerScene31's laugh counter whenever the pointer enters this collider.
 */
using UnityEngine;

public class MakeMeLaughController : MonoBehaviour
{
    public GameControllerScene31 gameController;

    private void OnMouseEnter()
    {
        gameController.AddLaughCounter();
    }
}
