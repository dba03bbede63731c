/*
 * Runs a timed level that succeeds once five draggable objects have each reached the right-hand
 * trigger area. DetectRightSideController calls incrementRightSideObjectsCounter once per distinct
 * object, and Update compares that count with the seconds left on the Stopwatch coroutine to award
 * one to three stars or, at zero, a fail screen. Either outcome removes the objects'
 * DragController components, stops the countdown and hides the hint, and appearComponentsCounter
 * keeps the outcome to a single firing.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameControllerScene39 : MonoBehaviour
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
    public GameObject hint;
    public GameObject wrongSound;
    public GameObject line;
    public GameObject ballon;
    public GameObject upperText;
    public GameObject ruller;
    public GameObject ball;
    public AdController adController;

    private int appearComponentsCounter;
    private bool stopStopWatch;
    /// <summary>
    /// Reaches 5 only through incrementRightSideObjectsCounter, which the detector calls at most
    /// once per object name.
    /// </summary>
    private int rightSideObjectsCounter;

    // Start is called before the first frame update
    void Start()
    {
        // Stores the active scene's build index under LevelReached.
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);

        adController.InitAdmob();

        gameObject.GetComponent<AudioSource>().Play();

        //print the stopwatch value on start
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());

    }

    /// <summary>
    /// Iterates once per starting second, so with 30 it ends after 30 one-second waits. After a
    /// stop, the remaining iterations only show the idle clock and wait.
    /// </summary>
    IEnumerator Stopwatch()
    {
        for (int i = stopwatchValue; i >= 1; i--)  //tick once per second for the starting stopwatch value
        {
            if (!stopStopWatch)  //if the timer is not stopped, timer can play normally
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);

                // A stop set during this wait is checked again, so the value does not drop after
                // the outcome is chosen.
                yield return new WaitForSeconds(1);
                if (!stopStopWatch) stopwatchValue--; //decrement the timer value
                PrintStopwatchValue(); //print it again
            }
            else
            {
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);
                
                // Hides the hint on every idle iteration, so after a success it disappears within
                // about a second.
                hint.SetActive(false);
                yield return new WaitForSeconds(1);
            }
            
            
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The seconds left pick the rating: 20 to 30 gives three stars, 10 to 19 two, 1 to 9 one;
        // for example 25 gives three and 12 gives two. A count that reaches 5 at exactly 0 falls
        // through to the fail branch.
        if (rightSideObjectsCounter == 5 && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                destroyGameObjectsDragController();
                StartCoroutine(InstantiateThreeStars());
                
                stopStopWatch = true;
                appearComponentsCounter++;
            }

        }
        else if (rightSideObjectsCounter == 5 && stopwatchValue >= 10 && stopwatchValue < 20 )
        {
            if (appearComponentsCounter == 0)
            {
                destroyGameObjectsDragController();
                StartCoroutine(InstantiateTwoStars());

                stopStopWatch = true;
                appearComponentsCounter++;
            }

        }
        else if (rightSideObjectsCounter == 5 && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                destroyGameObjectsDragController();
                StartCoroutine(InstantiateOneStars());

                stopStopWatch = true;
                appearComponentsCounter++;
            }

        }
        else if (stopwatchValue == 0)
        {
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
            hint.SetActive(false);

            if (appearComponentsCounter == 0)
            {
                destroyGameObjectsDragController();
                Instantiate(wrongSound, transform.position, Quaternion.identity);
                reloadArrow.SetActive(true);

                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
    }

    /// <summary>
    /// Staggered reveal: the left star at once, the middle after 0.5 s, the right after 1 s, and
    /// the next arrow at 2 s. Each copy is parented to the object named Canvas with its local
    /// transform values kept.
    /// </summary>
    IEnumerator InstantiateThreeStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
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

    public void incrementRightSideObjectsCounter() //called from the right side detector when an object enters the right side
    {
        rightSideObjectsCounter++;
    }

    /// <summary>
    /// Removes the DragController from each of the five objects. It runs on every outcome, before
    /// the rating or fail feedback appears.
    /// </summary>
    private void destroyGameObjectsDragController()
    {
        Destroy(line.gameObject.GetComponent<DragController>());
        Destroy(ballon.gameObject.GetComponent<DragController>());
        Destroy(upperText.gameObject.GetComponent<DragController>());
        Destroy(ruller.gameObject.GetComponent<DragController>());
        Destroy(ball.gameObject.GetComponent<DragController>());
    }

    private void PrintStopwatchValue() //prints the stopwatc value
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    public void ReloadScene() //reloads the scene when reaload button is clicked
    {
        // Reloads the current scene by its own build index, which resets all of these counters.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void QuitGame() //Quit button call
    {
        Application.Quit();
    }

    /// <summary>
    /// Shows an interstitial ad through adController, then loads build index 82.
    /// </summary>
    public void MakeHint()
    {
        adController.ShowInterestialAd();
        SceneManager.LoadScene(82);
    }

    public void NextScene()
    {
        // Loads build index 83.
        SceneManager.LoadScene(83);
    }
}
