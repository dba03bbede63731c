/*
 * When an object named Eraser enters, this flags the controller and shows possible, then
 * deactivates itself so it fires only once.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetectEraserController : MonoBehaviour {

	public GameControllerScene27 gameController;
	public GameObject possible;

	private void OnTriggerEnter2D(Collider2D collision)
	{
		if(collision.gameObject.name == "Eraser")
		{
			gameController.SetPossibleActive();
			possible.SetActive(true);
			gameObject.SetActive(false);
		}
	}
}
