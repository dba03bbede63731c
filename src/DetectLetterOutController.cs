/*
 * Marks the ruler as ready once an object named C Letter enters this trigger.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetectLetterOutController : MonoBehaviour {

	public DetectRullerTouchController rullerController;

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.gameObject.name == "C Letter")
		{
			rullerController.SetLetterOut();
		}
	}
}
