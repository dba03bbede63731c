/*
 * Runs a timed round: a one-second stopwatch coroutine counts stopwatchValue down while drop
 * targets report each correct or wrong placement through IncrementCorrectCounter. Update compares
 * the count with the time left on every frame. Four correct placements award one to three stars
 * according to the seconds remaining, while a wrong placement or the clock reaching zero shows the
 * reload arrow instead. appearComponentsCounter makes either outcome fire once, and stopStopWatch
 * freezes the countdown after it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControllerScene45 : MonoBehaviour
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

    private int appearComponentsCounter;
    private bool stopStopWatch;
    private int correctCounter;

    // Start is called before the first frame update
    void Start()
    {
        // Stores the build index one below this scene's as the reached level.
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex - 1);
        adController.InitAdmob();
        GetComponent<AudioSource>().Play();
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    /// <summary>
    /// Runs once per starting second; after stopStopWatch is set, it spends the remaining
    /// iterations in the idle state without counting.
    /// </summary>
    IEnumerator Stopwatch()
    {
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (stopStopWatch == false)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1f);
                // Checked again after the wait, so a result reached during that second does not
                // cost a further second of score.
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
        // Bands of remaining seconds: 20 to 30 gives three stars, 10 to 19 two, and 1 to 9 one;
        // for example, finishing with 14 left starts InstantiateTwoStars.
        if (correctCounter == 4 && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            // Update runs every frame, so this guard keeps the stars from being spawned again.
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateThreeStars());
                questionText.SetActive(false);
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }

        else if (correctCounter == 4 && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateTwoStars());
                questionText.SetActive(false);
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }

        else if (correctCounter == 4 && (stopwatchValue > 0 && stopwatchValue < 10))
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateOneStars());
                questionText.SetActive(false);
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }

        else if (stopwatchValue == 0 || correctCounter == 5)
        {
            // Reached when time runs out or a wrong placement has set the counter to 5; the clock
            // icons are reset on every frame here, the rest only once.
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
            if (appearComponentsCounter == 0)
            {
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
        // Passing false keeps the star's local values, so its spawn position is taken relative to
        // the Canvas.
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        // The waits stagger the stars half a second apart before the next arrow appears.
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

    public void IncrementCorrectCounter(bool incomeValue)
    {
        if (incomeValue == true)
        {
            correctCounter++;
        }
        else if (incomeValue == false)
        {
            // 5 is the value Update treats as a failure.
            correctCounter = 5;
        }
    }

    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    public void ReloadScene()
    {
        // Reload and next use fixed build indices, 49 and 51, not ones read from the active scene.
        SceneManager.LoadScene(49);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void NextScene()
    {
        SceneManager.LoadScene(51);
    }
}
