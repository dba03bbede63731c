using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Runs one balloon level: a countdown, a star reward based on the seconds left, and a retry prompt
/// on timeout or a wrong tap.
/// </summary>
public class GameControllerScene47 : MonoBehaviour
{
    public Text stopwatchValueText;
    /// <summary>
    /// Seconds left. It counts down from its Inspector value and decides the star count.
    /// </summary>
    public int stopwatchValue; // Currect os stopwatch. 
    public Image leftStar; // Left star prefab. At the end of the game prefabs occuring.
    public Image middleStar; // Middle star prefab. At the end of the game prefabs occuring.
    public Image rightStar; // Right star prefab. At the end of the game prefabs occuring.
    public GameObject reloadArrow;
    public GameObject nextArrow;
    public GameObject idleStopwatchClock;
    public GameObject animatedStopwatchClock;
    public GameObject wrongSound;
    public Text questionText;
    public GameObject tryAgain;
    public GameObject ballonGroup;
    public AdController adController;
    /// <summary>
    /// Makes the end-of-level effects fire only once, even though Update checks the end state every
    /// frame.
    /// </summary>
    int appearComponentsCounter;
    /// <summary>
    /// Set once the level ends. From then on the countdown keeps its last value.
    /// </summary>
    bool stopStopWatch; // Used for stopping stopwatch in order at the game over.
    int correctTouchCounter;

    private void Start()
    {
        // Level Completed.
        // If the player in their current level and press next scene button. 
        // Now we can reach the new scene level (New level is open.)
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);
        adController.InitAdmob(); // We call AdMob function for advertisement.

        gameObject.GetComponent<AudioSource>().Play();

        stopwatchValueText.text = stopwatchValue.ToString();
        // StartCoroutine makes a countdown.
        StartCoroutine(Stopwatch());
    }

    /// <summary>
    /// Loops once per starting second, so it ends after that many seconds even when stopped.
    /// stopwatchValue only drops while stopStopWatch is false, so starting at 30 and finishing at
    /// 22 leaves 22 on screen.
    /// </summary>
    IEnumerator Stopwatch()
    {
        // At start, we set the current value to stopwatchValue parameter.
        int currentStopwatchValue = stopwatchValue;
        // This loop make a countdown.
        // currentStopwatchValue not less than 1.
        while (currentStopwatchValue >= 1)
        {
            if (stopStopWatch == false)
            {
                // Deactivate static clock image.
                idleStopwatchClock.SetActive(false);
                // Active animated clock image.
                animatedStopwatchClock.SetActive(true);
                // WaitForSeconds lets us to count by seconds. Countdown each 1 second.
                yield return new WaitForSeconds(1);
                // Countdown.
                if (stopStopWatch == false) stopwatchValue--;
                // Shows the value of stopwatchValue on screen.
                PrintStopwatchValue();
            }
            else  // stopStopWatch == ture
            {
                // While stopped, the remaining iterations just hold the idle clock.
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);
                yield return new WaitForSeconds(1);
            }
            // To store the current value of stopwatchValue parameter.
            currentStopwatchValue--;
        }

    }

    void Update()
    {
        ChangeTheQuestionText();

        // Four correct taps earn stars by the seconds left: 20 to 30 gives three, 10 to 19 two, 1
        // to 9 one.
        if (correctTouchCounter == 4 && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateThreeStars());
                questionText.text = string.Empty;
                stopStopWatch = true;

                appearComponentsCounter++;
            }
        }
        else if (correctTouchCounter == 4 && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateTwoStars());
                questionText.text = string.Empty;
                stopStopWatch = true;

                appearComponentsCounter++;
            }
        }
        else if (correctTouchCounter == 4 && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateOneStars());
                questionText.text = string.Empty;
                stopStopWatch = true;

                appearComponentsCounter++;
            }
        }
        else if (stopwatchValue == 0 || correctTouchCounter == 5)
        {
            // These run every frame in this state. Only the block below is one-shot.
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);

            if (appearComponentsCounter == 0)
            {
                ballonGroup.SetActive(false);
                tryAgain.SetActive(true);
                Instantiate(wrongSound, transform.position, Quaternion.identity);
                questionText.text = string.Empty;
                reloadArrow.SetActive(true);
                stopStopWatch = true;

                appearComponentsCounter++;
            }
        }
    }

    // It is used for showing the stars animation.
    // At the end of the scene, stars revealing frame by frame.
    // Firt, left star => middle star => right star.
    IEnumerator InstantiateThreeStars()
    {
        // SetParent with false keeps these coordinates as local ones under Canvas. Stars appear
        // 0.5 s apart, and the next arrow shows 1 s after the last.
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);

        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);

        Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0, 0, 50));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1f);
        nextArrow.SetActive(true);
    }

    IEnumerator InstantiateTwoStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);

        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1f);
        nextArrow.SetActive(true);
    }

    IEnumerator InstantiateOneStars()
    {
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1f);
        nextArrow.SetActive(true);
    }

    private void ChangeTheQuestionText()
    {
        // From the third tap on, the prompt changes. Checking stopStopWatch keeps it from
        // rewriting the text cleared at the end.
        if (stopStopWatch == false && correctTouchCounter >= 2)
        {
            questionText.text = "Tap the biggest balloon";
        }
    }

    // Correct input controller.
    // If the player pressed the correct ballon then the touch counter is incremented by 1.
    // Go to the detectBallonColor file for checking.
    public void IncrementCorrectTouch(bool incomeValue)
    {
        if (incomeValue == true)
        {
            correctTouchCounter++;
        }
        else
        {
            // Forces 5 rather than incrementing, so after a wrong tap no star branch, which needs
            // exactly 4, can match.
            correctTouchCounter = 5;
        }
    }

    // Writes the stopwatch value to its text.
    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }


    //*** These are some button `s functions ***//
    public void ReloadScene()
    {
        // Reloads the same build index to retry from a fresh state.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void NextScene()
    {
        // Uses a fixed build index, not the active index plus one.
        SceneManager.LoadScene(75);
    }
}
