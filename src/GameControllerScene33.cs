/*
 * Runs a timed level that is won by turning the device to landscape-right before the countdown
 * ends. Each frame, Update first calls CheckCurrentScreenOrientation, which starts the items
 * animation and sets itemsAreSpilled. It then compares that flag with stopwatchValue, which the
 * Stopwatch coroutine lowers once per second. The first frame that meets the win or time-out
 * condition shows stars or the reload arrow, freezes the count through stopStopWatch and bumps
 * appearComponentsCounter so that the result shows only once. The remaining handlers reload, quit,
 * open a hint scene after an ad, or load the next level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControllerScene33 : MonoBehaviour
{
    // Main properties
    public Text stopwatchValueText;
    /// <summary>
    /// Seconds left; the starting value is set in the Inspector and also fixes how many passes
    /// Stopwatch makes.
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


    // sound game objects
    public GameObject wrongSound;


    public GameObject questionText;

    public GameObject items;

    public AdController adController;


    /// <summary>
    /// Zero until a result is shown; each result branch requires zero and then increments it.
    /// </summary>
    private int appearComponentsCounter = 0;

    private bool stopStopWatch = false;
    /// <summary>
    /// Set only by CheckCurrentScreenOrientation and never reset, so tilting back afterwards does
    /// not undo the solve.
    /// </summary>
    private bool itemsAreSpilled = false;

    void Start()
    {
        // Records this scene's build index under LevelReached at level start.
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);

        adController.InitAdmob();

        gameObject.GetComponent<AudioSource>().Play();
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    private IEnumerator Stopwatch()
    {
        // One second per pass for the starting count. After a result, the passes keep the idle
        // clock showing and the hint hidden.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (!stopStopWatch)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);

                yield return new WaitForSeconds(1.0f);

                // Rechecked after the wait because the device may have been turned during that
                // second, which would freeze the count.
                if (!stopStopWatch) stopwatchValue--;
                PrintStopwatchValue();
            }
            else
            {
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);

                hint.SetActive(false);

                yield return new WaitForSeconds(1.0f);
            }
        }
    }

    private void Update()
    {
        // Runs before the checks below so that a turn detected this frame is judged in the same
        // frame.
        CheckCurrentScreenOrientation();


        // The star count depends on the seconds left when the turn is detected: 20 to 30 gives
        // three, 10 to 19 two and 1 to 9 one. For example, a turn with 12 seconds left gives two
        // stars.
        if (itemsAreSpilled && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);

                StartCoroutine(InstantiateThreeStars());

                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (itemsAreSpilled && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);

                StartCoroutine(InstantiateTwoStars());

                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (itemsAreSpilled && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);

                StartCoroutine(InstantiateOneStars());

                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (stopwatchValue == 0)
        {
            // Time ran out; this hiding repeats every frame while the value is 0. A win freezes
            // the value above zero, so this cannot follow a win.
            questionText.SetActive(false);
            hint.SetActive(false);

            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);

            // The sound and the reload arrow appear once. A later turn still plays the animation,
            // but no stars are shown because the guard is no longer zero.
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
    /// Three star copies half a second apart, each parented to the object named Canvas with local
    /// values kept, then the next arrow after one second.
    /// </summary>
    private IEnumerator InstantiateThreeStars()
    {
        // left star
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);

        // middle star
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);

        // right star
        Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0, 0, 50));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1.0f);

        // set next arrow
        nextArrow.SetActive(true);
    }

    /// <summary>
    /// Left and middle stars only, then the next arrow.
    /// </summary>
    private IEnumerator InstantiateTwoStars()
    {
        // left star
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);

        // middle star
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1.0f);

        // set next arrow
        nextArrow.SetActive(true);
    }

    /// <summary>
    /// Middle star only, then the next arrow.
    /// </summary>
    private IEnumerator InstantiateOneStars()
    {
        // middle star
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1.0f);

        // set next arrow
        nextArrow.SetActive(true);
    }

    private void CheckCurrentScreenOrientation()
    {
        // Checked every frame, including after a result. Each match sets the items Animator's
        // State integer to 1 again, which needs an Animator on items.
        if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
        {
            items.GetComponent<Animator>().SetInteger("State", 1);

            itemsAreSpilled = true;
        }
    }

    private void PrintStopwatchValue()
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
        // Shows the interstitial ad, then loads a fixed build index as the hint scene.
        adController.ShowInterestialAd();

        SceneManager.LoadScene(29);
    }

    public void NextScene()
    {
        // Loads a fixed build index as the next level.
        SceneManager.LoadScene(30);
    }
}
