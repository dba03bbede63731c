using UnityEngine;

/// <summary>
/// Makes a piece draggable: while the pointer drags it, it follows the pointer. Levels destroy this
/// script to lock a piece in place.
/// </summary>
public class DragController : MonoBehaviour
{
    void OnMouseDrag()
    {
        // The piece keeps its own depth.
        Vector3 pointer = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        transform.position = new Vector3(pointer.x, pointer.y, transform.position.z);
    }
}
