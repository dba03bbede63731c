using UnityEngine;

/// <summary>
/// A trigger on one scale holder. When "Weight" lands on it, it records the side, snaps the weight,
/// and turns on both touch detectors.
/// </summary>
public class DetectSideWeightController : MonoBehaviour
{    
    public GameControllerScene34 gameController;
    public GameObject leftTouchDetector;
    public GameObject rightTouchDetector;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.name == "Weight")
        {            
            // Passes this holder's name, so the holder objects must be named as
            // GameControllerScene34 expects.
            gameController.SetWeightPlaceName(gameObject.name);

            // place the weight on the centre of either left or right scale
            collision.gameObject.transform.position = new Vector2(gameObject.transform.position.x, gameObject.transform.position.y + 0.3f);

            // Touch detection starts only after the weight has been placed, so the sides cannot be
            // chosen before that.
            leftTouchDetector.SetActive(true);
            rightTouchDetector.SetActive(true);

            // there on no need for weight poraitoin and holder anymore
            Destroy(collision.gameObject);
            // Both the weight and this holder are destroyed, so the repositioning above is never
            // seen, and this trigger cannot fire again.
            Destroy(gameObject);
        }
    }
}
