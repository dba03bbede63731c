/*
 * Turns on smallInnerCollider the first time an object named Sun enters this trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class AddSmallColliderController : MonoBehaviour {

	public GameObject smallInnerCollider;

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.gameObject.name == "Sun")
		{
			smallInnerCollider.SetActive(true);
		}
	}
}
