/*
 * Runs a timed map-navigation level in which the player must enter seven movement names in the
 * exact order held in mapPattern before a per-second countdown reaches zero.
 * IncrementCorrectMovementCounter advances correctMovementCounter and moves the map pointer for
 * each matching move, or sets the counter to 8 on any mismatch. Update reads that counter and the
 * remaining seconds every frame. On the first frame an outcome holds, it either starts a
 * star-award coroutine chosen by the time left, or plays the wrong sound and shows the reload
 * arrow. The shared stopStopWatch flag then freezes the Stopwatch coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene49 : MonoBehaviour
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

    public GameObject mapPointer;
    public GameObject map;
    public GameObject mapState1;
    public GameObject mapState2;

    public AdController adController;



    /// <summary>
    /// Stays 0 until an outcome fires and is 1 afterwards; Update checks it so the one-shot work
    /// (coroutine start, sound, arrow) happens on a single frame even though its condition stays
    /// true on every later frame.
    /// </summary>
    private int appearComponentsCounter;
    /// <summary>
    /// Set by Update on a win or a loss; the Stopwatch coroutine reads it to stop decrementing and
    /// switch to the idle clock.
    /// </summary>
    private bool stopStopWatch;

    /// <summary>
    /// Number of moves matched so far, 0 to 7; the value 8 marks a wrong move, and Update reads it
    /// as a failure.
    /// </summary>
    private int correctMovementCounter;
    /// <summary>
    /// Expected move for each step, indexed by correctMovementCounter and compared with the
    /// caller's movementName by exact, case-sensitive string equality.
    /// </summary>
    private string[] mapPattern = new string[]
    {
        "Up Arrow", 		//1
        "Up Arrow", 		//2
        "Right Arrow", 	    //3
        "Up Arrow", 		//4
        "Right Arrow", 		//5
        "Right Arrow", 		//6
        "Up Arrow"			//7
    };






    // Use this for initialization
    void Start ()
	{
        // Records this scene's build index under LevelReached every time the level starts.
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);
        adController.InitAdmob();
        // Needs an AudioSource on the same GameObject; without one, GetComponent returns null and
        // the Play call throws.
        gameObject.GetComponent<AudioSource>().Play();
        stopwatchValueText.text = stopwatchValue.ToString();
        // The countdown runs on its own in this coroutine, while Update only reads stopwatchValue.
        StartCoroutine(Stopwatch());
    }






    IEnumerator Stopwatch()
    {
        // Runs once per starting second; the loop keeps going after stopStopWatch is set, just
        // idling one second per pass, so it ends at the same time either way.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (stopStopWatch == false)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);

                yield return new WaitForSeconds(1);

                // Rechecked after the wait so that a move which wins or fails during this second
                // does not cost one more second; with 15 shown and the seventh move arriving
                // mid-wait, the value stays 15 and the two-star tier is kept.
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






    // Update is called once per frame
    void Update ()
	{
        // Tiers by the seconds left when the seventh move lands: 20 to 30 gives three stars, 10 to
        // 19 gives two, and 1 to 9 gives one. For example, 12 seconds left picks the second
        // branch. Each tier also hides the question and stops the clock.
        if (correctMovementCounter == 7 && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);

                StartCoroutine(InstantiateThreeStars());
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (correctMovementCounter == 7 && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);

                StartCoroutine(InstantiateTwoStars());
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (correctMovementCounter == 7 && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);

                StartCoroutine(InstantiateOneStars());
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (stopwatchValue == 0 || correctMovementCounter == 8)
        {
            questionText.SetActive(false);

            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);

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
        // Copies the template image at its position with a 50-degree z tilt. SetParent with
        // worldPositionStays false keeps the copy's local values relative to the object found by
        // the name Canvas, so that object must exist in the scene.
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 50.0f));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);

        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 20.0f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);

        Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 50.0f));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1);

        // The next-level arrow appears only after the last star plus a one-second pause.
        nextArrow.SetActive(true);
    }
    IEnumerator InstantiateTwoStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 50.0f));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);

        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 20.0f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1);

        nextArrow.SetActive(true);
    }
    IEnumerator InstantiateOneStars()
    {
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 20.0f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1);

        nextArrow.SetActive(true);
    }







    /// <summary>
    /// Each branch accepts only the move expected for the current step, advances the counter and
    /// places the pointer at that step's fixed position. Steps 1, 2, 3 and 7 also switch which of
    /// map, mapState1 and mapState2 is visible.
    /// </summary>
    public void IncrementCorrectMovementCounter(string movementName)
    {
        if (correctMovementCounter == 0 && movementName == mapPattern[0])
        {
            correctMovementCounter++;

            mapPointer.transform.position = new Vector2(-3.833f, -2.690f);
            map.SetActive(false);
            mapState1.SetActive(true);
            mapState2.SetActive(false);
        }
        else if (correctMovementCounter == 1 && movementName == mapPattern[1])
        {
            correctMovementCounter++;

            mapPointer.transform.position = new Vector2(-3.818f, -1.753f);
            map.SetActive(false);
            mapState1.SetActive(false);
            mapState2.SetActive(true);
        }
        else if (correctMovementCounter == 2 && movementName == mapPattern[2])
        {
            correctMovementCounter++;

            mapPointer.transform.position = new Vector2(-3.180f, -1.740f);
            map.SetActive(false);
            mapState1.SetActive(false);
            mapState2.SetActive(false);
        }
        else if (correctMovementCounter == 3 && movementName == mapPattern[3])
        {
            correctMovementCounter++;

            mapPointer.transform.position = new Vector2(-3.170f, -0.420f);
        }
        else if (correctMovementCounter == 4 && movementName == mapPattern[4])
        {
            correctMovementCounter++;

            mapPointer.transform.position = new Vector2(-2.240f, -0.410f);
        }
        else if (correctMovementCounter == 5 && movementName == mapPattern[5])
        {
            correctMovementCounter++;

            mapPointer.transform.position = new Vector2(-1.150f, -0.420f);
        }
        else if (correctMovementCounter == 6 && movementName == mapPattern[6])
        {
            correctMovementCounter++;

            mapPointer.transform.position = new Vector2(-1.160f, 0.590f);
            map.SetActive(true);
            mapState1.SetActive(false);
            mapState2.SetActive(false);
        }
        else
        {
            // Any move that does not match fails the level. Calls made when the counter is already
            // 7 or 8 also land here, since no branch tests those values.
            correctMovementCounter = 8;
        }
    }






    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();        
    }






    public void ReloadScene()
    {
        // Restarts the level by reloading the active scene, which resets all counters and the
        // countdown.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    public void NextScene()
    {
        // Loads build index 80 directly rather than the next index in order.
        SceneManager.LoadScene(80);
    }
}
