/*
 * When an object named "Binoculars" enters this trigger, that object is destroyed and the bear
 * object is activated.
 */
using UnityEngine;

public class DetectBinocularsController : MonoBehaviour
{
    public GameObject bear;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Binoculars")
        {
            Destroy(collision.gameObject);

            bear.SetActive(true);
        }
    }
}
