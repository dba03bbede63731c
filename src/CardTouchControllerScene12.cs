/*
 * Handles a click on a card for GameControllerScene12: unless the controller's GetCorrectTouch
 * returns 2, the card hides itself and reports its kind by tag, with Card Type 1 as cabbage, 2 as
 * carrot and 3 as half apple; other tags do nothing.
 */
using UnityEngine;

public class CardTouchControllerScene12 : MonoBehaviour
{
    public GameControllerScene12 gameController;

    void OnMouseDown()
    {
        if (gameController.GetCorrectTouch() != 2)
        {
            if (gameObject.CompareTag("Card Type 1"))
            {
                gameObject.SetActive(false);
                gameController.SetCabbageTouchedElement();
            }
            else if (gameObject.CompareTag("Card Type 2"))
            {
                gameObject.SetActive(false);
                gameController.SetCarrotTouchedElement();
            }
            else if (gameObject.CompareTag("Card Type 3"))
            {
                gameObject.SetActive(false);
                gameController.SetHalfAppleTouchedElement();
            }
        }
    }
}
