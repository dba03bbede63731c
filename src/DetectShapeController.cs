/*
 * Scores a dragged word dropped onto a slot. When the word's trigger enters this slot, the word
 * loses its DragController and is reported to the scene controller as correct when its name
 * matches the slot's name, or as wrong otherwise. The word is then snapped to the slot's fixed
 * position.
 */
using UnityEngine;

public class DetectShapeController : MonoBehaviour
{
    public GameControllerScene45 gameController;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(collision.gameObject.GetComponent<DragController>());
        // A match on a name other than "I", "am", "the" or "best" reports nothing.
        if (collision.gameObject.name == gameObject.name)
        {
            if (collision.gameObject.name == "I")
            {
                gameController.IncrementCorrectCounter(true);
            }
            else if (collision.gameObject.name == "am")
            {
                gameController.IncrementCorrectCounter(true);
            }
            else if (collision.gameObject.name == "the")
            {
                gameController.IncrementCorrectCounter(true);
            }
            else if (collision.gameObject.name == "best")
            {
                gameController.IncrementCorrectCounter(true);
            }
        }
        else
        {
            gameController.IncrementCorrectCounter(false);
        }

        // The snap uses the slot's name, so a wrong word still lands in this slot.
        if (gameObject.name == "I")
        {
            collision.gameObject.transform.position = new Vector2(-3f, -0.53f);
        }
        else if (gameObject.name == "am")
        {
            collision.gameObject.transform.position = new Vector2(-1.03f, -0.53f);
        }
        else if (gameObject.name == "the")
        {
            collision.gameObject.transform.position = new Vector2(1.03f, -0.53f);
        }
        else if (gameObject.name == "best")
        {
            collision.gameObject.transform.position = new Vector2(3.02f, -0.53f);
        }
    }
}
