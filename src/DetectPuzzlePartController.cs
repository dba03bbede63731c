/*
 * When a collider enters this trigger, an object named "Missing Part 1" is hidden, the puzzle
 * image is swapped for its filled version and success is reported to the scene controller.
 */
using UnityEngine;

public class DetectPuzzlePartController : MonoBehaviour
{
    public GameObject puzzleFull;
    public GameObject puzzleFilled;
    public GameControllerScene29 gameController;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Missing Part 1")
        {
            collision.gameObject.SetActive(false);
            puzzleFull.SetActive(false);
            puzzleFilled.SetActive(true);
            gameController.SetCorrectPuzzleAdded();
        }
        else
        {
            // Any collider with another name, not only another puzzle piece, marks the attempt as
            // wrong.
            gameController.SetIncorrectPuzzleAdded();
        }
        
    }

}
