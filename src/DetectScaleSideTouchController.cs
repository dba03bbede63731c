using UnityEngine;

/// <summary>
/// Attach this to each scale side. The object's name is passed to the controller to identify which
/// side was touched.
/// </summary>
public class DetectScaleSideTouchController : MonoBehaviour
{
    public GameControllerScene34 gameController;

    void OnMouseDown()
    {
        // set the holder name which was touched into gameController script
        gameController.SetHolderTouched(gameObject.name);        
    }
}
