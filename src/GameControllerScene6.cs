/*
 * Runs a timed level where the player types an answer into an input field and presses a confirm
 * button; a coroutine counts the stopwatch down once per second. Update checks the typed text, the
 * confirmation flag and the remaining seconds every frame. A confirmed "13" hides the question and
 * confirm button and awards stars by time left. A timeout or a wrong confirmed answer shows the
 * failure screen. appearComponentsCounter lets each outcome start once, and stopStopWatch freezes
 * the countdown. The hint swaps the last fruit objects for number objects after an ad.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GoogleMobileAds.Api;

public class GameControllerScene6 : MonoBehaviour
{
	public Text stopwatchValueText;
	public InputField inputText;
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

	public GameObject questionText;
	public GameObject lastFruitLeft;
	public GameObject lastFruitMiddle;
	public GameObject lastFruitRight;

	public GameObject lastNumberLeft;
	public GameObject lastNumberMiddle;
	public GameObject lastNumberRight;

	public GameObject componentsGroup;
	public GameObject tryAgainText;
	public GameObject confirmationButton;

	public AdController adController;

	/// <summary>
	/// Set to 1 by the first outcome, so later frames do not restart stars, sound or the reload
	/// arrow.
	/// </summary>
	private int appearComponentsCounter;
	 
	private bool stopStopWatch;
	private int hintCounter;
	private bool confirmation;

	private void Start()
	{
		// Stores this scene's build index under "LevelReached".
		PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);

		adController.InitAdmob();

		gameObject.GetComponent<AudioSource>().Play();
		stopwatchValueText.text = stopwatchValue.ToString ();

		StartCoroutine(Stopwatch());
	}

	private IEnumerator Stopwatch()
	{
		// The loop count is fixed by the starting value. With 30 the count reaches 0 after 30
		// ticks and Update then shows the failure screen.
		for(int i = stopwatchValue; i >= 1; i--)
		{
			if(!stopStopWatch)
			{
			idleStopwatchClock.SetActive(false);
			animatedStopwatchClock.SetActive(true);

			yield return new WaitForSeconds (1f);
			// Rechecked after the wait so a confirmation during this second leaves the shown time
			// unchanged.
			if(!stopStopWatch) stopwatchValue--;

			PrintStopwatchValue();
			}
			else
			{
				// After the freeze the remaining ticks only keep the idle clock up and the hint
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
		// The text must be exactly "13". ToLower has no effect on digits, and any extra space
		// makes the answer wrong. The bands are 20–30 seconds for three stars, 10–19 for two and
		// 1–9 for one.
		if(inputText.text.ToLower() == "13" && confirmation && stopwatchValue >= 20 && stopwatchValue <= 30)
		{
		
			if(appearComponentsCounter == 0)
			{
				confirmationButton.SetActive(false);
				StartCoroutine(InstantiateThreeStars());
				stopStopWatch = true;
				appearComponentsCounter++;
				questionText.SetActive(false);
			}
		}
		else if(inputText.text.ToLower() == "13" && confirmation && stopwatchValue >= 10 && stopwatchValue < 20)
		{
			
			if(appearComponentsCounter == 0)
			{
				confirmationButton.SetActive(false);
				StartCoroutine(InstantiateTwoStars());
				stopStopWatch = true;
				appearComponentsCounter++;
				questionText.SetActive(false);
			}
		}
		else if(inputText.text.ToLower() == "13" && confirmation && stopwatchValue > 0 && stopwatchValue < 10)
		{
			if(appearComponentsCounter == 0)
			{
				confirmationButton.SetActive(false);
				StartCoroutine(InstantiateOneStars());
				stopStopWatch = true;
				appearComponentsCounter++;
				questionText.SetActive(false);
			}
		}
		else if(stopwatchValue == 0 || (inputText.text.ToLower() != "13" && confirmation))
		{
			tryAgainText.SetActive(true);
			componentsGroup.SetActive(false);
			hint.SetActive(false);
			idleStopwatchClock.SetActive(true);
			animatedStopwatchClock.SetActive(false);
			questionText.SetActive(false);
			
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
	/// Places star copies under the canvas 0.5 seconds apart, tilted on z, then enables the next
	/// arrow one second after the last star.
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
	/// Two-star version: left then middle.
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
	/// One-star version: middle only.
	/// </summary>
	private IEnumerator InstantiateOneStars()
	{
		Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
		tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
		yield return new WaitForSeconds(1f);

		nextArrow.SetActive(true);
	}

	private void PrintStopwatchValue()
	{
		stopwatchValueText.text = stopwatchValue.ToString ();
	}

	/// <summary>
	/// Called by the confirm button. Until this runs, typed text is never judged, though a timeout
	/// still fails.
	/// </summary>
	public void SetConfirmation()
	{
		confirmation = true;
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
	/// The first call shows an interstitial ad and replaces the three last fruit objects with
	/// number objects; the answer is not filled in. Repeat calls only raise the counter.
	/// </summary>
	public void MakeHint()
	{
		if(hintCounter == 0)
		{			
		adController.ShowInterestialAd();
		lastFruitLeft.SetActive(false);
		lastFruitMiddle.SetActive(false);
		lastFruitRight.SetActive(false);
		lastNumberLeft.SetActive(true);
		lastNumberMiddle.SetActive(true);
		lastNumberRight.SetActive(true);
		}
		hintCounter++;
	}

	public void NextScene()
	{
		SceneManager.LoadScene(14);
	}
}
