/*
 * Runs a timed shape-choice puzzle: the Stopwatch coroutine lowers stopwatchValue once a second,
 * ShapeTouchController reports touches through SetShapeTouched, and Update turns correctTouch and
 * the seconds left into a single result. A correct touch earns three, two or one stars, shown in
 * turn before the next arrow; a wrong touch or timeout plays the wrong sound and shows the reload
 * arrow. Both outcomes set stopStopWatch to freeze the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene41 : MonoBehaviour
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
    public AdController adController;
    /// <summary>
    /// Set to 1 when a result is shown; Update runs every frame, so this guard keeps the stars or
    /// the wrong sound from starting again each frame.
    /// </summary>
    private int appearComponentsCounter = 0;
    private bool stopStopWatch;
    /// <summary>
    /// 0 before any touch, 1 after Shape Option 3, 2 after any other shape; written by
    /// SetShapeTouched.
    /// </summary>
    private int correctTouch = 0;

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
        // The iteration count is fixed from the starting value, so with 30 the coroutine ends
        // after 30 one-second waits whether or not it was stopped part way.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (!stopStopWatch)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1);
                // Rechecked after the wait so a result reached during that second freezes the
                // displayed value instead of losing one more second.
                if (!stopStopWatch) stopwatchValue--;
                PrintStopwatchValue();
            }
            else
            {
                idleStopwatchClock.SetActive(true);
                hint.SetActive(false);
                animatedStopwatchClock.SetActive(false);
                yield return new WaitForSeconds(1);
            }            
        }
    }

    private void Update()
    {
        // Tested in order: a correct touch with 20 to 30 seconds left earns three stars, 10 to 19
        // two, 1 to 9 one; e.g. a correct touch at 15 seconds starts InstantiateTwoStars.
        if ((correctTouch == 1) && (stopwatchValue >= 20 && stopwatchValue <= 30))
        {
            if(appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateThreeStars());
                questionText.SetActive(false);
                stopStopWatch = true;
                appearComponentsCounter++;

            }
        }
        else if ((correctTouch == 1) && (stopwatchValue >= 10 && stopwatchValue < 20))
        {
            if(appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateTwoStars());
                questionText.SetActive(false);
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if ((correctTouch == 1) && (stopwatchValue > 0 && stopwatchValue < 10))
        {
            if(appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateOneStars());
                questionText.SetActive(false);
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if ((stopwatchValue == 0) || correctTouch == 2)
        {
            // Reached on timeout or a wrong touch; these three lines sit outside the guard and are
            // reapplied each frame, while the sound and reload arrow appear only once.
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
            hint.SetActive(false);
            if(appearComponentsCounter == 0)
            {
                Instantiate(wrongSound, transform.position, Quaternion.identity); 
                questionText.SetActive(false);
                reloadArrow.SetActive(true);
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
    }

    private IEnumerator InstantiateThreeStars()
    {
        // Each copy is parented to the object named Canvas with worldPositionStays false, and the
        // half-second waits let the stars appear one after another before the next arrow.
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

    public void SetShapeTouched(string shapeTouchedName)
    {
        // A later call still changes correctTouch, but once a result is shown the counter stops it
        // from being replaced.
        if (shapeTouchedName == "Shape Option 3")
            correctTouch = 1;
        else
            correctTouch = 2;
    }

    public int GetCorrectTouch()
    {
        return correctTouch;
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
        // Calls ShowInterestialAd, then loads build index 46.
        adController.ShowInterestialAd();
        SceneManager.LoadScene(46);
    }

    public void NextScene()
    {
        SceneManager.LoadScene(47);
    }
}
