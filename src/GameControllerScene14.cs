/*
 * Runs the timed eight-type round for scene 14, where a win needs sixteen touches, two per type,
 * each reported through a Set…TouchedElement call. touchCheck maps the eight counters onto
 * correctTouch, and Update combines it with the seconds left to pick stars or the failure ending.
 * The Stopwatch coroutine, started from Start, lowers stopwatchValue once a second and stops
 * lowering it when Update sets stopStopWatch. appearComponentsCounter keeps whichever ending comes
 * first from being repeated on later frames.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;  // To work with UI Elements

public class GameControllerScene14 : MonoBehaviour
{
    public Text stopwatchValueText; // Link to the stopwatch value
    public int stopwatchValue; // Stopwatch start value

    /// <summary>
    /// Copies are spawned from these star templates, and their positions are reused as local
    /// positions under Canvas.
    /// </summary>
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
    /// Each one-shot block in Update runs only while this is 0.
    /// </summary>
    private int appearComponentsCounter = 0;

    /// <summary>
    /// Read by Stopwatch before each pass and again after the wait.
    /// </summary>
    private bool stopStopWatch = false;

    // Variables of touched element
    private int lemonTouchedElement = 0;
    private int strawberryTouchedElement = 0;
    private int blackTomatoTouchedElement = 0;
    private int bananaTouchedElement = 0;
    private int cabbageTouchedElement = 0;
    /// <summary>
    /// Kept apart from bananaTouchedElement, so the two banana counters must each reach 2, and
    /// touching one of each is a mismatch.
    /// </summary>
    private int bananaOneTouchedElement = 0;
    private int citrusTouchedElement = 0;
    private int appleTouchedElement = 0;

    /// <summary>
    /// This is 0 while undecided, 1 when all eight types are paired, and 2 on a mismatch; once it
    /// is 2 the scene-14 card script ignores clicks.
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
        // Runs at most stopwatchValue one-second passes. A start value of 0 skips the loop, and
        // Update then ends the round at once as time up.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (stopStopWatch == false)
            {
                // Set an animated version of the stopwatch.
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1);
                // Rechecked after the wait so an ending inside this second leaves the shown value
                // unchanged, the same value Update already used for the rating.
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
        if (correctTouch == 1 && stopwatchValue >= 20 && stopwatchValue <= 40)
        {
            // Three stars span 20 to 40 seconds here; for example, a win at 25 runs
            // InstantiateThreeStars once and freezes the clock.
            if (appearComponentsCounter == 0)
            {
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
            // A win at 1 to 9 seconds gives one star; a win when the clock shows 0 falls through
            // to the failure branch below.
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
            // Runs every frame the failure condition holds, keeping the clock idle and the
            // question hidden; only the jingle and reload arrow are guarded.
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
            questionText.SetActive(false);

            if (appearComponentsCounter == 0)
            {
                // Instantiate the wrong answer jingle.
                Instantiate(wrongSound, transform.position, Quaternion.identity);

                // Set the reboot arrow to active
                reloadArrow.SetActive(true);
                
                // Stopping the clock also halts the countdown after a mismatch, so the displayed
                // time stays where the wrong card was picked.
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
    }

    IEnumerator InstantiateThreeStars()
    {
        // Instantiate first star.
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 50.0f));
        // SetParent with worldPositionStays false keeps the copy's position and 50-degree z
        // rotation as local values under Canvas.
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        // Half-second gaps make the stars appear one by one.
        yield return new WaitForSeconds(0.5f);

        // Instantiate second star.
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 20.0f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);

        // Instantiate third star.
        Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 50.0f));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        // The next arrow appears one second after the third star.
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
        // One star uses the middle template only, tilted 20 degrees.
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
    public void SetLemonTouchedElement()
    {
        // Every setter follows the same pattern: increment one counter, then call touchCheck so
        // correctTouch reflects the click immediately.
        lemonTouchedElement++;
        touchCheck();
    }

    public void SetStrawberryTouchedElement()
    {
        strawberryTouchedElement++;
        touchCheck();
    }

    public void SetBlackTomatoTouchedElement()
    {
        blackTomatoTouchedElement++;
        touchCheck();
    }

    public void SetBananaTouchedElement()
    {
        bananaTouchedElement++;
        touchCheck();
    }

    public void SetCabbageTouchedElement()
    {
        cabbageTouchedElement++;
        touchCheck();
    }

    public void SetBananaOneTouchedElement()
    {
        bananaOneTouchedElement++;
        touchCheck();
    }

    public void SetCitrusTouchedElement()
    {
        citrusTouchedElement++;
        touchCheck();
    }

    public void SetAppleTouchedElement()
    {
        appleTouchedElement++;
        touchCheck();
    }

    /// <summary>
    /// The first test lists all 28 pairs of the eight counters; any pair both at exactly 1 means
    /// two different types were each picked once. Example: lemon then apple sets both to 1 and
    /// correctTouch to 2.
    /// </summary>
    void touchCheck()
    {
        // Check to see if flashcards of a different type have been touched
        if (lemonTouchedElement == 1 && strawberryTouchedElement == 1 
            || lemonTouchedElement == 1 && blackTomatoTouchedElement == 1 
            || lemonTouchedElement == 1 && bananaTouchedElement == 1
            || lemonTouchedElement == 1 && cabbageTouchedElement == 1
            || lemonTouchedElement == 1 && bananaOneTouchedElement == 1
            || lemonTouchedElement == 1 && citrusTouchedElement == 1
            || lemonTouchedElement == 1 && appleTouchedElement == 1
            || strawberryTouchedElement == 1 && blackTomatoTouchedElement == 1
            || strawberryTouchedElement == 1 && bananaTouchedElement == 1
            || strawberryTouchedElement == 1 && cabbageTouchedElement == 1
            || strawberryTouchedElement == 1 && bananaOneTouchedElement == 1
            || strawberryTouchedElement == 1 && citrusTouchedElement == 1
            || strawberryTouchedElement == 1 && appleTouchedElement == 1
            || blackTomatoTouchedElement == 1 && bananaTouchedElement == 1
            || blackTomatoTouchedElement == 1 && cabbageTouchedElement == 1
            || blackTomatoTouchedElement == 1 && bananaOneTouchedElement == 1
            || blackTomatoTouchedElement == 1 && citrusTouchedElement == 1
            || blackTomatoTouchedElement == 1 && appleTouchedElement == 1
            || bananaTouchedElement == 1 && cabbageTouchedElement == 1
            || bananaTouchedElement == 1 && bananaOneTouchedElement == 1
            || bananaTouchedElement == 1 && citrusTouchedElement == 1
            || bananaTouchedElement == 1 && appleTouchedElement == 1
            || cabbageTouchedElement == 1 && bananaOneTouchedElement == 1
            || cabbageTouchedElement == 1 && citrusTouchedElement == 1
            || cabbageTouchedElement == 1 && appleTouchedElement == 1
            || bananaOneTouchedElement == 1 && citrusTouchedElement == 1
            || bananaOneTouchedElement == 1 && appleTouchedElement == 1
            || citrusTouchedElement == 1 && appleTouchedElement == 1)
        {
            // Once this is 2, Update shows the failure ending on its next frame, whatever the
            // seconds left.
            correctTouch = 2;
        }
        // Check to see if all flashcards of each type have been touched
        else if (lemonTouchedElement == 2 &&  strawberryTouchedElement == 2 
            && blackTomatoTouchedElement == 2 && bananaTouchedElement == 2
            && cabbageTouchedElement == 2 && bananaOneTouchedElement == 2
            && citrusTouchedElement == 2 && appleTouchedElement == 2)
        {
            // Reached only with all eight counters at 2, sixteen touches in total.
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
        // Reload and next load fixed build indices, so reordering the build settings changes their
        // targets.
        SceneManager.LoadScene(60);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void NextScene()
    {
        SceneManager.LoadScene(62);
    }
}
