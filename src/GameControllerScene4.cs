/*
 * Runs a timed level that is won by collecting allScrewsNumber screws before the countdown ends.
 * CollectScrew raises screwCounter, the Stopwatch coroutine lowers stopwatchValue once a second,
 * and Update compares the two every frame to award one to three stars or, at zero, a fail screen.
 * Every outcome removes the DragController from the magnet and the box, hides the question text
 * and stops the countdown, and appearComponentsCounter lets each outcome fire once.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameControllerScene4 : MonoBehaviour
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
    public GameObject magnet;
    public GameObject boxInstance;
    public GameObject hint;
    public GameObject questionText;
    public GameObject wrongSound;
    /// <summary>
    /// Target count set in the Inspector; success needs screwCounter to equal it exactly.
    /// </summary>
    public int allScrewsNumber;
    public AdController adController;

    private int appearComponentsCounter;
    private bool stopStopWatch;// used to stop the stopwatch
    private int screwCounter;

    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);

        adController.InitAdmob();

        // Reset to 0 on start; the counter is raised only by CollectScrew.
        screwCounter = 0;

        gameObject.GetComponent<AudioSource>().Play();

        //print the stopwatch value on start
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());

    }

    /// <summary>
    /// The loop length is fixed by the starting value: with 30 the coroutine makes 30 one-second
    /// iterations and then ends, whether paused or not.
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
                // value at the one the outcome was chosen from.
                if (!stopStopWatch) stopwatchValue--; //decrement the timer value
                PrintStopwatchValue(); //print it again
            }
            else
            {
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);

                // Hides the hint on every iteration after a stop.
                hint.SetActive(false);
                yield return new WaitForSeconds(1);
            }
            
            
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The screw count is tested for equality: with allScrewsNumber at 0 this holds on the
        // first frame, and a count that goes past the target no longer matches, which leaves only
        // the timeout. The seconds left pick the rating: 20 to 30 gives three stars, 10 to 19 two,
        // 1 to 9 one; for example 15 left gives two.
        if (screwCounter == allScrewsNumber && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                DestroyMagnetMovement();
                DestroyBoxMovement();
                StartCoroutine(InstantiateThreeStars());

                stopStopWatch = true;
                appearComponentsCounter++;

                questionText.SetActive(false);
            }

        }
        else if (screwCounter == allScrewsNumber && stopwatchValue >= 10 && stopwatchValue < 20 )
        {
            if (appearComponentsCounter == 0)
            {
                DestroyMagnetMovement();
                DestroyBoxMovement();
                StartCoroutine(InstantiateTwoStars());

                stopStopWatch = true;
                appearComponentsCounter++;

                questionText.SetActive(false);
            }

        }
        else if (screwCounter == allScrewsNumber && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                DestroyMagnetMovement();
                DestroyBoxMovement();
                StartCoroutine(InstantiateOneStars());

                stopStopWatch = true;
                appearComponentsCounter++;

                questionText.SetActive(false);
            }

        }
        else if (stopwatchValue == 0)
        {
            hint.SetActive(false);

            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);

            questionText.SetActive(false);

            if (appearComponentsCounter == 0)
            {
                DestroyMagnetMovement();
                DestroyBoxMovement();
                Instantiate(wrongSound, transform.position, Quaternion.identity);
                reloadArrow.SetActive(true);

                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
    }

    /// <summary>
    /// The left star appears at once, the middle after 0.5 s, the right after 1 s, and the next
    /// arrow at 2 s.
    /// </summary>
    IEnumerator InstantiateThreeStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
        // Each copy is parented to the object found by the name Canvas; passing false keeps its
        // local transform values.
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
    /// Raises the count that Update compares with allScrewsNumber; the count has no upper bound.
    /// </summary>
    public void CollectScrew()
    {
        screwCounter++;
    }

    /// <summary>
    /// Removes the magnet's DragController component; called on every outcome.
    /// </summary>
    private void DestroyMagnetMovement()
    {
        Destroy(magnet.GetComponent<DragController>());
    }

    private void DestroyBoxMovement()
    {
        Destroy(boxInstance.GetComponent<DragController>());
    }

    private void PrintStopwatchValue() //prints the stopwatc value
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    public void ReloadScene() //reloads the scene when reaload button is clicked
    {
        // Reloads the active scene by its build index, which resets this controller's counters.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void QuitGame() //Quit button call
    {
        Application.Quit();
    }

    /// <summary>
    /// Shows an interstitial ad, then loads build index 19.
    /// </summary>
    public void MakeHint()
    {
        adController.ShowInterestialAd();
        SceneManager.LoadScene(19);
    }

    public void NextScene()
    {
        SceneManager.LoadScene(20);
    }
}
