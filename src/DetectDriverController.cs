/*
 * When an object named "Driver" enters this trigger, deactivates it and adds a DragController
 * component to this object.
 */
using UnityEngine;

public class DetectDriverController : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Driver")
        {
            collision.gameObject.SetActive(false);
            gameObject.AddComponent<DragController>();
        }
    }
}
