/*
 * Runs one timed matching round. Start saves progress, starts ads and audio, and launches a
 * countdown coroutine that lowers stopwatchValue once per second. Drop targets report results
 * through setCorrectFlag and setIncorrectFlag, and Update polls those values every frame. Four
 * correct placements freeze the clock and award three, two or one stars, depending on the seconds
 * left. A wrong drop, or the clock reaching zero, plays the wrong sound and shows the reload arrow
 * instead. appearComponentsCounter makes sure only the first result reached is shown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene22 : MonoBehaviour
{
    public Text stopwatchValueText;
    /// <summary>
    /// Seconds left, set in the Inspector. It is read by Update to pick the star range. If four
    /// correct placements come in above 30, the clock keeps running, and the stars appear when the
    /// count reaches 30.
    /// </summary>
    public int stopwatchValue;

    public Image leftStar, middleStar, rightStar;

    public GameObject reloadArrow;
    public GameObject nextArrow;
    public GameObject idleStopwatchClock;
    public GameObject animatedStopwatchClock;
    public GameObject wrongSound;
    public GameObject questionText;

    public AdController adController;

    /// <summary>
    /// Guards the result branches in Update so their effects happen once. It is never reset, so a
    /// later result in the same scene is ignored.
    /// </summary>
    int appearComponentsCounter = 0;

    /// <summary>
    /// Once true, Stopwatch stops lowering stopwatchValue and shows the idle clock. Its loop still
    /// runs out its remaining iterations.
    /// </summary>
    bool stopStopWatch = false;

    /// <summary>
    /// Count of correct placements; Update treats 4 as a finished round. incorrectFlag is set by
    /// any wrong drop and is never cleared.
    /// </summary>
    int correctFlag = 0;
    bool incorrectFlag = false;

    void Start()
    {
        // Saves one less than this scene's build index, e.g. build index 38 saves 37.
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex - 1);

        adController.InitAdmob();

        gameObject.GetComponent<AudioSource>().Play();

        stopwatchValueText.text = stopwatchValue.ToString();

        StartCoroutine(Stopwatch());
    }

    IEnumerator Stopwatch()
    {
        // The loop runs once per starting second; i only bounds it. The displayed number comes
        // from stopwatchValue itself.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (!stopStopWatch)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1);
                // stopStopWatch is checked again after the wait because Update may have set it
                // during that second. The text is refreshed either way.
                if (!stopStopWatch) stopwatchValue--;
                PrintStopwatchValue();
            } else
            {
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);
                yield return new WaitForSeconds(1);
            }
        }
    }

    void Update()
    {
        // Tested in order: 20–30 seconds left gives three stars, 10–19 gives two, and 1–9 gives
        // one. For example, finishing with 5 left fails the first two tests and starts
        // InstantiateOneStars.
        if (correctFlag == 4 && (stopwatchValue >= 20 && stopwatchValue <= 30))
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);

                StartCoroutine(InstantiateThreeStars());

                stopStopWatch = true;

                appearComponentsCounter++;
            }
        }
        else if (correctFlag == 4 && (stopwatchValue >= 10 && stopwatchValue < 20))
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);

                StartCoroutine(InstantiateTwoStars());

                stopStopWatch = true;

                appearComponentsCounter++;
            }
        }
        else if (correctFlag == 4 && (stopwatchValue > 0 && stopwatchValue < 10))
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);

                StartCoroutine(InstantiateOneStars());

                stopStopWatch = true;

                appearComponentsCounter++;
            }
        }
        else if (stopwatchValue == 0 || incorrectFlag)
        {
            // Reached when time is out or a wrong drop happened and no star branch matched; four
            // correct placements at exactly 0 seconds also land here. The question and clock are
            // reset every frame, but the sound and arrow appear once.
            questionText.SetActive(false);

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

    /// <summary>
    /// Copies each star under the object named Canvas, half a second apart, then shows nextArrow
    /// after one more second. Passing false to SetParent makes the position given to Instantiate
    /// the local position under Canvas.
    /// </summary>
    IEnumerator InstantiateThreeStars()
    {
        // The left and right stars are tilted 50 degrees about Z, and the middle star 20.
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
    /// Same pacing as three stars, minus the right star.
    /// </summary>
    IEnumerator InstantiateTwoStars()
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
    /// Shows only the middle star before enabling nextArrow.
    /// </summary>
    IEnumerator InstantiateOneStars()
    {
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1f);

        nextArrow.SetActive(true);
    }

    /// <summary>
    /// Called by the drop targets for each correct placement; Update compares the total with 4.
    /// </summary>
    public void setCorrectFlag()
    {
        correctFlag++;
    }

    public void setIncorrectFlag()
    {
        incorrectFlag = true;
    }

    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    public void ReloadScene()
    {
        // Loads a fixed build index rather than the active scene, so it must match the build
        // order.
        SceneManager.LoadScene(37);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void NextScene()
    {
        // Fixed build index, kept in step with the build settings.
        SceneManager.LoadScene(39);
    }
}
