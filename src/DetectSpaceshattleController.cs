/*
 * Tells the scene controller when an object tagged "Spaceshattle" enters this trigger. The
 * controller is looked up once in Start from the object tagged "GameController".
 */
using UnityEngine;

public class DetectSpaceshattleController : MonoBehaviour
{
    private GameControllerScene3 gameController;

    void Start()
    {
        GameObject gameControllerObj = GameObject.FindGameObjectWithTag("GameController");
        if (gameControllerObj != null)
        {
            gameController = gameControllerObj.GetComponent<GameControllerScene3>();
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Spaceshattle"))
        {
            gameController.SetRecieveSpaceshattle();
        }
    }
}
