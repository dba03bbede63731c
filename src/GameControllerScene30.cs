/*
 * Grades a timed naming question. Stopwatch counts stopwatchValue down each second, and NameHub,
 * fed by clicked objects, raises a correct or an incorrect flag. Update turns a correct name with
 * time left into one to three stars and a frozen watch, and a wrong name or a zero count into a
 * reload arrow and a wrong sound. appearComponentsCounter keeps either result from spawning twice.
 * Reload and next-level loads use fixed build indices.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene30 : MonoBehaviour
{
    public Text stopwatchValueText;
    /// <summary>
    /// Seconds left. It is set in the Inspector, decremented by Stopwatch and read by Update every
    /// frame.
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
    /// Set to 1 by the first outcome, so no branch spawns anything again.
    /// </summary>
    private int appearComponentsCounter = 0;
    /// <summary>
    /// Raised by Update once a result is chosen, which stops the countdown.
    /// </summary>
    private bool stopStopWatch;
    /// <summary>
    /// Both name flags only ever become true in this class.
    /// </summary>
    private bool correctNameTouched;
    private bool incorrectNameTouched;

    void Start()
    {
        // Saves this level's build index in PlayerPrefs as "LevelReached".
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);
        adController.InitAdmob();

        gameObject.GetComponent<AudioSource>().Play();

        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    IEnumerator Stopwatch()
    {
        // Loops once per starting second, so 30 yields 30 iterations. When frozen, it only swaps
        // to the idle clock, since this level has no hint object.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (stopStopWatch == false)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1);
                // Checked again because Update may freeze the watch during the wait. This keeps
                // the graded value fixed.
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

    void Update()
    {
        // Tiers in order: 20–30 gives three stars, 10–19 two, 1–9 one. A correct name with 27 left
        // gives three stars. Above 30, no branch matches until the count reaches 30.
        if (correctNameTouched == true && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);
                StartCoroutine(InstantiateThreeStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
        else if (correctNameTouched == true && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);
                StartCoroutine(InstantiateTwoStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
        else if (correctNameTouched == true && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);
                StartCoroutine(InstantiateOneStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
        else if (stopwatchValue == 0 || incorrectNameTouched == true)
        {
            // Timeout or a wrong name, reached only when no correct branch matched. These three
            // lines repeat every frame; the guarded block runs once.
            questionText.SetActive(false);
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);

            if (appearComponentsCounter == 0)
            {
                Instantiate(wrongSound, transform.position, Quaternion.identity);
                reloadArrow.SetActive(true);
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
    }

    /// <summary>
    /// Shows three stars half a second apart, then the next arrow after one more second.
    /// </summary>
    IEnumerator InstantiateThreeStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0f, 0f, 50f));
        // The false argument keeps local values, so the template's world position becomes the
        // local position under "Canvas".
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);
        Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0f, 0f, 50f));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1);
        nextArrow.SetActive(true);
    }

    /// <summary>
    /// Left star, then middle star after 0.5 s, then the arrow after 1 s.
    /// </summary>
    IEnumerator InstantiateTwoStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0f, 0f, 50f));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1);
        nextArrow.SetActive(true);
    }

    /// <summary>
    /// Middle star only, then the arrow after one second.
    /// </summary>
    IEnumerator InstantiateOneStars()
    {

        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1);
        nextArrow.SetActive(true);
    }

    /// <summary>
    /// Exact, case-sensitive comparison with "Richard"; any other string sets the incorrect flag.
    /// If both flags end up set, Update checks the correct one first.
    /// </summary>
    public void NameHub(string recievedNameValue)
    {
        if(recievedNameValue == "Richard")
        {
            correctNameTouched = true;
        }
        else
        {
            incorrectNameTouched = true;
        }
    }

    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    /// <summary>
    /// Loads the fixed build index 32 (31 + 1), not the active scene's index.
    /// </summary>
    public void ReloadScene()
    {
        SceneManager.LoadScene(31 + 1);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    /// <summary>
    /// Loads the fixed build index 35 (34 + 1).
    /// </summary>
    public void NextScene()
    {
        SceneManager.LoadScene(34 + 1);
    }
}
