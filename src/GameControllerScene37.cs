/*
 * Runs a timed round where nine circles named One to Nine must be touched in order.
 * SetNumberTouched advances numberTouched when the expected name arrives and otherwise sets
 * incorrectTouch, which the touch scripts read through GetIncorrectTouch. A coroutine counts
 * stopwatchValue down each second while stopStopWatch is false, and Update, once a result exists,
 * either grades by time left into one to three stars or plays the wrong sound and shows the reload
 * arrow, stopping the clock. appearComponentsCounter makes that result fire only once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene37 : MonoBehaviour
{
    public Text stopwatchValueText;
    /// <summary>
    /// Starting seconds from the inspector, counted down by Stopwatch and read by Update for
    /// grading and timeout.
    /// </summary>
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

    private int appearComponentsCounter;
    /// <summary>
    /// Set by Update when a result appears; Stopwatch reads it to freeze the count.
    /// </summary>
    private bool stopStopWatch;
    /// <summary>
    /// Progress through the sequence, from 0 to 9; reaching 9 completes it.
    /// </summary>
    private int numberTouched;
    /// <summary>
    /// Set by any out-of-order name and not reset here; it loses the round and makes the circles
    /// ignore further clicks.
    /// </summary>
    private bool incorrectTouch;

    // Start is called before the first frame update
    void Start()
    {
        // Saves the build index one below the active scene under LevelReached.
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex - 1);

        adController.InitAdmob();
        gameObject.GetComponent<AudioSource>().Play();

        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    IEnumerator Stopwatch()
    {
        // Runs stopwatchValue passes of one second each; frozen passes only switch the clock to
        // idle, so the loop still ends after the starting number of seconds.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (!stopStopWatch)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);

                yield return new WaitForSeconds(1f);

                // A result shown during this wait keeps the second, so the stars match the time at
                // the moment of finishing.
                if (!stopStopWatch) stopwatchValue -= 1;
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

    // Update is called once per frame
    void Update()
    {
        // E.g. a start of 30 with completion after 12 seconds leaves 18, which misses this range
        // and matches the two-star branch below.
        if (numberTouched == 9 && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);
                StartCoroutine(InstantiateThreeStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
        else if (numberTouched == 9 && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);
                StartCoroutine(InstantiateTwoStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
        else if (numberTouched == 9 && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);
                StartCoroutine(InstantiateOneStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
        else if (stopwatchValue == 0 || incorrectTouch == true)
        {
            questionText.SetActive(false);
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
            if (appearComponentsCounter == 0)
            {
                Instantiate(wrongSound, transform.position, Quaternion.identity);
                reloadArrow.SetActive(true);
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }

    }

    /// <summary>
    /// Stars are copied one after another with fixed tilts and parented under Canvas keeping local
    /// values; the next arrow follows a second after the last.
    /// </summary>
    IEnumerator InstantiateThreeStars()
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

    IEnumerator InstantiateOneStars()
    {
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1f);
        nextArrow.SetActive(true);
    }

    /// <summary>
    /// Each name is accepted only at its own position, so Nine needs count 8. Example: One, Two,
    /// Three, then Three again fails every condition and sets incorrectTouch, while the count stays
    /// 3.
    /// </summary>
    public void SetNumberTouched(string recievedNumberValue)
    {
        if (recievedNumberValue == "One" && numberTouched == 0)
        {
            numberTouched += 1;
        }
        else if (recievedNumberValue == "Two" && numberTouched == 1)
        {
            numberTouched += 1;
        }
        else if (recievedNumberValue == "Three" && numberTouched == 2)
        {
            numberTouched += 1;
        }
        else if (recievedNumberValue == "Four" && numberTouched == 3)
        {
            numberTouched += 1;
        }
        else if (recievedNumberValue == "Five" && numberTouched == 4)
        {
            numberTouched += 1;
        }
        else if (recievedNumberValue == "Six" && numberTouched == 5)
        {
            numberTouched += 1;
        }
        else if (recievedNumberValue == "Seven" && numberTouched == 6)
        {
            numberTouched += 1;
        }
        else if (recievedNumberValue == "Eight" && numberTouched == 7)
        {
            numberTouched += 1;
        }
        else if (recievedNumberValue == "Nine" && numberTouched == 8)
        {
            numberTouched += 1;
        }
        else
        {
            incorrectTouch = true;
        }
    }

    /// <summary>
    /// Read by each circle before it reports and destroys itself.
    /// </summary>
    public bool GetIncorrectTouch()
    {
        return incorrectTouch;
    }

    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    /// <summary>
    /// Reload and next load fixed indices 41 and 43, not ones derived from the active scene.
    /// </summary>
    public void ReloadScene()
    {
        SceneManager.LoadScene(41);
    }

    public void QuitGame()
    {
        Application.Quit();
    }
    public void NextScene()
    {
        SceneManager.LoadScene(43);
    }
}
