/*
 * Tells the scene controller that the sun is hidden when an object named Cloud enters.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetectCloudController : MonoBehaviour {

	public GameControllerScene26 gameController;

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.gameObject.name == "Cloud")
		{
			gameController.SetSunIsHidden();
		}
	}
}
