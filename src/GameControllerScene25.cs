/*
 * Runs a timed level scored on how often the champagne enters its detector.
 * DetectChampagneController calls SetShakeCounter on each entry, and Update scores once
 * shakeCounter reaches 10, using the seconds the Stopwatch coroutine has left. A success sets
 * stopStopWatch to freeze the countdown, removes the champagne's DragController, swaps
 * champagnePart1 for champagnePart2 and starts a star coroutine that ends by showing the next
 * arrow. If the count reaches zero first, the failure branch removes dragging, plays the wrong
 * sound and shows the reload arrow. appearComponentsCounter keeps any outcome to a single run.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene25 : MonoBehaviour
{
    // Components
    public Text stopwatchValueText;
    /// <summary>
    /// Starting seconds, set in the inspector. Successes are scored only while the count is between
    /// 1 and 30.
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
    public GameObject wrongSound;
    public GameObject questionText;
    public GameObject champagnePart1;
    public GameObject champagnePart2;
    public GameObject champagne;
    public AdController adController;

    // Variables
    private int appearComponentsCounter = 0;
    private bool stopStopWatch = false;
    /// <summary>
    /// Counts champagne trigger entries through SetShakeCounter and is never reset. The success
    /// branches need it to equal exactly 10.
    /// </summary>
    private int shakeCounter = 0;

    void Start()
    {
        // save last level reached
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);

        // admob ads
        adController.InitAdmob();

        // play backgorund music
        gameObject.GetComponent<AudioSource>().Play();

        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    IEnumerator Stopwatch()
    {
        // Runs one pass per starting second, and each pass waits a second, so the loop itself ends
        // after that many seconds.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (!stopStopWatch)
            {
                // idle to animated animation
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);

                // Reading the flag again after the wait keeps a success scored mid-second from
                // costing one more second.
                yield return new WaitForSeconds(1f);

                // decrease value by one and print it on the screen
                if (!stopStopWatch) stopwatchValue -= 1;
                PrintStopwatchValue();
            }
            else
            {
                // animated to idle animation
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);

                // stop from blowing
                hint.SetActive(false);

                // Once the stopwatch is stopped, the leftover passes only keep the clock idle and
                // the hint hidden until the passes are used up.
                yield return new WaitForSeconds(1f);
            }
        }
    }

    /// <summary>
    /// Ranges are inclusive at 30, 20 and 10. With ten shakes, 20 seconds left gives three stars,
    /// 19 or 10 gives two, and 9 gives one.
    /// </summary>
    void Update()
    {
        // three points golden star
        if (shakeCounter == 10 && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            // Update sees the same frozen values every frame, so without this gate the stars would
            // start again on each frame.
            if (appearComponentsCounter == 0)
            {
                DestroyDragController();

                champagnePart1.SetActive(false);
                // Both champagne parts are switched in every success branch, but not on a timeout.
                champagnePart2.SetActive(true);

                // question text disappear
                questionText.SetActive(false);

                // instantiate three stars
                StartCoroutine(InstantiateThreeStars());

                // stop stopwatch
                stopStopWatch = true;

                // to aviod instantiate stars again and again
                appearComponentsCounter++;
            }
        }
        // two points golden star
        else if (shakeCounter == 10 && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                DestroyDragController();

                champagnePart1.SetActive(false);
                champagnePart2.SetActive(true);

                // question text disappear
                questionText.SetActive(false);

                StartCoroutine(InstantiateTwoStars());

                stopStopWatch = true;

                appearComponentsCounter++;
            }
        }
        // one point golden star
        else if (shakeCounter == 10 && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                DestroyDragController();

                champagnePart1.SetActive(false);
                champagnePart2.SetActive(true);

                // question text disappear
                questionText.SetActive(false);

                StartCoroutine(InstantiateOneStars());

                stopStopWatch = true;

                appearComponentsCounter++;
            }
        }
        // zero points golden star
        else if (stopwatchValue == 0)
        {
            // At zero every success range fails, so ten shakes no longer help. These lines repeat
            // every frame, even after the gate has fired.
            questionText.SetActive(false);
            hint.SetActive(false);

            // idle stopwatch clock
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);

            if (appearComponentsCounter == 0)
            {
                DestroyDragController();

                // Spawns a copy of the wrongSound prefab at this controller's position.
                Instantiate(wrongSound, transform.position, Quaternion.identity);

                reloadArrow.SetActive(true);

                stopStopWatch = true;

                appearComponentsCounter++;
            }
        }
    }

    IEnumerator InstantiateThreeStars()
    {
        // instantiate left golden star
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
        // With worldPositionStays false, the position and rotation given to Instantiate become
        // local values under the Canvas found by name.
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);

        // instantiate middle golden star
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);

        // instantiate right golden star
        Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0, 0, 50));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        // The next arrow comes 2 seconds after the first star here, 1.5 seconds for two stars and
        // 1 second for one.
        yield return new WaitForSeconds(1f);

        // next arrow appear
        nextArrow.SetActive(true);
    }

    IEnumerator InstantiateTwoStars()
    {
        // instantiate left golden star
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);

        // instantiate middle golden star
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1f);

        // next arrow appear
        nextArrow.SetActive(true);
    }

    IEnumerator InstantiateOneStars()
    {
        // instantiate middle golden star
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1f);

        // next arrow appear
        nextArrow.SetActive(true);
    }

    public void SetShakeCounter()
    {
        shakeCounter++;
    }

    private void DestroyDragController()
    {
        // champagne is already a GameObject, so .gameObject returns the same object. Destroy takes
        // effect after the current Update loop.
        Destroy(champagne.gameObject.GetComponent<DragController>());
    }

    private void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    // Reload Scene
    public void ReloadScene()
    {
        Scene scene = SceneManager.GetActiveScene();
        // Loading the active build index restarts the level with fresh fields and a new countdown.
        SceneManager.LoadScene(scene.buildIndex);
    }

    // Quit Game
    public void QuitGame()
    {
        Application.Quit();
    }

    // Make Hint
    public void MakeHint()
    {
        // optional interestial ad
        adController.ShowInterestialAd();
        // hint scene
        SceneManager.LoadScene(15);
    }

    // Next Scene
    public void NextScene()
    {
        // Loads build index 16. MakeHint requests the interstitial ad and loads index 15.
        SceneManager.LoadScene(16);
    }
}
