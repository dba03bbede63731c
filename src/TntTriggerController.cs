/*
 * Clicking this object sets off the TNT once it is placed: it marks the trigger on the controller,
 * spawns the crush effect at the rock's position and destroys both rock and TNT.
 */
using UnityEngine;

public class TntTriggerController : MonoBehaviour
{
    public GameControllerScene35 gameController;

    public GameObject rock;
    public GameObject tnt;
    public GameObject rockCrush;
    private bool tntIsAdded;
    private int mouseDownCounter;

    private void OnMouseDown()
    {
        tntIsAdded = gameController.GetTntIsAdded();
        if (tntIsAdded)
        {
            // The counter keeps later clicks from repeating this.
            if (mouseDownCounter == 0)
            {
                gameController.SetTntIsTriggered();
                Instantiate(rockCrush, new Vector2(rock.transform.position.x, rock.transform.position.y), Quaternion.identity);
                Destroy(rock.gameObject);
                Destroy(tnt.gameObject);
                mouseDownCounter += 1;
            }

        }
    }
}
