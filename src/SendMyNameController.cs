/*
 * Clicking this object sends its GameObject name to NameHub as the answer.
 */
using UnityEngine;

public class SendMyNameController : MonoBehaviour
{
    public GameControllerScene30 gameController;

    void OnMouseDown()
    {
        gameController.NameHub(gameObject.name);
    }
}
