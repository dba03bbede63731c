/*
 * Runs a timed level. A coroutine counts a stopwatch down one step per second while Update watches
 * for the flag set through SetCorrectRullerTouched. When that flag is up, the seconds left choose
 * one, two or three stars, dragging on cLetter is removed and the stopwatch freezes. Reaching zero
 * first shows a reload arrow and plays a wrong sound instead. appearComponentsCounter lets each
 * outcome's one-time steps run once. The public methods reload the level, quit, show an ad before
 * loading a fixed scene, or load the next one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene28 : MonoBehaviour
{
    public Text stopwatchValueText;
    /// <summary>
    /// Seconds left. It is set in the Inspector, counted down by Stopwatch and read every frame by
    /// Update to choose the star tier.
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
    public GameObject cLetter;
    public AdController adController;

    /// <summary>
    /// Stays 0 until an outcome has run, then becomes 1, so no branch repeats its spawning on later
    /// frames.
    /// </summary>
    private int appearComponentsCounter = 0;
    /// <summary>
    /// Set when an outcome is chosen. Stopwatch then stops decrementing and switches to the idle
    /// clock.
    /// </summary>
    private bool stopStopWatch;
    private bool correctRullerTouched;

    void Start()
    {
        // Saves this scene's build index under "LevelReached", so progress persists in
        // PlayerPrefs.
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);
        adController.InitAdmob();

        // Requires an AudioSource on this same object.
        gameObject.GetComponent<AudioSource>().Play();

        // Shows the starting value before the first one-second tick.
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    /// <summary>
    /// Runs as many one-second iterations as stopwatchValue held at the start, so a start of 30
    /// gives 30 iterations. After it stops, it idles through the remaining iterations without
    /// changing the value.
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
                // Checked again after the wait because Update may freeze the watch during that
                // second. Without this check, the value that decided the stars would drop by one
                // more.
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
    /// The branches are tried in order: 20–30 earns three stars, 10–19 two, and 1–9 one. For
    /// example, an answer with 25 left lands in the first branch. A value above 30 matches no
    /// branch, so a correct answer then waits until the countdown reaches 30.
    /// </summary>
    void Update()
    {
        if (correctRullerTouched == true && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                DestroyLetterDragController();
                questionText.SetActive(false);
                StartCoroutine(InstantiateThreeStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
        else if (correctRullerTouched == true && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                DestroyLetterDragController();
                questionText.SetActive(false);
                StartCoroutine(InstantiateTwoStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
        else if (correctRullerTouched == true && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                DestroyLetterDragController();
                questionText.SetActive(false);
                StartCoroutine(InstantiateOneStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
        else if (stopwatchValue == 0)
        {
            // Timeout branch. These four lines rerun every frame while the value is 0; only the
            // block below is guarded by the counter.
            questionText.SetActive(false);
            hint.SetActive(false);
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);

            if (appearComponentsCounter == 0)
            {
                DestroyLetterDragController();
                Instantiate(wrongSound, transform.position, Quaternion.identity);
                reloadArrow.SetActive(true);
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
    }

    /// <summary>
    /// Spawns star copies half a second apart, then shows the next arrow one second after the last
    /// star, two seconds in all.
    /// </summary>
    IEnumerator InstantiateThreeStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0f, 0f, 50f));
        // With worldPositionStays false, the copy keeps its local values, so the template's world
        // position becomes its local position under the object named "Canvas".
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
    /// Same pattern without the right star: left, then middle after 0.5 s, then the arrow after 1
    /// s.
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
    /// Shows only the middle star, then the arrow after one second.
    /// </summary>
    IEnumerator InstantiateOneStars()
    {

        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1);
        nextArrow.SetActive(true);
    }

    /// <summary>
    /// Removes the DragController component from cLetter. It is called on success and on timeout.
    /// </summary>
    void DestroyLetterDragController()
    {
        Destroy(cLetter.GetComponent<DragController>());
    }

    /// <summary>
    /// Only raises the flag. Update does the grading on its next frame.
    /// </summary>
    public void SetCorrectRullerTouched()
    {
        correctRullerTouched = true;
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
    /// Shows the interstitial ad, then loads build index 65 right away.
    /// </summary>
    public void MakeHint()
    {
        adController.ShowInterestialAd();
        SceneManager.LoadScene(65);
    }

    /// <summary>
    /// Loads the fixed build index 66, not the active index plus one.
    /// </summary>
    public void NextScene()
    {
        SceneManager.LoadScene(66);
    }
}
