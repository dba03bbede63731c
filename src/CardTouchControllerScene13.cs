/*
 * Handles a click on one scene-13 flashcard. Unless GameControllerScene13 already reports the
 * mismatch state 2, the card hides itself and calls the counter setter chosen by its tag, Card
 * Type 1 to 4.
 */
using UnityEngine;

public class CardTouchControllerScene13 : MonoBehaviour
{
    public GameControllerScene13 gameController;
    
    void OnMouseDown()
    {
        // Check whether the correct touch variable has been set to a state other than incorrect.
        if (gameController.GetCorrectTouch() != 2)
        {
            // Check flashcard tag.
            if (gameObject.CompareTag("Card Type 1"))
            {
                // Deactivating first means OnMouseDown no longer fires for this card, so repeated
                // clicks cannot count it twice.
                gameObject.SetActive(false);
                gameController.SetCockroachTouchedElement();
            }
            else if (gameObject.CompareTag("Card Type 2"))
            {
                gameObject.SetActive(false);
                gameController.SetAnanasTouchedElement();
            }
            else if (gameObject.CompareTag("Card Type 3"))
            {
                gameObject.SetActive(false);
                gameController.SetCherryTouchedElement();
            }
            else if (gameObject.CompareTag("Card Type 4"))
            {
                gameObject.SetActive(false);
                gameController.SetCitrusTouchedElement();
            }
        }
    }
}
