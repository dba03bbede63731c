/*
 * Routes a click on a scene-14 flashcard to GameControllerScene14. While the controller is not in
 * its mismatch state 2, the clicked card deactivates itself and increments the counter mapped to
 * its tag, Card Type 1 to 8.
 */
using UnityEngine;

public class CardTouchControllerScene14 : MonoBehaviour
{
    public GameControllerScene14 gameController;

    /// <summary>
    /// Clicks after a mismatch change nothing, and an object with any other tag stays active.
    /// </summary>
    void OnMouseDown()
    {
        // Check whether the correct touch variable has been set to a state other than incorrect.
        if (gameController.GetCorrectTouch() != 2)
        {
               // Check flashcard tag.
            if (gameObject.CompareTag("Card Type 1"))
            {
                // The card is hidden before the controller is told, so it cannot be clicked again.
                gameObject.SetActive(false);
                gameController.SetLemonTouchedElement();
            }

            else if (gameObject.CompareTag("Card Type 2"))
            {
                gameObject.SetActive(false);
                gameController.SetStrawberryTouchedElement();
            }

            else if (gameObject.CompareTag("Card Type 3"))
            {
                gameObject.SetActive(false);
                gameController.SetBlackTomatoTouchedElement();
            }

            else if (gameObject.CompareTag("Card Type 4"))
            {
                gameObject.SetActive(false);
                gameController.SetBananaTouchedElement();
            }

            else if (gameObject.CompareTag("Card Type 5"))
            {
                gameObject.SetActive(false);
                gameController.SetCabbageTouchedElement();
            }

            else if (gameObject.CompareTag("Card Type 6"))
            {
                gameObject.SetActive(false);
                // Type 6 has a counter of its own, separate from type 4, so touching one card of
                // each counts as a mismatch in the controller.
                gameController.SetBananaOneTouchedElement();
            }

            else if (gameObject.CompareTag("Card Type 7"))
            {
                gameObject.SetActive(false);
                gameController.SetCitrusTouchedElement();
            }

            else if (gameObject.CompareTag("Card Type 8"))
            {
                gameObject.SetActive(false);
                gameController.SetAppleTouchedElement();
            }
        }
    }
}
