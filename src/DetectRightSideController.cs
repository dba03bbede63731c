/*
 * Counts each of five named objects once, when its 2D collider first enters this trigger, and
 * reports it to GameControllerScene39 through its increment method. Each name has its own counter
 * that only goes from 0 to 1, so an object that leaves and re-enters is not counted twice.
 */
using UnityEngine;

public class DetectRightSideController : MonoBehaviour
{
    public GameControllerScene39 gameController; //reference to the main script 

    private int upperTextAppearCounter;
    private int lineAppearCounter;
    private int ballonRedAppearCounter;
    private int rullerAppearCounter;
    private int basketBallAppearCounter;

    /// <summary>
    /// Names must match exactly. Any other collider is ignored, and a repeat entry by an already
    /// counted name falls through every branch.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Upper Text" && upperTextAppearCounter == 0)
        {
            gameController.incrementRightSideObjectsCounter();
            upperTextAppearCounter++;
        }
        else if (collision.gameObject.name == "Line" && lineAppearCounter == 0)
        {
            gameController.incrementRightSideObjectsCounter();
            lineAppearCounter++;
        }
        else if (collision.gameObject.name == "Ballon Red" && ballonRedAppearCounter == 0)
        {
            gameController.incrementRightSideObjectsCounter();
            ballonRedAppearCounter++;
        }
        else if (collision.gameObject.name == "Ruler" && rullerAppearCounter == 0)
        {
            gameController.incrementRightSideObjectsCounter();
            rullerAppearCounter++;
        }
        else if (collision.gameObject.name == "Basketball" && basketBallAppearCounter == 0)
        {
            gameController.incrementRightSideObjectsCounter();
            basketBallAppearCounter++;
        }
    }
}
