/*
 * Pulls this object toward magnet on each physics step once SetStartMoveToward has been called,
 * never overshooting it.
 */
using UnityEngine;

public class MoveTowardsController : MonoBehaviour
{
    public GameObject magnet;
    public int magnetForce;
    private bool startMoveToward = false;
    void FixedUpdate()
    {
        if (startMoveToward == true){
            // Inside FixedUpdate, Time.deltaTime is the fixed step; for example, magnetForce 5 at
            // 0.02 s moves 0.1 units per step.
            Vector2 position = Vector2.MoveTowards(gameObject.transform.position, 
                magnet.transform.position, 
                magnetForce * Time.deltaTime
            );
            transform.position = position;
        }
    }
    public void SetStartMoveToward(){
        startMoveToward = true;
    }
}
