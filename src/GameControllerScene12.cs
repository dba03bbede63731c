using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;  // To work with UI Elements

/// <summary>
/// Controls one timed matching level: counts the stopwatch down, watches card touches and shows
/// either stars with a next arrow or a retry arrow.
/// </summary>
public class GameControllerScene12 : MonoBehaviour
{
    public Text stopwatchValueText; // Link to the stopwatch value
    public int stopwatchValue; // Stopwatch start value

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

    private int appearComponentsCounter = 0;

    private bool stopStopWatch = false;

    // Variables of touched elements
    private int cabbageTouchedElement = 0;
    private int carrotTouchedElement = 0;
    private int halfAppleTouchedElement = 0;

    private int correctTouch = 0;

    // Start
    void Start()
    {
        // Save progress
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex - 1 );

        adController.InitAdmob();

        // Start music
        gameObject.GetComponent<AudioSource>().Play();

        // Print stopwatch start value
        stopwatchValueText.text = stopwatchValue.ToString();

        // Call stopwatch
        StartCoroutine(Stopwatch());
    }

    // Stopwatch
    IEnumerator Stopwatch()
    {
        // The loop runs once per starting second; while stopped it still spends a second per pass,
        // so the coroutine ends at most stopwatchValue seconds after Start.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            // Checked each pass and again after the wait, so a finish freezes the count at once.
            if (stopStopWatch == false)
            {
                // Set an animated version of the stopwatch.
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1);
                // Decrements the public field itself, which Update reads as the time left, e.g. 30
                // at start becomes 29 after one second.
                if (stopStopWatch == false) stopwatchValue--;
                PrintStopwatchValue();
            }
            else
            {
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);
                yield return new WaitForSeconds(1);
            }
        }
    }

    // Update
    void Update()
    {
        // Check if the correct answer has been given.
        if (correctTouch == 1 && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            // The counter makes the result branch run once, even though Update keeps matching the
            // same condition every frame.
            if (appearComponentsCounter == 0)
            {
                // Three stars need 20 to 30 seconds left; a start value above 30 gives no stars
                // until the count falls to 30.
                StartCoroutine(InstantiateThreeStars());
                // Freezes the countdown so a late tick cannot move the result into another band.
                stopStopWatch = true;
                appearComponentsCounter++;
                questionText.SetActive(false);
            }
        }
        else if (correctTouch == 1 && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateTwoStars());
                stopStopWatch = true;
                appearComponentsCounter++;
                questionText.SetActive(false);
            }
        }
        else if (correctTouch == 1 && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateOneStars());
                stopStopWatch = true;
                appearComponentsCounter++;
                questionText.SetActive(false);
            }
        }
        // Check if you have given the wrong answer.
        else if (stopwatchValue == 0 || correctTouch == 2)
        {
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
            questionText.SetActive(false);

            if (appearComponentsCounter == 0)
            {
                // Instantiate the wrong answer jingle.
                Instantiate(wrongSound, transform.position, Quaternion.identity);

                // Set the reboot arrow to active
                reloadArrow.SetActive(true);

                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
    }

    IEnumerator InstantiateThreeStars()
    {
        // Instantiate first star.
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 50.0f));
        // The copy is parented under the object named "Canvas" so the UI image renders; false
        // keeps its local values rather than its world position.
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        // The half second pauses make the stars appear one after another before the next arrow.
        yield return new WaitForSeconds(0.5f);

        // Instantiate second star.
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 20.0f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);

        // Instantiate third star.
        Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 50.0f));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1.0f);

        // Show next arrow.
        nextArrow.SetActive(true);
    }

    IEnumerator InstantiateTwoStars()
    {
        // Instantiate first star.
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 50.0f));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);

        // Instantiate second star.
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 20.0f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1.0f);

        // Show next arrow.
        nextArrow.SetActive(true);
    }

    IEnumerator InstantiateOneStars()
    {
        // Instantiate first star.
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 20.0f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1.0f);

        // Show next arrow.
        nextArrow.SetActive(true);
    }

    // Get variables from CardTouchController

    public int GetCorrectTouch()
    {
        // Zero while playing, 1 after a full match, 2 after a wrong pair; card controllers read it
        // to ignore touches after a mistake.
        return correctTouch;
    }

    // Set variable of touched elements

    public void SetCabbageTouchedElement()
    {
        cabbageTouchedElement++;
        touchCheck();
    }

    public void SetCarrotTouchedElement()
    {
        carrotTouchedElement++;
        touchCheck();
    }

    public void SetHalfAppleTouchedElement()
    {
        halfAppleTouchedElement++;
        touchCheck();
    }

    /// <summary>
    /// Each card type has two cards, so its counter goes 0, 1, 2.
    /// </summary>
    void touchCheck()
    {
        // Check to see if flashcards of a different type have been touched
        if (cabbageTouchedElement == 1 && carrotTouchedElement == 1 || cabbageTouchedElement == 1 && halfAppleTouchedElement ==1 || carrotTouchedElement == 1 && halfAppleTouchedElement == 1)
        {
            correctTouch = 2;
        }
        // Check to see if all flashcards of each type have been touched
        else if (cabbageTouchedElement == 2 && carrotTouchedElement == 2 && halfAppleTouchedElement == 2)
        {
            correctTouch = 1;
        }
    }

    // Print stopwatch value
    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    // Functions related to buttons
    public void ReloadScene()
    {
        // Scene indices are fixed build indices, so reordering the build scene list changes which
        // level these buttons load.
        SceneManager.LoadScene(30);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void NextScene()
    {
        SceneManager.LoadScene(32);
    }
}
