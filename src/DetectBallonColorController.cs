using UnityEngine;

public class DetectBallonColorController : MonoBehaviour
{
    public GameControllerScene48 gameController;
    public GameObject ballonGroup;

    private void OnMouseDown()
    {
        // Destroy takes effect after this frame, so the name checks below still run.
        Destroy(gameObject);

        // The object name and the order decide correctness: Correct 2 to 6 count only after the one
        // before. Correct 1 to 5 also set the animator State, while Correct 6 only counts.
        if (gameObject.name == "Correct 1")
        {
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
            ballonGroup.GetComponent<Animator>().SetInteger("State", 4);
            gameController.IncrementCorrectTouch(true);
        }
        else if (gameObject.name == "Correct 5" && ballonGroup.GetComponent<Animator>().GetInteger("State") == 4)
        {
            ballonGroup.GetComponent<Animator>().SetInteger("State", 5);
            gameController.IncrementCorrectTouch(true);
        }
        else if (gameObject.name == "Correct 6" && ballonGroup.GetComponent<Animator>().GetInteger("State") == 5)
        {
            gameController.IncrementCorrectTouch(true);
        }
        else
        {
            // Any other name, or one out of order, is a wrong tap and hides the whole group.
            ballonGroup.SetActive(false);
            gameController.IncrementCorrectTouch(false);
        }
    }
}
