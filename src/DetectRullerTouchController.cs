/*
 * A click on this object's collider reaches the scene controller only after SetLetterOut has been
 * called.
 */
using UnityEngine;
using UnityEngine.UI;

public class DetectRullerTouchController : MonoBehaviour {

	public GameControllerScene28 gameController;

	private bool letterOut = false;

	public void SetLetterOut()
	{
		letterOut = true;
	}

	private void OnMouseDown()
	{
		
		if (letterOut)
		{
			gameController.SetCorrectRullerTouched();
		}
	}
}
