using UnityEngine;

/// <summary>
/// This is placed on a drop slot. It accepts exactly one dropped element and then removes itself,
/// so later triggers are ignored.
/// </summary>
public class DetectSmileyController : MonoBehaviour
{
    public GameControllerScene16 gameController;

    //Called when an element is dropped on the smiley
    void OnTriggerEnter2D(Collider2D collision)
    {
        //Move the dropped element to the center of the smiley
        collision.gameObject.transform.position = gameObject.transform.position;
        //Delete DragController script
        Destroy(collision.GetComponent<DragController>());
        //Delete DetectSmileyController script
        Destroy(gameObject.GetComponent<DetectSmileyController>());

        //If the incorrect element is moved, it notifies the incorrect movement
        if (string.Compare(gameObject.name, collision.gameObject.name) != 0)
        {
            gameController.SetIncorrectPlace();
        }
        else //Else, it sums a correct place object
        {
            gameController.IncrementCorrectPlaceCounter();
        }
    }
}
