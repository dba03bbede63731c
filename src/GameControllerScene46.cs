/*
 * Runs a timed balloon round: a one-second stopwatch coroutine counts stopwatchValue down while
 * balloon taps report through IncrementCorrectTouch. Update checks the touch count against the
 * time left on every frame. Four correct taps award one to three stars according to the seconds
 * remaining, while a wrong tap or the clock reaching zero hides the balloon group and shows the
 * try-again text and reload arrow. appearComponentsCounter lets each outcome fire once, and
 * stopStopWatch freezes the countdown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControllerScene46 : MonoBehaviour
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
    public GameObject tryAgain;
    public GameObject ballonGroup;
    public AdController adController;

    private int appearComponentsCounter;
    private bool stopStopWatch;
    private int correctTouchCounter;

    // Start is called before the first frame update
    void Start()
    {
        // Stores this scene's own build index as the reached level.
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);
        adController.InitAdmob();
        GetComponent<AudioSource>().Play();
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    IEnumerator Stopwatch()
    {
        // Iterates once per starting second; once stopStopWatch is set, the remaining iterations
        // only keep the idle clock shown.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (stopStopWatch == false)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1f);
                // Checked again after the wait, so a finish during that second keeps its seconds
                // for the score.
                if (stopStopWatch == false) stopwatchValue -= 1;
                PrintStopwatchValue();
            }

            else if (stopStopWatch == true)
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
        // For example, four taps with 22 seconds left land here for three stars; 10 to 19 gives
        // two, and 1 to 9 gives one.
        if (correctTouchCounter == 4 && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            // Guards against Update spawning the outcome on every frame.
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateThreeStars());
                questionText.SetActive(false);
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }

        else if (correctTouchCounter == 4 && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateTwoStars());
                questionText.SetActive(false);
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }

        else if (correctTouchCounter == 4 && (stopwatchValue > 0 && stopwatchValue < 10))
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateOneStars());
                questionText.SetActive(false);
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }

        else if (stopwatchValue == 0 || correctTouchCounter == 5)
        {
            // Either the time ran out or a wrong tap set the counter to 5; the clock icons are
            // reset on every frame, the rest only once.
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
            if (appearComponentsCounter == 0)
            {
                // The failing tap may already have hidden the balloon group; hiding it here also
                // covers the timeout.
                ballonGroup.SetActive(false);
                tryAgain.SetActive(true);
                Instantiate(wrongSound, transform.position, Quaternion.identity);
                questionText.SetActive(false);
                reloadArrow.SetActive(true);
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
    }

    IEnumerator InstantiateThreeStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0f, 0f, 50f));
        // With worldPositionStays false, the star keeps its local values, so its spawn position is
        // read relative to the Canvas.
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);
        Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0f, 0f, 50f));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        // Stars appear half a second apart, and the next arrow appears a second after the last
        // one.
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
        // One star uses only the middle image.
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1f);
        nextArrow.SetActive(true);
    }

    public void IncrementCorrectTouch(bool incomeValue)
    {
        if (incomeValue == true)
        {
            correctTouchCounter++;
        }
        else
        {
            // Sets the failure value Update looks for, whatever touches were already counted.
            correctTouchCounter = 5;
        }
    }

    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    public void ReloadScene()
    {
        // Reloads whatever scene is active, so the round restarts from Start.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void NextScene()
    {
        // Moves on to the fixed build index 67.
        SceneManager.LoadScene(67);
    }
}
