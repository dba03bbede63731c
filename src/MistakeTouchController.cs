/*
 * Handles a click on one of three wrong objects, matched by GameObject name. It reports a correct
 * touch to GameControllerScene50, hides itself and reveals its linked corrected object.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

public class MistakeTouchController : MonoBehaviour {

	public GameObject correctNumbers;
    public GameObject findCorrectText;
    public GameObject mistakesCorrectText;

	public GameControllerScene50 gameController;

	/// <summary>
	/// OnMouseDown needs a collider on this object; any other name does nothing.
	/// </summary>
	private void OnMouseDown()
	{
		if(gameObject.name == "Incorrect Numbers")
		{	
			gameController.IncrementCorrectTouchCounter();
			gameObject.SetActive(false);
			correctNumbers.SetActive(true);
		}
		else if(gameObject.name == "Incorrect Fint Text")
		{
			gameController.IncrementCorrectTouchCounter();
			gameObject.SetActive(false);
			findCorrectText.SetActive(true);
		}
		else if(gameObject.name == "Incorrect Mitstakes Text")
		{
			gameController.IncrementCorrectTouchCounter();
			gameObject.SetActive(false);
			mistakesCorrectText.SetActive(true);
		}
	}
}
