/*
 * Once the controller allows standing, "Ballon Yellow" entering this trigger wins the game and
 * gets fall force 0 so it stops moving.
 */
using UnityEngine;

public class DetermineBallonStandController : MonoBehaviour
{
    public GameControllerScene44 gameController;

    private void OnTriggerEnter2D(Collider2D collision)
    {
       if(collision.gameObject.name =="Ballon Yellow" && gameController.GetBallonCanStandOnTheDoor())
        {
            gameController.SetCorrectGame();
            collision.gameObject.GetComponent<AddGravityController>().SetGravityForce(0);
        }
    }
}
