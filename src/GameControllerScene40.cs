/*
 * Runs a timed single-answer level: SetNumberTouched receives the name of a touched item and
 * records whether it was Six. The Stopwatch coroutine counts stopwatchValue down once a second.
 * Update turns a correct answer into one to three stars by the seconds left, and turns a wrong
 * answer or a timeout into the fail screen. Either outcome stops the countdown and hides the
 * question text, and appearComponentsCounter makes it fire once.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameControllerScene40 : MonoBehaviour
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
    public AdController adController;

    private int appearComponentsCounter;
    private bool stopStopWatch;
    /// <summary>
    /// Answer state: 0 before any touch, 1 after the name Six, 2 after any other name.
    /// </summary>
    private int correctTouch;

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
    /// The loop count is the starting value. Once stopped, each remaining iteration keeps the idle
    /// clock shown and waits a second.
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
                // Checked again after the wait, so a stop set during that second leaves the shown
                // value unchanged.
                if (!stopStopWatch) stopwatchValue--; //decrement the timer value
                PrintStopwatchValue(); //print it again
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
        // The seconds left pick the rating: 20 to 30 gives three stars, 10 to 19 two, 1 to 9 one.
        // A correct touch while more than 30 remain matches no branch here, so the rating waits
        // until the count falls to 30.
        if (correctTouch == 1 && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateThreeStars());
                questionText.SetActive(false);

                stopStopWatch = true;
                appearComponentsCounter++;
            }

        }
        else if (correctTouch == 1 && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateTwoStars());
                questionText.SetActive(false);

                stopStopWatch = true;
                appearComponentsCounter++;
            }

        }
        else if (correctTouch == 1 && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                StartCoroutine(InstantiateOneStars());
                questionText.SetActive(false);

                stopStopWatch = true;
                appearComponentsCounter++;
            }

        }
        else if (stopwatchValue == 0 || correctTouch == 2)
        {
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);

            if (appearComponentsCounter == 0)
            {
                Instantiate(wrongSound, transform.position, Quaternion.identity);
                questionText.SetActive(false);
                reloadArrow.SetActive(true);
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
    }
    
    /// <summary>
    /// The left star appears at once, the middle after 0.5 s, the right after 1 s, and the next
    /// arrow at 2 s. Copies are parented to the object named Canvas with their local transform
    /// values kept.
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

    /// <summary>
    /// Each call overwrites the state, so only the latest touch is stored, but the once-only guard
    /// in Update keeps whichever outcome fired first. A wrong touch after a win does not replace
    /// the stars, and touching Six after a fail does not award them.
    /// </summary>
    public void SetNumberTouched(string numberTouchedName)
    {
        if (numberTouchedName == "Six")
        {
            correctTouch = 1;
        }
        else
        {
            correctTouch = 2;
        }
    }

    private void PrintStopwatchValue() //prints the stopwatc value
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    public void ReloadScene() //reloads the scene when reaload button is clicked
    {
        // Loads build index 10, not the active scene's own index.
        SceneManager.LoadScene(10);
    }

    public void QuitGame() //Quit button call
    {
        Application.Quit();
    }

    public void NextScene()
    {
        // Loads build index 13.
        SceneManager.LoadScene(13);
    }
}
