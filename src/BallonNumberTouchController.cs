/*
 * Handles a tap on one balloon of a group whose Animator integer "State" tracks progress. Balloons
 * named "Bigger 1" to "Bigger 4" must be tapped in that order, and each one advances State and
 * reports a correct touch to the scene controller. Any other tap hides the group and reports a
 * failure.
 */
using UnityEngine;

public class BallonNumberTouchController : MonoBehaviour
{
    public GameControllerScene46 gameController;
    public GameObject ballonGroup;

    private void OnMouseDown()
    {
        // Destroy takes effect at the end of the frame, so the name checks below still see this
        // balloon.
        Destroy(gameObject);
        // "Bigger 1" is accepted whatever State holds.
        if (gameObject.name == "Bigger 1")
        {
            ballonGroup.GetComponent<Animator>().SetInteger("State", 1);
            gameController.IncrementCorrectTouch(true);
        }

        else if (gameObject.name == "Bigger 2" && ballonGroup.GetComponent<Animator>().GetInteger("State") == 1)
        {
            ballonGroup.GetComponent<Animator>().SetInteger("State", 2);
            gameController.IncrementCorrectTouch(true);
        }

        else if (gameObject.name == "Bigger 3" && ballonGroup.GetComponent<Animator>().GetInteger("State") == 2)
        {
            ballonGroup.GetComponent<Animator>().SetInteger("State", 3);
            gameController.IncrementCorrectTouch(true);
        }

        else if (gameObject.name == "Bigger 4" && ballonGroup.GetComponent<Animator>().GetInteger("State") == 3)
        {
            gameController.IncrementCorrectTouch(true);
        }

        else
        {
            // Tapping any other balloon, or one out of order, hides the whole group, so no further
            // taps can count.
            ballonGroup.SetActive(false);
            gameController.IncrementCorrectTouch(false);
        }
    }
}
