/*
 * Runs a timed level that is won by five correct drops and lost by a wrong drop or by the timer
 * reaching 0. Drop handlers call IncrementCorrectPlaceCounter or SetIncorrectPlace. Update checks
 * those fields against stopwatchValue each frame and, only once, shows stars or the failure sound
 * and reload arrow, then freezes the Stopwatch coroutine's countdown.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections;

public class GameControllerScene16 : MonoBehaviour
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
    /// Stays 0 until an outcome is shown, so the guarded blocks in Update run at most once.
    /// </summary>
    private int appearComponentsCounter;
    private bool stopStopWatch;

    /// <summary>
    /// Count of correct drops; Update's success branches test for exactly 5.
    /// </summary>
    private int correctPlaceCounter;
    /// <summary>
    /// Set by any wrong drop; nothing in this class clears it.
    /// </summary>
    private bool incorrectPlace;

    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.SetInt("LevelReached", (SceneManager.GetActiveScene().buildIndex)-1);
        adController.InitAdmob();
        gameObject.GetComponent<AudioSource>().Play();
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    IEnumerator Stopwatch()
    {
        // Runs a fixed number of one-second ticks taken from the starting value; paused ticks
        // still count toward that number.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if(!stopStopWatch)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1);
                // Rechecked after the wait so that an outcome reached during that second does not
                // lower the shown time once more.
                if(!stopStopWatch) stopwatchValue--;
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
        // Bands by seconds left: 20 to 30 gives three stars, 10 to 19 gives two, and 1 to 9 gives
        // one. For example, a fifth correct drop with 15 left gives two stars.
        if (correctPlaceCounter == 5 && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateThreeStars());
                stopStopWatch = true;
                appearComponentsCounter++;
                questionText.SetActive(false);
            }
        }
        else if (correctPlaceCounter == 5 && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateTwoStars());
                stopStopWatch = true;
                appearComponentsCounter++;
                questionText.SetActive(false);
            }
        }
        else if (correctPlaceCounter == 5 && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateOneStars());
                stopStopWatch = true;
                appearComponentsCounter++;
                questionText.SetActive(false);
            }
        }
        else if (stopwatchValue == 0 || incorrectPlace)
        {
            // Runs every frame while this condition holds; only the sound, the reload arrow and
            // the timer stop are guarded to happen once.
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
        // Copies each star template with a Z tilt and parents it under Canvas, keeping its values
        // as local ones; the stars appear 0.5 s apart.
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

    IEnumerator InstantiateOneStars()
    {
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1f);
        nextArrow.SetActive(true);
    }

    /// <summary>
    /// Called once per correct drop; Update reacts only when the count is exactly 5.
    /// </summary>
    public void IncrementCorrectPlaceCounter()
    {
        correctPlaceCounter++;
    }


    public void SetIncorrectPlace()
    {
        incorrectPlace = true;
    }    

    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    //----------------------------------------Scene Manager-------------------------------------
    public void ReloadScene()
    {
        // Loads a fixed build index, not the active scene's index.
        SceneManager.LoadScene(16);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void NextScene()
    {
        // Moves on to a fixed build index.
        SceneManager.LoadScene(18);
    }

    //------------------------------------------------------------------------------------------
}
