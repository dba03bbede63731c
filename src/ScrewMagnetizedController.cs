/*
 * On start, caches the GameControllerScene4 component of the object tagged GameController; the
 * first Magnet-tagged trigger entry then calls its CollectScrew once.
 */
using UnityEngine;

public class ScrewMagnetizedController : MonoBehaviour
{
    int callCounter = 0;
    GameControllerScene4 gameController;
    void Start()
    {
        callCounter = 0;
        GameObject gamecontrollerObject = GameObject.FindGameObjectWithTag("GameController");
        if (gamecontrollerObject != null)
        {
            gameController = gamecontrollerObject.GetComponent<GameControllerScene4>();
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // callCounter blocks repeat calls when the magnet enters again.
        if(collision.CompareTag("Magnet") && callCounter == 0)
        {
            gameController.CollectScrew();
            callCounter++;
        }
    }
}
