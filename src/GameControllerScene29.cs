/*
 * Grades a timed puzzle level. A coroutine counts stopwatchValue down once per second, and Update
 * reacts to the two flags set through SetCorrectPuzzleAdded and SetIncorrectPuzzleAdded. A correct
 * piece placed in time earns one to three stars by the seconds left, freezes the stopwatch and
 * strips dragging from all three missing parts. A wrong piece or a zero count shows the reload
 * arrow and a wrong sound instead. appearComponentsCounter lets whichever outcome comes first run
 * its one-time steps once. The public methods reload, quit, show an ad before loading a fixed
 * level, or advance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene29 : MonoBehaviour
{
    public Text stopwatchValueText;
    /// <summary>
    /// Seconds remaining, set in the Inspector. Stopwatch decrements it and Update reads it every
    /// frame to pick the result.
    /// </summary>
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
    public GameObject missingPart1;
    public GameObject missingPart2;
    public GameObject missingPart3;
    public AdController adController;

    /// <summary>
    /// Becomes 1 after the first outcome runs, which blocks every other branch from spawning stars
    /// or sounds again.
    /// </summary>
    private int appearComponentsCounter = 0;
    /// <summary>
    /// Raised by Update when a result is chosen. Stopwatch reads it to stop counting and show the
    /// idle clock.
    /// </summary>
    private bool stopStopWatch;
    /// <summary>
    /// Both flags only ever latch to true; nothing in this class clears them.
    /// </summary>
    private bool correctPuzzleAdded;
    private bool incorrectPuzzleAdded;

    void Start()
    {
        // Records this level's build index in PlayerPrefs as "LevelReached".
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);
        adController.InitAdmob();

        gameObject.GetComponent<AudioSource>().Play();

        stopwatchValueText.text = stopwatchValue.ToString();
        // The text is set first, so the full starting value is visible during the first second.
        StartCoroutine(Stopwatch());
    }

    /// <summary>
    /// Iterates once per starting second; for example, 30 gives 30 one-second iterations. Once
    /// frozen, it keeps ticking without touching the value and keeps the hint hidden.
    /// </summary>
    IEnumerator Stopwatch()
    {
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (stopStopWatch == false)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1);
                // Checked again because the watch may have been frozen during the wait, which
                // stops the graded value from dropping afterwards.
                if (stopStopWatch == false) stopwatchValue--;
                PrintStopwatchValue();
            }
            else
            {
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);
                hint.SetActive(false);
                yield return new WaitForSeconds(1);
            }
        }
    }

    /// <summary>
    /// Tiers in checking order: 20–30 gives three stars, 10–19 two, 1–9 one. With 12 seconds left
    /// and a correct piece, the second branch runs. A correct flag with more than 30 left matches
    /// nothing until the count reaches 30.
    /// </summary>
    void Update()
    {
        if (correctPuzzleAdded == true && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                DestroyPuzzlesDragController();
                questionText.SetActive(false);
                StartCoroutine(InstantiateThreeStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
        else if (correctPuzzleAdded == true && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                DestroyPuzzlesDragController();
                questionText.SetActive(false);
                StartCoroutine(InstantiateTwoStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
        else if (correctPuzzleAdded == true && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                DestroyPuzzlesDragController();
                questionText.SetActive(false);
                StartCoroutine(InstantiateOneStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
        else if (stopwatchValue == 0 || incorrectPuzzleAdded == true)
        {
            // Reached on timeout or a wrong piece, but only if no correct branch matched first.
            // With both flags set and 15 left, the two-star branch wins. These four lines rerun
            // every frame; only the block below runs once.
            questionText.SetActive(false);
            hint.SetActive(false);
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);

            if (appearComponentsCounter == 0)
            {
                DestroyPuzzlesDragController();
                Instantiate(wrongSound, transform.position, Quaternion.identity);
                reloadArrow.SetActive(true);
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
    }

    /// <summary>
    /// Adds stars at half-second intervals, then the next arrow one second after the third.
    /// </summary>
    IEnumerator InstantiateThreeStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0f, 0f, 50f));
        // Passing false keeps the copy's local transform, so the template's world position is
        // reused as its local position under "Canvas".
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);
        Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0f, 0f, 50f));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1);
        nextArrow.SetActive(true);
    }

    /// <summary>
    /// Two-star variant: left star, then middle star after 0.5 s, then the arrow after 1 s.
    /// </summary>
    IEnumerator InstantiateTwoStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0f, 0f, 50f));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1);
        nextArrow.SetActive(true);
    }

    /// <summary>
    /// One-star variant: middle star only, then the arrow after one second.
    /// </summary>
    IEnumerator InstantiateOneStars()
    {

        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1);
        nextArrow.SetActive(true);
    }

    /// <summary>
    /// Removes DragController from each of the three missing parts. It is called for both success
    /// and failure.
    /// </summary>
    void DestroyPuzzlesDragController()
    {
        Destroy(missingPart1.gameObject.GetComponent<DragController>());
        Destroy(missingPart2.gameObject.GetComponent<DragController>());
        Destroy(missingPart3.gameObject.GetComponent<DragController>());
    }

    /// <summary>
    /// Raised by the trigger when the matching piece arrives; grading waits for the next Update.
    /// </summary>
    public void SetCorrectPuzzleAdded()
    {
        correctPuzzleAdded = true;
    }

    /// <summary>
    /// Raised for any other collider entering that trigger.
    /// </summary>
    public void SetIncorrectPuzzleAdded()
    {
        incorrectPuzzleAdded = true;
    }

    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    public void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Shows the interstitial ad, then loads build index 36.
    /// </summary>
    public void MakeHint()
    {
        adController.ShowInterestialAd();
        SceneManager.LoadScene(36);
    }

    /// <summary>
    /// Loads the fixed build index 37.
    /// </summary>
    public void NextScene()
    {
        SceneManager.LoadScene(37);
    }
}
