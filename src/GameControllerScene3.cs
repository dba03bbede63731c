/*
 * Grades a timed drag level. Stopwatch ticks stopwatchValue down each second while Update watches
 * the flag that SetRecieveSpaceshattle raises from a trigger. If the flag is up with time left,
 * the alien and spaceshattle lose their DragController, the watch freezes and one to three stars
 * appear by the seconds remaining. At zero, the same components are removed and a reload arrow and
 * a wrong sound appear. appearComponentsCounter makes each outcome's spawning happen once. The
 * other public methods reload, quit, show an ad before loading a fixed level, or advance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene3 : MonoBehaviour
{
    public Text stopwatchValueText;
    /// <summary>
    /// Seconds left, set in the Inspector. Stopwatch lowers it and Update reads it every frame to
    /// choose a tier.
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
    public GameObject questionText;
    public GameObject wrongSound;
    public GameObject alien;
    public GameObject spaceshattle;
    public AdController adController;

    /// <summary>
    /// 0 until a result has been shown, then 1, so the spawning in Update happens once.
    /// </summary>
    private int appearComponentsCounter = 0;
    /// <summary>
    /// Freezes the countdown once Update has chosen a result.
    /// </summary>
    private bool stopStopWatch;
    /// <summary>
    /// Latched true by SetRecieveSpaceshattle and never reset here.
    /// </summary>
    private bool recieveSpaceshattle;

    void Start()
    {
        // Stores this level's build index in PlayerPrefs under "LevelReached".
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);
        adController.InitAdmob();

        gameObject.GetComponent<AudioSource>().Play();

        stopwatchValueText.text = stopwatchValue.ToString();
        // Starts the countdown after the initial value has been written to the text.
        StartCoroutine(Stopwatch());
    }

    IEnumerator Stopwatch()
    {
        // One iteration per starting second, for example 30 for a start of 30. After freezing, it
        // idles through the rest with the idle clock and the hint hidden.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (stopStopWatch == false)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1);
                // Checked again after the one-second wait, because Update may have frozen the
                // watch during it.
                if (stopStopWatch == false) stopwatchValue--;
                PrintStopwatchValue();
            }
            else
            {
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);
                hint.SetActive(false);
                yield return new WaitForSeconds(1);
            }
        }
    }

    void Update()
    {
        // Checked in order: 20–30 gives three stars, 10–19 two, 1–9 one. For example, a delivery
        // with 8 seconds left reaches the third branch. Above 30, no branch matches, so grading
        // waits until the count falls to 30.
        if (recieveSpaceshattle == true && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                DestroyAlienMovement();
                DestroySpaceshattleMovement();
                StartCoroutine(InstantiateThreeStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
                questionText.SetActive(false);
            }
        }
        else if (recieveSpaceshattle == true && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                DestroyAlienMovement();
                DestroySpaceshattleMovement();
                StartCoroutine(InstantiateTwoStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
                questionText.SetActive(false);
            }
        }
        else if (recieveSpaceshattle == true && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                DestroyAlienMovement();
                DestroySpaceshattleMovement();
                StartCoroutine(InstantiateOneStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
                questionText.SetActive(false);
            }
        }
        else if (stopwatchValue == 0)
        {
            // Unlike the success branches, these removals and UI toggles sit outside the counter
            // guard and repeat every frame while the value is 0.
            DestroyAlienMovement();
            DestroySpaceshattleMovement();
            hint.SetActive(false);
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
            questionText.SetActive(false);

            if (appearComponentsCounter == 0)
            {
                // Only the sound, the reload arrow and the freeze are limited to one run.
                Instantiate(wrongSound, transform.position, Quaternion.identity);
                reloadArrow.SetActive(true);
                stopStopWatch = true;
                appearComponentsCounter += 1;
            } 
        }
    }

    /// <summary>
    /// Spawns three stars half a second apart, then shows the next arrow a second later.
    /// </summary>
    IEnumerator InstantiateThreeStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0f, 0f, 50f));
        // Keeps local values on reparenting, so the template's world position becomes the copy's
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
    /// Two stars (left, then middle after 0.5 s), then the arrow after one second.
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
    /// Middle star alone, then the arrow one second later.
    /// </summary>
    IEnumerator InstantiateOneStars()
    {

        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1);
        nextArrow.SetActive(true);
    }
    
    /// <summary>
    /// Only raises the flag; the result is decided on the next Update.
    /// </summary>
    public void SetRecieveSpaceshattle()
    {
        recieveSpaceshattle = true;
    }

    /// <summary>
    /// Removes the alien's DragController component.
    /// </summary>
    void DestroyAlienMovement()
    {
        Destroy(alien.GetComponent<DragController>());
    }

    /// <summary>
    /// Removes the spaceshattle's DragController component.
    /// </summary>
    void DestroySpaceshattleMovement()
    {
        Destroy(spaceshattle.GetComponent<DragController>());
    }

    void PrintStopwatchValue()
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

    /// <summary>
    /// Shows the interstitial ad, then loads build index 3.
    /// </summary>
    public void MakeHint()
    {
        adController.ShowInterestialAd();
        SceneManager.LoadScene(3);
    }

    /// <summary>
    /// Loads the fixed build index 4.
    /// </summary>
    public void NextScene()
    {
        SceneManager.LoadScene(4);
    }
}
