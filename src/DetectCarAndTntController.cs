/*
 * Trigger zone that reacts by object name: TNT entering loses its drag component and is marked
 * added, while Car entering gets animator State 1 and loses the game.
 */
using UnityEngine;

public class DetectCarAndTntController : MonoBehaviour
{
    public GameControllerScene35 gameController;

    private void OnTriggerEnter2D(Collider2D collision)
    { 
       if(collision.gameObject.name == "TNT")
        {
            //remove drag controller from TnT
            Destroy(collision.gameObject.GetComponent<DragController>());
            gameController.SetTnTIsAdded();
        }

       if(collision.gameObject.name == "Car")
        {
            collision.gameObject.GetComponent<Animator>().SetInteger("State", 1);
            gameController.LoseGame();
        }
    }
}
