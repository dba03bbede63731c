/*
 * Runs one timed puzzle level where the player steps a whole-number answer up or down with buttons
 * and confirms it, while a coroutine counts the stopwatch down once per second. Update polls the
 * shared fields every frame. A confirmed value of 1 awards three, two or one stars depending on
 * the seconds left. A wrong confirmed value, or a count of zero, shows the failure screen.
 * appearComponentsCounter lets each outcome start only once, and stopStopWatch freezes the
 * countdown. UI buttons call the public methods to confirm, change the value, take a hint, reload,
 * quit or move on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class GameControllerScene51 : MonoBehaviour
{
	public Text stopwatchValueText;
	public int stopwatchValue;

	public Image leftStar;
	public Image middleStar;
	public Image rightStar;

	public GameObject reloadArrow;
	public GameObject nextArrow;

	public GameObject idleStopwatchClock;
	public GameObject animatedStopwatchClock;

	public GameObject hint;
	public GameObject wrongSound;

	public GameObject componentsGroup;
	public GameObject tryAgainText; 

	public Text inputNumber;

	public AdController adController;

	/// <summary>
	/// One-shot guard: 0 until stars or failure have been triggered, then 1, so Update starts an
	/// outcome's effects only once.
	/// </summary>
	private int appearComponentsCounter;
	 
	private bool stopStopWatch;
	private int hintCounter;
	private bool confirmed;

	private int inputValue;

	private void Start()
	{
		// Saves this scene's build index as the furthest level reached.
		PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);
		
		adController.InitAdmob();

		gameObject.GetComponent<AudioSource>().Play();
		stopwatchValueText.text = stopwatchValue.ToString ();

		StartCoroutine(Stopwatch());

		inputNumber.text = inputValue.ToString();
	}

	private IEnumerator Stopwatch()
	{
		// Runs as many one-second ticks as the starting value. For example, 30 gives 30 ticks and
		// ends with stopwatchValue at 0, which Update treats as a timeout.
		for(int i = stopwatchValue; i >= 1; i--)
		{
			if(!stopStopWatch)
			{
			idleStopwatchClock.SetActive(false);
			animatedStopwatchClock.SetActive(true);

			yield return new WaitForSeconds (1f);
			// Checked again after the wait so the shown time stays at the value the outcome was
			// judged on when an answer is confirmed mid-second.
			if(!stopStopWatch) stopwatchValue--;

			PrintStopwatchValue();
			}
			else
			{
				// Once frozen, the remaining ticks only keep the idle clock shown and the hint
				// hidden.
				idleStopwatchClock.SetActive(true);
				animatedStopwatchClock.SetActive(false);
				hint.SetActive(false);

				yield return new WaitForSeconds (1f);
			}
		}
	}

	private void Update()
	{
	inputNumber.text = inputValue.ToString();

		// Bands by seconds left: 20–30 gives three stars, 10–19 two and 1–9 one. A confirmed 1
		// while the count is above 30, say 31, matches no branch and waits until the count drops
		// to 30.
		if(inputValue == 1 && confirmed && stopwatchValue >= 20 && stopwatchValue <= 30)
		{
		
			if(appearComponentsCounter == 0)
			{
				StartCoroutine(InstantiateThreeStars());
				stopStopWatch = true;
				appearComponentsCounter++;
				
			}
		}
		else if(inputValue == 1 && confirmed && stopwatchValue >= 10 && stopwatchValue < 20)
		{
			
			if(appearComponentsCounter == 0)
			{
				StartCoroutine(InstantiateTwoStars());
				stopStopWatch = true;
				appearComponentsCounter++;
			}
		}
		else if(inputValue == 1 && confirmed && stopwatchValue > 0 && stopwatchValue < 10)
		{
			if(appearComponentsCounter == 0)
			{
				StartCoroutine(InstantiateOneStars());
				stopStopWatch = true;
				appearComponentsCounter++;
			}
		}
		else if(stopwatchValue == 0 || (inputValue != 1 && confirmed && appearComponentsCounter == 0))
		{
			componentsGroup.SetActive(false);
			tryAgainText.SetActive(true);
			hint.SetActive(false);
			idleStopwatchClock.SetActive(true);
			animatedStopwatchClock.SetActive(false);
			
			if(appearComponentsCounter == 0)
			{
				Instantiate(wrongSound, transform.position, Quaternion.identity);
				reloadArrow.SetActive(true);
				stopStopWatch = true;
				appearComponentsCounter++;
			}
		}
	}

	/// <summary>
	/// Copies the star images onto the canvas half a second apart, tilted on z, then shows the next
	/// arrow a second later. SetParent with false keeps each copy's local placement under the
	/// canvas rather than its world placement.
	/// </summary>
	private IEnumerator InstantiateThreeStars()
	{
		Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0f, 0f, 50f));
		tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
		yield return new WaitForSeconds(0.5f);

		Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
		tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
		yield return new WaitForSeconds(0.5f);

		Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0f, 0f, 50f));
		tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
		yield return new WaitForSeconds(1f);

		nextArrow.SetActive(true);
	}

	/// <summary>
	/// Same sequence with the left and middle stars only.
	/// </summary>
	private IEnumerator InstantiateTwoStars()
	{
		Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0f, 0f, 50f));
		tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
		yield return new WaitForSeconds(0.5f);

		Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
		tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
		yield return new WaitForSeconds(1f);

		nextArrow.SetActive(true);
	}

	/// <summary>
	/// Middle star only, then the next arrow.
	/// </summary>
	private IEnumerator InstantiateOneStars()
	{
		Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
		tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
		yield return new WaitForSeconds(1f);

		nextArrow.SetActive(true);
	}

	public void SetConfirmed()
	{
		confirmed = true;
	}

	/// <summary>
	/// The value has no bounds, so any number other than exactly 1, negatives included, is wrong
	/// once confirmed.
	/// </summary>
	public void IncrementInputValue()
	{
		inputValue++;
	}

	public void DecrementInputValue()
	{
		inputValue--;	
	}

	private void PrintStopwatchValue()
	{
		stopwatchValueText.text = stopwatchValue.ToString ();
	}

	public void ReloadScene()
	{
		SceneManager.LoadScene(SceneManager.GetActiveScene ().buildIndex);
	}

	public void QuitGame()
	{
		Application.Quit();
	}

	/// <summary>
	/// The first call shows an interstitial ad and sets the value to the answer 1; the player still
	/// has to confirm. Later calls only raise the counter.
	/// </summary>
	public void MakeHint()
	{
		if(hintCounter == 0)
		{
		adController.ShowInterestialAd();
		inputValue = 1;
		}
		hintCounter++;	
	}

	public void NextScene()
	{
		SceneManager.LoadScene(81);
	}
}
