/*
 * Runs a timed level that is won when the sun is dragged into DetectSunController's trigger, which
 * calls SetGreatBearAppeared. Stopwatch lowers stopwatchValue once per second from the Inspector
 * value. Update polls greatBearAppeared and stopwatchValue each frame. On the first matching frame
 * it removes the sun's DragController, shows stars or the time-out state, and sets stopStopWatch
 * so the count freezes. appearComponentsCounter keeps that result from repeating, and the button
 * handlers reload, quit, show an ad and open a hint scene, or load the next level.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControllerScene32 : MonoBehaviour
{
    // Main properties
    public Text stopwatchValueText;
    /// <summary>
    /// Seconds left; the Inspector value also sets how many one-second passes Stopwatch makes.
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

    public GameObject sun;

    public AdController adController;


    /// <summary>
    /// One-shot guard: Update shows a result only while this is zero, then increments it.
    /// </summary>
    private int appearComponentsCounter = 0;

    private bool stopStopWatch = false;

    /// <summary>
    /// Set by SetGreatBearAppeared and never cleared, so once the sun is in place every later frame
    /// counts as solved.
    /// </summary>
    private bool greatBearAppeared = false;

    void Start()
    {
        // Saves this scene's build index as LevelReached when the level starts.
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);

        adController.InitAdmob();
        
        gameObject.GetComponent<AudioSource>().Play();
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    private IEnumerator Stopwatch()
    {
        // One pass per starting second. Passes after stopStopWatch is set only keep the idle clock
        // showing and the hint hidden until the loop runs out.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (!stopStopWatch)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);

                yield return new WaitForSeconds(1.0f);

                // Rechecked after the one-second wait so that a solve during that second does not
                // cost a displayed second.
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
        // The sun reaching its trigger with 20 to 30 seconds left earns three stars, 10 to 19 two
        // and 1 to 9 one. For example, with 25 left the first branch runs.
        if (greatBearAppeared && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                // Dragging is removed before the stars appear, so the sun cannot be moved again
                // after the result.
                DestroySunDragController();
                questionText.SetActive(false);

                StartCoroutine(InstantiateThreeStars());

                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (greatBearAppeared && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                DestroySunDragController();
                questionText.SetActive(false);

                StartCoroutine(InstantiateTwoStars());

                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (greatBearAppeared && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                DestroySunDragController();
                questionText.SetActive(false);

                StartCoroutine(InstantiateOneStars());

                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (stopwatchValue == 0)
        {

            // == TIME END ==
            questionText.SetActive(false);
            // Time ran out; these UI changes repeat every frame while the value is 0. A win
            // freezes the value above zero, so this branch cannot follow a win.
            hint.SetActive(false);

            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);

            if (appearComponentsCounter == 0)
            {
                // Dragging is also disabled on time-out, so the player cannot solve the level
                // after losing and must use the reload arrow.
                DestroySunDragController();

                Instantiate(wrongSound, transform.position, Quaternion.identity);
                reloadArrow.SetActive(true);

                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
    }

    /// <summary>
    /// Reveals three star copies half a second apart, parents each to the object named Canvas with
    /// local values kept, then shows the next arrow after one second.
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
    /// Two stars, the left and middle ones, then the next arrow.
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
    /// Only the middle star, then the next arrow.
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

    /// <summary>
    /// Called from DetectSunController when an object named Sun enters its trigger.
    /// </summary>
    public void SetGreatBearAppeared()
    {
        greatBearAppeared = true;
    }

    /// <summary>
    /// Destroys only the DragController component, leaving the sun object visible in place.
    /// </summary>
    private void DestroySunDragController()
    {
        // sun can't be dragged anymore
        Destroy(sun.gameObject.GetComponent<DragController>());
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

        SceneManager.LoadScene(68);
    }

    public void NextScene()
    {
        // Loads a fixed build index as the next level.
        SceneManager.LoadScene(69);
    }
}
