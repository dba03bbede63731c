/*
 * Runs a timed card-matching level: Start saves progress, initialises ads, plays audio and starts
 * the per-second countdown, and CardTouchControllerScene11 reports each banana or apple card
 * clicked through the two setter methods. touchCheck turns those counts into correctTouch, where
 * Update treats 1 as success and 2 as failure. Update then combines that value with the remaining
 * time to give a star award or the retry state, and appearComponentsCounter makes each outcome
 * apply only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene11 : MonoBehaviour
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
    public GameObject wrongSound;
    public GameObject questionText;
    public AdController adController;
    int appearComponentsCounter = 0;
    bool stopStopWatch = false;
    int bananaTouchedElement = 0;
    int appleTouchedElement = 0;
    /// <summary>
    /// 0 while undecided, 1 after both pairs are found, 2 after a mismatch; card clicks are ignored
    /// once it is 2.
    /// </summary>
    int correctTouch = 0;

    void Start()
    {
        // Stores one less than this scene's build index, so the loader resumes at the scene before
        // this one.
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex - 1);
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
                if (!stopStopWatch) stopwatchValue--;
                PrintStopwatchValue();
            }
            else
            {
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);
                yield return new WaitForSeconds(1f);
            }
        }
    }

    void Update()
    {
        // Grading uses the value frozen when correctTouch became 1: 20 to 30 seconds left gives
        // three stars, 10 to 19 two, and 1 to 9 one.
        if (correctTouch == 1 && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateThreeStars());
                stopStopWatch = true;
                appearComponentsCounter++;
                questionText.SetActive(false);
            }
        }
        else if (correctTouch == 1 && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateTwoStars());
                stopStopWatch = true;
                appearComponentsCounter++;
                questionText.SetActive(false);
            }
        }
        else if (correctTouch == 1 && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateOneStars());
                stopStopWatch = true;
                appearComponentsCounter++;
                questionText.SetActive(false);
            }
        }
        else if (stopwatchValue == 0 || correctTouch == 2)
        {
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
            questionText.SetActive(false);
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
        // Stars are copies of the scene images tilted on z and parented to the Canvas with their
        // position kept as local coordinates, each half a second after the last.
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
    /// Read by each card before it acts, so a value of 2 blocks any further card clicks.
    /// </summary>
    public int GetCorrectTouch()
    {
        return correctTouch;
    }

    public void SetBananaTouchedElement()
    {
        bananaTouchedElement++;
        touchCheck();
    }

    public void SetAppleTouchedElement()
    {
        appleTouchedElement++;
        touchCheck();
    }

    void touchCheck()
    {
        // The first pair of clicks decides: one banana and one apple gives 1 and 1, a mismatch, so
        // correctTouch becomes 2.
        if (bananaTouchedElement == 1 && appleTouchedElement == 1)
        {
            correctTouch = 2;
        }
        else if (bananaTouchedElement == 2 && appleTouchedElement == 2)
        {
            correctTouch = 1;
        }
    }

    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    /// <summary>
    /// Loads build index 10 directly rather than reading the active scene's index.
    /// </summary>
    public void ReloadScene()
    {
        SceneManager.LoadScene(10);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void NextScene()
    {
        SceneManager.LoadScene(12);
    }
}
