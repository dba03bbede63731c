/*
 * When an object named "Weight" enters, sets this object's Animator State to 1 and replaces the
 * weight with its duplicate by toggling their active states.
 */
using UnityEngine;

public class DetectWeightController : MonoBehaviour
{
    public GameObject weight;
    public GameObject weightDuplicate;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.name == "Weight")
        {
            gameObject.GetComponent<Animator>().SetInteger("State", 1);
            weightDuplicate.SetActive(true);
            weight.SetActive(false);           
        }
    }
}
