/*
 * Drives a timed answer-entry level whose expected text is jas: Start records the level,
 * initialises ads, plays audio and begins a per-second countdown, and Update checks every frame
 * whether an answer has been confirmed. Confirmed correct input yields one to three stars by
 * remaining time, and timeout or confirmed wrong input switches to the try-again view. Each
 * outcome sets stopStopWatch and bumps appearComponentsCounter so it is applied a single time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene10 : MonoBehaviour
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
    int appearComponentsCounter = 0;
    bool stopStopWatch = false;
    int hintCounter = 0;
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
        // The loop runs once per starting second, so after a stop it keeps idling through the
        // remaining iterations with the clock shown idle and the hint hidden.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (!stopStopWatch)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1f);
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
        // Bands: 20 to 30 seconds left gives three stars, 10 to 19 two, and 1 to 9 one; for
        // example, confirming with 7 seconds left takes the third branch.
        if (inputText.text.ToLower() == "jas" && confirmed && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateThreeStars());
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (inputText.text.ToLower() == "jas" && confirmed && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateTwoStars());
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (inputText.text.ToLower() == "jas" && confirmed && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateOneStars());
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (stopwatchValue == 0 || (inputText.text.ToLower() != "jas" && confirmed))
        {
            componentsGroup.SetActive(false);
            tryAgainText.SetActive(true);
            hint.SetActive(false);
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
            // These one-shot actions are guarded because this branch keeps matching every frame
            // after failure.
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
        // Each star is a fresh copy of the scene's star image tilted on the z axis and added under
        // the Canvas with its given position used as local coordinates, half a second apart.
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

    /// <summary>
    /// Once set, the flag stays true, so Update judges the input text on every following frame
    /// until an outcome is locked in.
    /// </summary>
    public void SetConfirmed()
    {
        confirmed = true;
    }

    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    public void ReloadScene()
    {
        // Reloading the active scene restores every field to its scene value, which restarts the
        // countdown.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void MakeHint()
    {
        // The hint works once: the first call shows an interstitial ad and writes JAS, which the
        // lowercase comparison in Update accepts as correct once confirmed; repeat calls only
        // count.
        if (hintCounter == 0)
        {
            adController.ShowInterestialAd();
            inputText.text = "JAS";
        }
        hintCounter++;
    }

    public void NextScene()
    {
        SceneManager.LoadScene(90);
    }
}
