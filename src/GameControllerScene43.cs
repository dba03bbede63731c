/*
 * Runs a timed touch puzzle: the Stopwatch coroutine lowers stopwatchValue once a second,
 * DetectTextTouchController reports the touched object's name through SetCorrectTouch, and Update
 * grades the result once. A correct touch earns three, two or one stars depending on seconds left,
 * then the next arrow; a wrong touch or an expired timer plays the wrong sound and shows the
 * reload arrow. Setting stopStopWatch halts the count, and appearComponentsCounter limits the
 * result to a single showing. ReloadScene and NextScene load fixed build indices.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene43 : MonoBehaviour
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
    /// <summary>
    /// Becomes 1 as soon as any result is shown, so the per-frame Update cannot start the stars or
    /// the wrong sound twice.
    /// </summary>
    private int appearComponentsCounter = 0;
    private bool stopStopWatch;
    /// <summary>
    /// 0 before any touch, 1 for the object named Red, 2 for any other name.
    /// </summary>
    private int correctTouch=0;

    void Start()
    {
        // Stores the build index minus one under LevelReached; e.g. a scene at index 56 saves 55.
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex-1);

        adController.InitAdmob();

        gameObject.GetComponent<AudioSource>().Play();
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    IEnumerator Stopwatch()
    {
        // Runs as many times as the starting value, e.g. 20 seconds gives 20 iterations, including
        // the idle ones after the count is stopped.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (!stopStopWatch)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1);
                // Checked again after the one-second wait so a touch made during it keeps the
                // value the player saw.
                if (!stopStopWatch) stopwatchValue--;
                PrintStopwatchValue();
            }
            else
            {
                // After stopping, each remaining iteration just keeps the idle clock up for
                // another second.
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);
                yield return new WaitForSeconds(1);
            }            
        }
    }

    private void Update()
    {
        // Branches are tried in order: correct with 20 to 30 seconds left gives three stars, 10 to
        // 19 two, 1 to 9 one; e.g. a correct touch with 8 seconds left starts InstantiateOneStars.
        if((correctTouch == 1) && (stopwatchValue >= 20 && stopwatchValue <= 30))
        {
            if(appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateThreeStars());
                questionText.SetActive(false);
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if((correctTouch == 1) && (stopwatchValue >= 10 && stopwatchValue < 20))
        {
            if(appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateTwoStars());
                questionText.SetActive(false);
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if((correctTouch == 1) && (stopwatchValue > 0 && stopwatchValue < 10))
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
            // Timeout or a wrong touch; the clock lines repeat every frame, but the sound, the
            // hidden question and the reload arrow happen once.
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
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
        // Copies are placed under the object named Canvas, keeping local layout, with half-second
        // gaps before the next arrow.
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

    public void SetCorrectTouch(string incomeNameValue)
    {
        // Only an exact, case-sensitive match with "Red" counts as correct.
        if (incomeNameValue == "Red")
            correctTouch = 1;
        else
            correctTouch = 2;
    }

    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    public void ReloadScene()
    {
        // Loads fixed build index 55 rather than reading the active scene's index.
        SceneManager.LoadScene(55);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void NextScene()
    {
        SceneManager.LoadScene(57);
    }
}
