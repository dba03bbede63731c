/*
 * Handles a click on a card: unless the scene controller's touch state is 2, the card hides itself
 * and reports a banana (tag Card Type 1) or apple (Card Type 2) touch.
 */
using UnityEngine;

public class CardTouchControllerScene11 : MonoBehaviour
{
    public GameControllerScene11 gameController;

    void OnMouseDown()
    {
        if(gameController.GetCorrectTouch() != 2)
        {
            if (gameObject.CompareTag("Card Type 1"))
            {
                gameObject.SetActive(false);
                gameController.SetBananaTouchedElement();
            }
            else if (gameObject.CompareTag("Card Type 2"))
            {
                gameObject.SetActive(false);
                gameController.SetAppleTouchedElement();
            }
        }
    }
}
