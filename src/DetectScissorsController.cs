/*
 * When an object named "Scissors" enters this trigger, sets the weight's Animator State to 1,
 * activates both ropes, and deactivates this object so the trigger cannot fire again.
 */
using UnityEngine;

public class DetectScissorsController : MonoBehaviour
{
    public GameObject rope2;
    public GameObject rope3;
    public GameObject weight;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Scissors")
        {
            weight.GetComponent<Animator>().SetInteger("State",1);
            rope2.SetActive(true);
            rope3.SetActive(true);
            gameObject.SetActive(false);
        }
    }
}
