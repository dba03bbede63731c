/*
 * Runs a timed level scored on hiding the sun. DetectCloudController calls SetSunIsHidden when an
 * object named Cloud enters it, and Update turns the seconds the Stopwatch coroutine has left into
 * a star rating. Every outcome, including a timeout, removes the cloud's DragController and sets
 * stopStopWatch so the countdown freezes. appearComponentsCounter gates each outcome so it runs
 * once. Successes add copies of the star images to the Canvas and then reveal the next arrow,
 * while a timeout plays the wrong sound and shows the reload arrow.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameControllerScene26 : MonoBehaviour
{
    // Components
    public Text stopwatchValueText;
    /// <summary>
    /// Seconds at start, set in the inspector. Only values from 1 to 30 can earn stars.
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
    public GameObject cloud;
    public AdController adController;

    // Variables
    private int appearComponentsCounter = 0;
    private bool stopStopWatch = false;
    /// <summary>
    /// Raised through SetSunIsHidden when the cloud reaches its detector, and stays true for the
    /// rest of the scene.
    /// </summary>
    private bool sunIsHidden = false;

    void Start() {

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
        // The loop length is taken once from the starting value, so later changes to
        // stopwatchValue do not change how many passes run.
        for (int i = stopwatchValue; i >= 1; i--) {
            if (!stopStopWatch)
            {
                // idle to animated animation
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);

                // The check after the wait means a success during this second freezes the count
                // before it drops again.
                yield return new WaitForSeconds(1f);

                // decrease value by one and print it on the screen
                if (!stopStopWatch) stopwatchValue -= 1;
                PrintStopwatchValue();
            }
            else {
                // animated to idle animation
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);

                // stop from blowing
                hint.SetActive(false);

                // A stopped stopwatch still runs through its remaining passes, one second each,
                // doing nothing but keeping the idle clock and hiding the hint.
                yield return new WaitForSeconds(1f);
            }
        }
    }

    /// <summary>
    /// Hiding the sun with 30 to 20 seconds left earns three stars, 19 to 10 earns two, and 9 to 1
    /// earns one. Reaching 0 first means failure.
    /// </summary>
    void Update() {
        // three points golden star
        if (sunIsHidden && (stopwatchValue >= 20 && stopwatchValue <= 30)) {
            // Runs the outcome once. Afterwards the frozen count keeps this branch matching
            // without doing anything.
            if(appearComponentsCounter == 0)
            {
                DestroyCloudDragController();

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
        else if (sunIsHidden && (stopwatchValue >= 10 && stopwatchValue < 20))
        {
            if (appearComponentsCounter == 0)
            {
                DestroyCloudDragController();

                // question text disappear
                questionText.SetActive(false);

                StartCoroutine(InstantiateTwoStars());

                stopStopWatch = true;

                appearComponentsCounter++;
            }
        }
        // one point golden star
        else if (sunIsHidden && (stopwatchValue > 0 && stopwatchValue < 10))
        {
            if (appearComponentsCounter == 0)
            {
                DestroyCloudDragController();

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
            // These four lines repeat every frame at zero, outside the one-time gate.
            questionText.SetActive(false);
            hint.SetActive(false);

            // idle stopwatch clock
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);

            if (appearComponentsCounter == 0)
            {
                // Every outcome, including a timeout, ends cloud dragging.
                DestroyCloudDragController();

                Instantiate(wrongSound, transform.position, Quaternion.identity);

                // The reload arrow appears only on failure, just as the next arrow appears only
                // after stars.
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
        // worldPositionStays false makes the pose from Instantiate local to the Canvas, so each
        // star is placed relative to it.
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);

        // instantiate middle golden star
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);

        // instantiate right golden star
        Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0, 0, 50));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        // Three stars take 2 seconds before the next arrow appears, two take 1.5 and one takes 1.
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

    private void DestroyCloudDragController()
    {
        // Destroy removes only the DragController component and leaves the cloud itself in the
        // scene.
        Destroy(cloud.GetComponent<DragController>());
    }

    public void SetSunIsHidden()
    {
        sunIsHidden = true;
    }

    private void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    // Reload Scene
    public void ReloadScene()
    {
        Scene scene = SceneManager.GetActiveScene();
        // Reloading the active scene by build index resets every field and restarts the countdown.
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
        SceneManager.LoadScene(33);
    }

    // Next Scene
    public void NextScene()
    {
        // Loads build index 34. MakeHint requests the interstitial ad and loads index 33.
        SceneManager.LoadScene(34);
    }
}
