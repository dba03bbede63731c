/*
 * Each time an object named Champagne enters this trigger, this raises the scene controller's
 * shake counter by one.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetectChampagneController : MonoBehaviour {

	public GameControllerScene25 gameController;

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.gameObject.name == "Champagne")
		{
			gameController.SetShakeCounter();
		}
	}
}
