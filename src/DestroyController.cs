/*
 * Destroys every object whose collider enters this 2D trigger.
 */
using UnityEngine;

public class DestroyController : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        Destroy(collision.gameObject);
    }
}
