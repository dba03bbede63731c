/*
 * Runs a timed word-answer level: Start saves progress, initialises ads, plays audio and starts a
 * one-second countdown, while Update polls each frame for the typed answer once SetConfirmed has
 * been called. A confirmed correct answer, compared in lowercase, earns three, two or one star
 * depending on the seconds left, and a wrong confirmed answer or reaching zero shows the retry
 * state. Either way stopStopWatch freezes the countdown and appearComponentsCounter keeps the
 * outcome from firing twice. The star coroutines place copies of the star images under the Canvas
 * and then reveal the next arrow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene1 : MonoBehaviour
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
    public GameObject componentsGroup;
    public GameObject tryAgainText;
    public AdController adController;
    /// <summary>
    /// Set to 1 by the first outcome branch taken in Update; every later frame sees it non-zero and
    /// skips the one-shot actions.
    /// </summary>
    int appearComponentsCounter = 0;
    bool stopStopWatch = false;
    int hintCounter = 0;
    /// <summary>
    /// Only becomes true through SetConfirmed; until then Update ignores whatever is typed and the
    /// level can only fail by timeout.
    /// </summary>
    bool confirmed = false;

    void Start()
    {
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);
        adController.InitAdmob();
        gameObject.GetComponent<AudioSource>().Play();
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    IEnumerator Stopwatch()
    {
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (!stopStopWatch)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1f);
                // Rechecked after the wait, so an outcome decided during this second leaves the
                // displayed value at what it was when the outcome was reached.
                if (!stopStopWatch) stopwatchValue--;
                PrintStopwatchValue();
            }
            else
            {
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);
                hint.SetActive(false);
                yield return new WaitForSeconds(1f);
            }
        }
    }

    void Update()
    {
        // Example: with stopwatchValue starting at 30 and the answer confirmed after 12 ticks, the
        // value is 18, which falls in 10 to 19 and earns two stars; the text matches regardless of
        // case.
        if (inputText.text.ToLower() == "something" && confirmed && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateThreeStars());
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (inputText.text.ToLower() == "something" && confirmed && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateTwoStars());
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (inputText.text.ToLower() == "something" && confirmed && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateOneStars());
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (stopwatchValue == 0 || (inputText.text.ToLower() != "something" && confirmed))
        {
            componentsGroup.SetActive(false);
            tryAgainText.SetActive(true);
            hint.SetActive(false);
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
            if (appearComponentsCounter == 0)
            {
                Instantiate(wrongSound, transform.position, Quaternion.identity);
                reloadArrow.SetActive(true);
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
    }

    IEnumerator InstantiateThreeStars()
    {
        // With worldPositionStays false, the position passed to Instantiate becomes the copy's
        // local position under the object named Canvas.
        var tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0,0,50));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);
        var tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0,0,20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);
        var tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0,0,50));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1f);
        nextArrow.SetActive(true);
    }

    IEnumerator InstantiateTwoStars()
    {
        var tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0,0,50));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);
        var tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0,0,20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1f);
        nextArrow.SetActive(true);
    }

    IEnumerator InstantiateOneStars()
    {
        var tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0,0,20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1f);
        nextArrow.SetActive(true);
    }

    public void SetConfirmed()
    {
        confirmed = true;
    }

    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    /// <summary>
    /// Reloading the active scene restarts the level with fresh fields, resetting the countdown,
    /// the confirmation flag and the hint counter.
    /// </summary>
    public void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void MakeHint()
    {
        // Only the first call shows an interstitial ad and fills in part of the answer; later
        // calls just increase the counter.
        if (hintCounter == 0)
        {
            adController.ShowInterestialAd();
            inputText.text = "Someth";
        }
        hintCounter++;
    }

    public void NextScene()
    {
        SceneManager.LoadScene(86);
    }
}
