/*
 * Forwards shape touches to GameControllerScene41; touching "Shape Option 3" swaps it for an
 * animated correct shape, unless a wrong touch was already recorded (GetCorrectTouch returns 2),
 * in which case nothing happens.
 */
using UnityEngine;

public class ShapeTouchController : MonoBehaviour
{
    public GameControllerScene41 gameController;
    public GameObject correctShape;

    private void OnMouseDown()
    {
        if (gameObject.name != "Shape Option 3")
        {
            gameController.SetShapeTouched(gameObject.name);
        }
        else if (gameObject.name == "Shape Option 3" && gameController.GetCorrectTouch() != 2)
        {
            gameController.SetShapeTouched(gameObject.name);

            gameObject.SetActive(false);
            correctShape.SetActive(true);

            correctShape.GetComponent<Animator>().SetInteger("State", 1);
        }

    }
}
