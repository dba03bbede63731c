/*
 * Runs a timed level in which five balloons must be touched in a fixed colour order before a
 * countdown ends. Start saves progress, starts ads and music, and launches the Stopwatch
 * coroutine, which lowers stopwatchValue once a second until stopStopWatch is set.
 * SetBallonTouched receives each touched balloon's name and either advances ballonTouchCount or
 * sets incorrectTouch. Update polls these fields every frame and shows one to three stars or a
 * fail screen, and appearComponentsCounter lets the chosen outcome fire only once.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameControllerScene38 : MonoBehaviour
{
    public Text stopwatchValueText;
    public int stopwatchValue;
    public Image leftStar; //star image
    public Image middleStar; //star image
    public Image rightStar; //star image
    public GameObject reloadArrow; //arrow to reload the level in end game screen
    public GameObject nextArrow; //arrow to go to the next level
    public GameObject idleStopwatchClock; //idle clock
    public GameObject animatedStopwatchClock; //clock that is animated
    public GameObject wrongSound;
    public GameObject questionText;
    public GameObject ballonGroup;
    public GameObject tryAgain;
    public AdController adController;

    /// <summary>
    /// Stays 0 until Update shows an outcome, then becomes 1, so the per-frame branches never start
    /// coroutines or sounds twice.
    /// </summary>
    private int appearComponentsCounter;
    private bool stopStopWatch;
    /// <summary>
    /// Number of correctly ordered touches so far; 5 completes the sequence.
    /// </summary>
    private int ballonTouchCount;
    private bool incorrectTouch;
    private string lastBallonTouched = string.Empty;

    // Start is called before the first frame update
    void Start()
    {
        // Stores the active scene's build index minus one under LevelReached.
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex - 1);

        adController.InitAdmob();

        gameObject.GetComponent<AudioSource>().Play();

        //print the stopwatch value on start
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());

    }

    /// <summary>
    /// Runs one-second iterations as many times as the starting value (for example 30) and then
    /// ends. The flag is checked again after each wait, so a stop set during that second takes no
    /// extra second off.
    /// </summary>
    IEnumerator Stopwatch()
    {
        for (int i = stopwatchValue; i >= 1; i--)  //tick once per second for the starting stopwatch value
        {
            if (!stopStopWatch)  //if the timer is not stopped, timer can play normally
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);

                yield return new WaitForSeconds(1);
                if (!stopStopWatch) stopwatchValue--; //decrement the timer value
                PrintStopwatchValue(); //print it again
            }
            else
            {
                // Once stopped, each remaining iteration only keeps the idle clock shown and
                // waits.
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);

                yield return new WaitForSeconds(1);
            }
            
            
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The seconds left when the fifth correct touch lands pick the rating: 20 to 30 gives
        // three stars, 10 to 19 two, 1 to 9 one. Starting at 30 and finishing 14 seconds in leaves
        // 16, so two stars. Success branches come before the fail branch, so a completed sequence
        // with time left wins.
        if (ballonTouchCount == 5 && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);
                StartCoroutine(InstantiateThreeStars());

                stopStopWatch = true;
                appearComponentsCounter++;
            }

        }
        else if (ballonTouchCount == 5 && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);
                StartCoroutine(InstantiateTwoStars());

                stopStopWatch = true;
                appearComponentsCounter++;
            }

        }
        else if (ballonTouchCount == 5 && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);
                StartCoroutine(InstantiateOneStars());

                stopStopWatch = true;
                appearComponentsCounter++;
            }

        }
        else if (stopwatchValue == 0 || incorrectTouch)
        {
            questionText.SetActive(false);

            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);

            if (appearComponentsCounter == 0)
            {
                tryAgain.SetActive(true);
                ballonGroup.SetActive(false);
                Instantiate(wrongSound, transform.position, Quaternion.identity);
                reloadArrow.SetActive(true);

                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
    }
    
    /// <summary>
    /// Copies each star template at its own position with a fixed Z tilt: the left star at once,
    /// the middle after 0.5 s, the right after 1 s, and the next arrow at 2 s.
    /// </summary>
    IEnumerator InstantiateThreeStars()
    {     
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
        // Parents the copy under the object named Canvas. Passing false keeps its local position,
        // rotation and scale values, which are then read relative to the Canvas.
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);
        Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0, 0, 50));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1);
        nextArrow.SetActive(true);
    }

    IEnumerator InstantiateTwoStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1);
        nextArrow.SetActive(true);
    }

    IEnumerator InstantiateOneStars()
    {
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1);
        nextArrow.SetActive(true);
    }

    /// <summary>
    /// Accepts the order Green, Orange, Yellow, Green, Red. Green appears twice, so Orange also
    /// needs a count of 1 and Red a count of 4 to tell the two Green steps apart. Any other name or
    /// order, including the same balloon twice, sets incorrectTouch; for example Green, Orange,
    /// Green fails on the third touch.
    /// </summary>
    public void SetBallonTouched(string recievedBallonName) //counts balloons touched in the right order, flags any wrong touch
    {
        if(recievedBallonName == "Ballon Green" && lastBallonTouched == string.Empty)
        {
            lastBallonTouched = recievedBallonName;
            ballonTouchCount++;
        }
        else if(recievedBallonName == "Ballon Orange" && lastBallonTouched == "Ballon Green" && ballonTouchCount == 1)
        {
            lastBallonTouched = recievedBallonName;
            ballonTouchCount++;
        }
        else if(recievedBallonName == "Ballon Yellow" && lastBallonTouched == "Ballon Orange")
        {
            lastBallonTouched = recievedBallonName;
            ballonTouchCount++;
        }
        else if(recievedBallonName == "Ballon Green" && lastBallonTouched == "Ballon Yellow")
        {
            lastBallonTouched = recievedBallonName;
            ballonTouchCount++;
        }
        else if (recievedBallonName == "Ballon Red" && lastBallonTouched == "Ballon Green" && ballonTouchCount == 4)
        {
            lastBallonTouched = recievedBallonName;
            ballonTouchCount++;
        }
        else
        {
            incorrectTouch = true;
        }
    }

    private void PrintStopwatchValue() //prints the stopwatc value
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    public void ReloadScene() //reloads the scene when reaload button is clicked
    {
        // Loads build index 53 rather than the active scene's own index.
        SceneManager.LoadScene(53);
    }

    public void QuitGame() //Quit button call
    {
        Application.Quit();
    }

    public void NextScene()
    {
        SceneManager.LoadScene(55);
    }
}
