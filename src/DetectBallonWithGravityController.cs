/*
 * While the object named "Ballon Yellow" is inside this trigger its fall force is 0; leaving sets
 * it back to 2, the AddGravityController default.
 */
using UnityEngine;

public class DetectBallonWithGravityController : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.name == "Ballon Yellow")
        {
            collision.gameObject.GetComponent<AddGravityController>().SetGravityForce(0);
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.gameObject.name == "Ballon Yellow")
        {
            collision.gameObject.GetComponent<AddGravityController>().SetGravityForce(2);
        }
    }
}
