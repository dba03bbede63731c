using UnityEngine;

/// <summary>
/// A tap handler for the balloons in Scene47. Correct balloons are named "Correct 1" to "Correct
/// 4" and must be tapped in order.
/// </summary>
public class DetectBallonNumberController : MonoBehaviour
{
    public GameControllerScene47 gameController;
    public GameObject ballonGroup;

    private void OnMouseDown()
    {
        // Destroy takes effect at the end of the frame, so the name checks below still see this
        // object.
        Destroy(gameObject);
        if (gameObject.name == "Correct 1")
        {
            // Each correct tap moves the group animation to the next state. The fourth tap needs
            // none, because the controller then ends the round.
            ballonGroup.GetComponent<Animator>().SetInteger("State", 1);
            gameController.IncrementCorrectTouch(true);
        }

        else if (gameObject.name == "Correct 2" && ballonGroup.GetComponent<Animator>().GetInteger("State") == 1)
        {
            ballonGroup.GetComponent<Animator>().SetInteger("State", 2);
            gameController.IncrementCorrectTouch(true);
        }

        else if (gameObject.name == "Correct 3" && ballonGroup.GetComponent<Animator>().GetInteger("State") == 2)
        {
            ballonGroup.GetComponent<Animator>().SetInteger("State", 3);
            gameController.IncrementCorrectTouch(true);
        }

        else if (gameObject.name == "Correct 4" && ballonGroup.GetComponent<Animator>().GetInteger("State") == 3)
        {
            gameController.IncrementCorrectTouch(true);
        }

        else
        {
            // Any other balloon, or one out of order, hides the whole group, which ends further
            // input, and reports a failure.
            ballonGroup.SetActive(false);
            gameController.IncrementCorrectTouch(false);
        }
    }
}
