/*
 * Runs a timed level with one way to win. SetSuccess, called when the basketball reaches its
 * trigger, earns three stars, while the timer reaching 0 first shows the failure sound and reload
 * arrow. Either outcome freezes the Stopwatch coroutine and removes the DragController from the
 * scissors. While paused, the coroutine also hides the hint. MakeHint shows an ad through
 * adController and then loads another scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class GameControllerScene17 : MonoBehaviour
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
    public GameObject scissors;
    public AdController adController;

    /// <summary>
    /// Stays 0 until an outcome appears, so the guarded blocks in Update run at most once.
    /// </summary>
    private int appearComponentsCounter;
    private bool stopStopWatch;

    /// <summary>
    /// Set by SetSuccess and never cleared in this class.
    /// </summary>
    private bool success;

    // Start is called before the first frame update
    void Start()
    {
        // Stores the active build index itself as the reached level.
        PlayerPrefs.SetInt("LevelReached", (SceneManager.GetActiveScene().buildIndex));
        adController.InitAdmob();
        gameObject.GetComponent<AudioSource>().Play();
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    IEnumerator Stopwatch()
    {
        // The tick count is fixed from the starting value, so the loop ends after that many
        // seconds even if paused early.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (!stopStopWatch)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1);
                // Rechecked after the wait because Update may have stopped the timer during that
                // second.
                if (!stopStopWatch) stopwatchValue--;
                PrintStopwatchValue();
            }
            else
            {
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);
                // Each paused tick also hides the hint, so the hint disappears within a second of
                // any outcome.
                hint.SetActive(false);
                yield return new WaitForSeconds(1);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The band includes 0, so a success at the last tick beats the timeout branch. With a
        // start above 30, a recorded success waits until the count falls to 30, because the timer
        // keeps running until then.
        if (success && stopwatchValue >= 0 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateThreeStars());
                stopStopWatch = true;
                appearComponentsCounter++;
                questionText.SetActive(false);
                Destroy(scissors.GetComponent<DragController>());
            }
        }
        else if (stopwatchValue == 0)
        {
            // Runs every frame once time is out; only the sound, arrow, stop and component removal
            // are guarded.
            hint.SetActive(false);
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
            questionText.SetActive(false);
            if (appearComponentsCounter == 0)
            {
                Instantiate(wrongSound, transform.position, Quaternion.identity);
                reloadArrow.SetActive(true);
                stopStopWatch = true;
                appearComponentsCounter++;
                // Takes the DragController off the scissors in the failure case too, matching the
                // success branch.
                Destroy(scissors.GetComponent<DragController>());
            }
        }
    }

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
    public void SetSuccess()
    {
        success = true;
    }

    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    //----------------------------------------Scene Manager-------------------------------------
    public void ReloadScene()
    {
        // Reloads whatever scene is active by its build index.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void MakeHint()
    {
        // The ad is requested before the fixed build index is loaded.
        adController.ShowInterestialAd();
        SceneManager.LoadScene(23);
    }

    public void NextScene()
    {
        // Moves on to a fixed build index.
        SceneManager.LoadScene(24);
    }

    //------------------------------------------------------------------------------------------
}
