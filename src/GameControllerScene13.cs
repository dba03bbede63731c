/*
 * Runs one timed card-matching round. Card scripts call the Set…TouchedElement methods, touchCheck
 * turns the four per-type counts into correctTouch, and Update reads that state with the seconds
 * left to choose an ending. Start saves progress, starts the music and launches the Stopwatch
 * coroutine, which lowers stopwatchValue once per second until stopStopWatch is set. A win shows
 * one to three stars and then the next arrow; a mismatch or an empty clock plays the wrong jingle
 * and shows the reload arrow.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;  // To work with UI Elements

public class GameControllerScene13 : MonoBehaviour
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

    /// <summary>
    /// Goes from 0 to 1 on the first ending; every one-shot block in Update tests it, so stars,
    /// jingle and arrows are created once, not every frame.
    /// </summary>
    private int appearComponentsCounter = 0;

    private bool stopStopWatch = false;

    // Variables of touched elements
    private int cockroachTouchedElement = 0;
    private int ananasTouchedElement = 0;
    private int cherryTouchedElement = 0;
    private int citrusTouchedElement = 0;

    /// <summary>
    /// This is 0 while undecided, 2 once two different types each have exactly one touch, and 1
    /// once every type has two. Card scripts stop accepting clicks when it is 2.
    /// </summary>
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
        // The loop count is fixed from the start value; after the round ends, the remaining passes
        // only keep the idle clock shown.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (stopStopWatch == false)
            {
                // Set an animated version of the stopwatch.
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1);
                // Tested again after the wait so an ending during this second freezes the display.
                // Example: a win while 17 is shown keeps 17, the value Update used to pick two
                // stars.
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
            if (appearComponentsCounter == 0)
            {
                // Stars follow the seconds left: 20 to 30 gives three, 10 to 19 two, 1 to 9 one; a
                // win with 12 left starts InstantiateTwoStars.
                StartCoroutine(InstantiateThreeStars());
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
            // This branch also takes a finished match when the clock has reached 0. The clock and
            // question lines run every frame it holds; only the block below is one-shot.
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

    /// <summary>
    /// Spawns left, middle and right star copies half a second apart, then shows the next arrow a
    /// second after the last, two seconds in all.
    /// </summary>
    IEnumerator InstantiateThreeStars()
    {
        // Instantiate first star.
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 50.0f));
        // With worldPositionStays false the copy keeps its transform values as local ones under
        // the object named Canvas; GameObject.Find returns null if no active object has that name.
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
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
        return correctTouch;
    }

    // Set variable of touched elements

    public void SetCockroachTouchedElement()
    {
        // Each setter re-evaluates at once, so correctTouch is already updated when the card's
        // click handler returns.
        cockroachTouchedElement++;
        touchCheck();
    }

    public void SetAnanasTouchedElement()
    {
        ananasTouchedElement++;
        touchCheck();
    }

    public void SetCherryTouchedElement()
    {
        cherryTouchedElement++;
        touchCheck();
    }

    public void SetCitrusTouchedElement()
    {
        citrusTouchedElement++;
        touchCheck();
    }

    /// <summary>
    /// Mismatch is tested first: any two types both at exactly 1 means two different cards were
    /// picked. Example: cockroach then cherry leaves both at 1, so correctTouch becomes 2; two
    /// cockroaches leave 2 and 0, which sets nothing.
    /// </summary>
    void touchCheck()
    {
        // Check to see if flashcards of a different type have been touched
        if (cockroachTouchedElement == 1 && ananasTouchedElement == 1 
            || cockroachTouchedElement == 1 && cherryTouchedElement == 1 
            || cockroachTouchedElement == 1 && citrusTouchedElement == 1 
            || ananasTouchedElement == 1 && cherryTouchedElement == 1
            || ananasTouchedElement == 1 && citrusTouchedElement == 1
            || cherryTouchedElement == 1 && citrusTouchedElement ==1 )
        {
            correctTouch = 2;
        }
        // Check to see if all flashcards of each type have been touched
        else if (cockroachTouchedElement == 2 && ananasTouchedElement == 2 && cherryTouchedElement == 2 && citrusTouchedElement ==2)
        {
            // Needs all four counters at 2, eight touches in total.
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
        // Both buttons load by fixed build index, so reordering the build settings changes which
        // scene they open.
        SceneManager.LoadScene(47);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void NextScene()
    {
        SceneManager.LoadScene(49);
    }
}
