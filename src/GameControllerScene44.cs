/*
 * Runs a timed balloon puzzle. DetectBallonController calls IncrementDetectedBallonCounter on each
 * trigger entry, and after more than six of them the balloon is allowed to stand on the door;
 * DetermineBallonStandController then calls SetCorrectGame when the yellow balloon reaches it.
 * Update grades a win by seconds left into three, two or one stars, or plays the wrong sound and
 * shows the reload arrow when the countdown reaches zero, removing the balloon's DragController
 * component in each outcome. Stopwatch counts down once per second until stopStopWatch is set, and
 * appearComponentsCounter makes each outcome run once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene44 : MonoBehaviour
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
    public GameObject questionText;
    public GameObject ballon;
    public AdController adController;
    private int appearComponentsCounter = 0;
    private bool stopStopWatch;
    /// <summary>
    /// Counts trigger entries reported by DetectBallonController; nothing in this class resets it.
    /// </summary>
    private int detectedBallonCounter = 0;
    /// <summary>
    /// Stays false until the seventh counted entry, and nothing here sets it back.
    /// </summary>
    private bool ballonCanStandOnTheDoor = false;
    /// <summary>
    /// Only 0 or 1: SetCorrectGame sets 1 and there is no wrong-answer value, so failure comes only
    /// from the timer.
    /// </summary>
    private int correctGame = 0;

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
        // The number of iterations is fixed by the starting value, so the coroutine finishes after
        // that many seconds even when stopped early.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (!stopStopWatch)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1);
                // Rechecked after the wait so a win during that second freezes the displayed
                // count.
                if (!stopStopWatch) stopwatchValue--;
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

    private void Update()
    {
        // Tried in order: a win with 20 to 30 seconds left gives three stars, 10 to 19 two, 1 to 9
        // one; e.g. winning at 22 starts InstantiateThreeStars.
        if ((correctGame == 1) && (stopwatchValue >= 20 && stopwatchValue <= 30))
        {
            if (appearComponentsCounter == 0)
            {
                // Removed in every outcome, success and timeout alike.
                DestroyBallonDragController();
                questionText.SetActive(false);
                StartCoroutine(InstantiateThreeStars());
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if ((correctGame == 1) && (stopwatchValue >= 10 && stopwatchValue < 20))
        {
            if (appearComponentsCounter == 0)
            {
                DestroyBallonDragController();
                questionText.SetActive(false);
                StartCoroutine(InstantiateTwoStars());
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if ((correctGame == 1) && (stopwatchValue > 0 && stopwatchValue < 10))
        {
            if (appearComponentsCounter == 0)
            {
                DestroyBallonDragController();
                questionText.SetActive(false);
                StartCoroutine(InstantiateOneStars());
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (stopwatchValue == 0)
        {
            // Timeout is the only failure here; these UI lines run each frame, outside the
            // one-time guard.
            questionText.SetActive(false);
            hint.SetActive(false);
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
            if (appearComponentsCounter == 0)
            {
                DestroyBallonDragController();
                Instantiate(wrongSound, transform.position, Quaternion.identity);
                reloadArrow.SetActive(true);
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
    }

    private IEnumerator InstantiateThreeStars()
    {
        // Each star copy is parented to the Canvas object, with half-second gaps before the next
        // arrow.
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);

        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);

        Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0, 0, 50));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1f);

        nextArrow.SetActive(true);
    }

    private IEnumerator InstantiateTwoStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);

        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);


        yield return new WaitForSeconds(1f);
        nextArrow.SetActive(true);
    }

    private IEnumerator InstantiateOneStars()
    {
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);


        yield return new WaitForSeconds(1f);
        nextArrow.SetActive(true);
    }

    public void IncrementDetectedBallonCounter()
    {
        detectedBallonCounter++;

        // Strictly greater than 6, so calls one to six leave the flag false and the seventh sets
        // it.
        if(detectedBallonCounter > 6)
        {
            ballonCanStandOnTheDoor = true;
        }
    }

    public bool GetBallonCanStandOnTheDoor()
    {
        return ballonCanStandOnTheDoor;
    }

    public void SetCorrectGame()
    {
        correctGame = 1;
    }

    void DestroyBallonDragController()
    {
        // Removes only the DragController component; the balloon object itself stays in the scene.
        Destroy(ballon.GetComponent<DragController>());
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

    public void MakeHint()
    {
        // Shows the ad, then loads build index 73.
        adController.ShowInterestialAd();
        SceneManager.LoadScene(73);
    }

    public void NextScene()
    {
        SceneManager.LoadScene(74);
    }
}
