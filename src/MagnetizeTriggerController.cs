/*
 * When a Magnet-tagged collider enters this trigger, starts the referenced object's pull toward
 * its magnet.
 */
using UnityEngine;

public class MagnetizeTriggerController : MonoBehaviour
{
    public MoveTowardsController magnetizeObject;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.CompareTag("Magnet"))
        {
            magnetizeObject.SetStartMoveToward();
        }
    }
}
