/*
 * Handles clicks on the ten scene-15 flashcard tags. When GetCorrectTouch does not return 2, the
 * clicked card deactivates itself and calls the GameControllerScene15 setter paired with its tag.
 */
using UnityEngine;

public class CardTouchControllerScene15 : MonoBehaviour
{
    public GameControllerScene15 gameController;

    /// <summary>
    /// The state check comes before the tag test, so while the controller returns 2 no card reacts;
    /// a card whose tag matches none of the ten stays active.
    /// </summary>
    void OnMouseDown()
    {
        // Check whether the correct touch variable has been set to a state other than incorrect.
        if (gameController.GetCorrectTouch() != 2)
        {
            // Check flashcard tag.
            if (gameObject.CompareTag("Card Type 1"))
            {
                // Tag numbers are scene-local: Card Type 1 calls the half-apple setter here but
                // the lemon setter in scene 14, so tags must be set per scene.
                gameObject.SetActive(false);
                gameController.SetHalfAppleTouchedElement();
            }
            else if (gameObject.CompareTag("Card Type 2"))
            {
                gameObject.SetActive(false);
                gameController.SetCockroachTouchedElement();
            }
            else if (gameObject.CompareTag("Card Type 3"))
            {
                gameObject.SetActive(false);
                gameController.SetCherryTouchedElement();
            }
            else if (gameObject.CompareTag("Card Type 4"))
            {
                gameObject.SetActive(false);
                gameController.SetCabbageTouchedElement();
            }
            else if (gameObject.CompareTag("Card Type 5"))
            {
                gameObject.SetActive(false);
                gameController.SetCarrotTouchedElement();
            }
            else if (gameObject.CompareTag("Card Type 6"))
            {
                gameObject.SetActive(false);
                gameController.SetStrawberryTouchedElement();
            }
            else if (gameObject.CompareTag("Card Type 7"))
            {
                gameObject.SetActive(false);
                gameController.SetLemonTouchedElement();
            }
            else if (gameObject.CompareTag("Card Type 8"))
            {
                gameObject.SetActive(false);
                gameController.SetCitrusTouchedElement();
            }
            else if (gameObject.CompareTag("Card Type 9"))
            {
                gameObject.SetActive(false);
                gameController.SetBlackTomatoTouchedElement();
            }
            else if (gameObject.CompareTag("Card Type 10"))
            {
                // Adding a card type needs a new branch here and a matching setter on the
                // controller.
                gameObject.SetActive(false);
                gameController.SetAppleTouchedElement();
            }
        }
    }
}
