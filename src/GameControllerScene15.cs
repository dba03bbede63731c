/*
 * Runs a timed level whose outcome comes from ten per-element touch counters. Start records
 * progress and launches the Stopwatch coroutine, which lowers stopwatchValue once per second until
 * stopStopWatch is set. Each public Set...TouchedElement method bumps one counter and calls
 * touchCheck, which writes correctTouch. Update reads correctTouch and stopwatchValue every frame.
 * On the first matching outcome it shows one to three stars or the failure sound and reload arrow,
 * then freezes the timer, and appearComponentsCounter keeps that outcome from running twice.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class GameControllerScene15 : MonoBehaviour
{
    public Text stopwatchValueText;
    /// <summary>
    /// Seconds left. Its starting value also fixes how many one-second ticks Stopwatch runs, and
    /// Update's star bands are measured against it.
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

    /// <summary>
    /// Stays 0 until Update shows an outcome and is 1 or more afterwards, so stars, sound and
    /// arrows are shown at most once.
    /// </summary>
    private int appearComponentsCounter;
    /// <summary>
    /// Set by Update when an outcome appears. Stopwatch then stops decrementing and shows the idle
    /// clock for its remaining ticks.
    /// </summary>
    private bool stopStopWatch;

    /// <summary>
    /// Touch counts per element, each raised only by its own Set method; touchCheck compares them
    /// against exactly 1 and exactly 2.
    /// </summary>
    private int halfAppleTouchedElement;
    private int cockroachTouchedElement;
    private int cherryTouchedElement;
    private int cabbageTouchedElement;
    private int carrotTouchedElement;
    private int strawberryTouchedElement;
    private int lemonTouchedElement;
    private int citrusTouchedElement;
    private int blackTomatoTouchedElement;
    private int appleTouchedElement;
    /// <summary>
    /// 0 while undecided, 2 when any two counters are both exactly 1, and 1 when all ten counters
    /// are exactly 2.
    /// </summary>
    private int correctTouch;


    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.SetInt("LevelReached", (SceneManager.GetActiveScene().buildIndex) - 1);
        adController.InitAdmob();
        // The AudioSource must sit on this same GameObject, or GetComponent returns null here.
        gameObject.GetComponent<AudioSource>().Play();
        // Shows the starting value at once, because Stopwatch first updates the text only after a
        // one-second wait.
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    IEnumerator Stopwatch()
    {
        // The loop count comes from the starting value, so the coroutine ends after that many
        // ticks even while paused. For example, a start of 60 gives 60 ticks whether or not the
        // timer was stopped at 45.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (!stopStopWatch)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1);
                // The flag is checked again after the wait because Update may have stopped the
                // timer during that second. Without this check, the shown time would drop once
                // more after the outcome appeared.
                if (!stopStopWatch) stopwatchValue--;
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

    // Update is called once per frame
    void Update()
    {
        // Three stars need correctTouch 1 with 40 to 60 seconds left. For example, finishing at 45
        // lands here, while finishing at 39 falls to the two-star band.
        if (correctTouch == 1 && stopwatchValue >= 40 && stopwatchValue <= 60)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateThreeStars());
                // Freezing the timer keeps stopwatchValue inside this band, so later frames keep
                // matching this branch but skip it through the counter guard.
                stopStopWatch = true;
                appearComponentsCounter++;
                questionText.SetActive(false);
            }
        }
        else if (correctTouch == 1 && stopwatchValue >= 10 && stopwatchValue < 40)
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
        else if (stopwatchValue == 0 || correctTouch == 2)
        {
            // These three lines run every frame while this condition holds, outside the guard;
            // only the sound, the arrow and the stop happen once.
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
            questionText.SetActive(false);
            if (appearComponentsCounter == 0)
            {
                Instantiate(wrongSound, transform.position, Quaternion.identity);
                reloadArrow.SetActive(true);
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
    }



    IEnumerator InstantiateThreeStars()
    {
        // Each star is a copy of a template Image tilted about Z, with copies appearing 0.5 s
        // apart and the next arrow 1 s after the last star.
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0f, 0f, 50f));
        // Passing false keeps the copy's position, rotation and scale values as local values under
        // the object named Canvas instead of keeping its world placement.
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

    /// <summary>
    /// Same steps as InstantiateThreeStars without the right star, so the next arrow appears after
    /// 1.5 s.
    /// </summary>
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

    /// <summary>
    /// Shows only the middle star, then the next arrow after 1 s.
    /// </summary>
    IEnumerator InstantiateOneStars()
    {
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1f);
        nextArrow.SetActive(true);
    }


    /// <summary>
    /// Lets other scripts read the current outcome code: 0, 1 or 2.
    /// </summary>
    public int GetCorrectTouch()
    {
        return correctTouch;
    }

    /// <summary>
    /// Each setter adds one touch and re-evaluates at once, so the order of calls across elements
    /// decides the result.
    /// </summary>
    public void SetHalfAppleTouchedElement()
    {
        halfAppleTouchedElement++;
        touchCheck();
    }

    public void SetCockroachTouchedElement()
    {
        cockroachTouchedElement++;
        touchCheck();
    }

    public void SetCherryTouchedElement()
    {
        cherryTouchedElement++;
        touchCheck();
    }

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

    public void SetStrawberryTouchedElement()
    {
        strawberryTouchedElement++;
        touchCheck();
    }

    public void SetLemonTouchedElement()
    {
        lemonTouchedElement++;
        touchCheck();
    }

    public void SetCitrusTouchedElement()
    {
        citrusTouchedElement++;
        touchCheck();
    }

    public void SetBlackTomatoTouchedElement()
    {
        blackTomatoTouchedElement++;
        touchCheck();
    }

    public void SetAppleTouchedElement()
    {
        appleTouchedElement++;
        touchCheck();
    }

    /// <summary>
    /// When neither test matches, correctTouch keeps its earlier value.
    /// </summary>
    private void touchCheck()
    {
        // Checks all 45 pairs of the ten counters and is true when any two different elements are
        // at exactly one touch at the same time. For example, cherry once then lemon once gives 1
        // and 1, so correctTouch becomes 2. Touching cherry twice first gives 2 and then 1, which
        // passes. Each element therefore needs its second touch before any other element gets its
        // first.
        if (halfAppleTouchedElement == 1 && cockroachTouchedElement == 1 || halfAppleTouchedElement == 1 && cherryTouchedElement == 1 ||
            halfAppleTouchedElement == 1 && cabbageTouchedElement == 1 || halfAppleTouchedElement == 1 && carrotTouchedElement == 1 ||
            halfAppleTouchedElement == 1 && strawberryTouchedElement == 1 || halfAppleTouchedElement == 1 && lemonTouchedElement == 1 ||
            halfAppleTouchedElement == 1 && citrusTouchedElement == 1 || halfAppleTouchedElement == 1 && blackTomatoTouchedElement == 1 ||
            halfAppleTouchedElement == 1 && appleTouchedElement == 1 || cockroachTouchedElement == 1 && cherryTouchedElement == 1 ||
            cockroachTouchedElement == 1 && cabbageTouchedElement == 1 || cockroachTouchedElement == 1 && carrotTouchedElement == 1 ||
            cockroachTouchedElement == 1 && strawberryTouchedElement == 1 || cockroachTouchedElement == 1 && lemonTouchedElement == 1 ||
            cockroachTouchedElement == 1 && citrusTouchedElement == 1 || cockroachTouchedElement == 1 && blackTomatoTouchedElement == 1 ||
            cockroachTouchedElement == 1 && appleTouchedElement == 1 || cherryTouchedElement == 1 && cabbageTouchedElement == 1 ||
            cherryTouchedElement == 1 && carrotTouchedElement == 1 || cherryTouchedElement == 1 && strawberryTouchedElement == 1 ||
            cherryTouchedElement == 1 && lemonTouchedElement == 1 || cherryTouchedElement == 1 && citrusTouchedElement == 1 ||
            cherryTouchedElement == 1 && blackTomatoTouchedElement == 1 || cherryTouchedElement == 1 && appleTouchedElement == 1 ||
            cabbageTouchedElement == 1 && carrotTouchedElement == 1 || cabbageTouchedElement == 1 && strawberryTouchedElement == 1 ||
            cabbageTouchedElement == 1 && lemonTouchedElement == 1 || cabbageTouchedElement == 1 && citrusTouchedElement == 1 ||
            cabbageTouchedElement == 1 && blackTomatoTouchedElement == 1 || cabbageTouchedElement == 1 && appleTouchedElement == 1 ||
            carrotTouchedElement == 1 && strawberryTouchedElement == 1 || carrotTouchedElement == 1 && lemonTouchedElement == 1 ||
            carrotTouchedElement == 1 && citrusTouchedElement == 1 || carrotTouchedElement == 1 && blackTomatoTouchedElement == 1 ||
            carrotTouchedElement == 1 && appleTouchedElement == 1 || strawberryTouchedElement == 1 && lemonTouchedElement == 1 ||
            strawberryTouchedElement == 1 && citrusTouchedElement == 1 || strawberryTouchedElement == 1 && blackTomatoTouchedElement == 1 ||
            strawberryTouchedElement == 1 && appleTouchedElement == 1 || lemonTouchedElement == 1 && citrusTouchedElement == 1 ||
            lemonTouchedElement == 1 && blackTomatoTouchedElement == 1 || lemonTouchedElement == 1 && appleTouchedElement == 1 ||
            citrusTouchedElement == 1 && blackTomatoTouchedElement == 1 || citrusTouchedElement == 1 && appleTouchedElement == 1 ||
            blackTomatoTouchedElement == 1 && appleTouchedElement == 1)
        {
            correctTouch = 2;
        }
        else if (halfAppleTouchedElement == 2 && cockroachTouchedElement == 2 && cherryTouchedElement == 2 && cabbageTouchedElement == 2 &&
            carrotTouchedElement == 2 && strawberryTouchedElement == 2 && lemonTouchedElement == 2 && citrusTouchedElement == 2 &&
            blackTomatoTouchedElement == 2 && appleTouchedElement == 2)
        {
            correctTouch = 1;
        }
    }


    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    //----------------------------------------Scene Manager-------------------------------------
    public void ReloadScene()
    {
        // Loads a fixed build index rather than the active scene's index.
        SceneManager.LoadScene(76);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void NextScene()
    {
        // Loads a fixed build index rather than one derived from the active scene.
        SceneManager.LoadScene(78);
    }

    //------------------------------------------------------------------------------------------
}
