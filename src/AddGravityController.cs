/*
 * Once the mouse is released on this object, Update moves it down its local up axis at
 * gravityForce units per second.
 */
using UnityEngine;

public class AddGravityController : MonoBehaviour
{
    private bool gravity = false;
    private int gravityForce = 2;

    void OnMouseUp()
    {
        gravity = true;
    }

    void Update()
    {
        if (gravity)
        {
            transform.position -= transform.up * Time.deltaTime * gravityForce;
        }
    }

    public void SetGravityForce(int recievedValue)
    {
        gravityForce = recievedValue;
    }
}
