/*
 * Runs a timed level: Start records the level reached, starts ads and music, and launches the
 * Stopwatch coroutine, which lowers stopwatchValue once per second. Update checks leftLegTouched
 * against the seconds left and awards three, two or one stars, or fails the level when the count
 * reaches zero. Whichever branch fires sets stopStopWatch to freeze the countdown and bumps
 * appearComponentsCounter so that it runs only once. The star coroutines place copies of the star
 * images on the Canvas and then reveal the next arrow. The public methods reload the level, quit,
 * open the hint scene after an ad, or go on.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class GameControllerScene24 : MonoBehaviour
{
    // Components
    public Text stopwatchValueText;
    /// <summary>
    /// Starting seconds, set in the inspector. Stars are awarded only while the count is between 1
    /// and 30, so a larger start waits until the count falls to 30.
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
    public GameObject binoculars;
    public AdController adController;

    // Variables
    private int appearComponentsCounter = 0;
    /// <summary>
    /// Any outcome sets this, and nothing clears it. The coroutine keeps looping but stops lowering
    /// the count.
    /// </summary>
    private bool stopStopWatch = false;
    /// <summary>
    /// Only SetLeftLegTouched sets this, and nothing resets it, so one touch counts for the rest of
    /// the scene.
    /// </summary>
    private bool leftLegTouched = false;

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
        // The starting value fixes the number of passes, one second per pass, so a start of 30
        // gives at most 30 seconds of countdown.
        for (int i = stopwatchValue; i >= 1; i--) {
            if (!stopStopWatch)
            {
                // idle to animated animation
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);

                // The flag is read again after the wait, so a success scored during this second
                // keeps the value it was scored at. The text refreshes either way.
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

                // After a stop, the remaining passes only hold the clock idle and the hint hidden,
                // one second each, until the loop runs out.
                yield return new WaitForSeconds(1f);
            }
        }
    }

    /// <summary>
    /// Branches are tried in order. With the touch, 25 seconds left gives three stars, 15 gives two
    /// and 5 gives one. At 0 the touch no longer matters and the failure branch runs.
    /// </summary>
    void Update() {

        // three points golden star
        if (leftLegTouched && stopwatchValue >= 20 && stopwatchValue <= 30) {
            // The frozen value keeps matching every frame, so this gate stops the stars from being
            // started again.
            if(appearComponentsCounter == 0)
            {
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
        else if (leftLegTouched && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                // question text disappear
                questionText.SetActive(false);

                StartCoroutine(InstantiateTwoStars());

                stopStopWatch = true;

                appearComponentsCounter++;
            }
        }
        // one point golden star
        else if (leftLegTouched && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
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
            // These lines run on every frame while the count is zero, outside the one-time gate
            // below.
            questionText.SetActive(false);
            hint.SetActive(false);

            // idle stopwatch clock
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);

            if (appearComponentsCounter == 0)
            {
                // Removing the DragController keeps the binoculars from being dragged after time
                // has run out.
                Destroy(binoculars.gameObject.GetComponent<DragController>());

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
        // Passing worldPositionStays false keeps the pose given to Instantiate as local values
        // under the object named Canvas.
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);

        // instantiate middle golden star
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);

        // instantiate right golden star
        Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0, 0, 50));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        // Stars appear 0.5 seconds apart, and the next arrow follows a second after the last one.
        // That makes 2 seconds here, 1.5 for two stars and 1 for one.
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

    public void SetLeftLegTouched()
    {
        leftLegTouched = true;
    }

    private void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    // Reload Scene
    public void ReloadScene()
    {
        // Reloading by build index rebuilds the scene, so every field resets and the countdown
        // restarts.
        Scene scene = SceneManager.GetActiveScene();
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
        SceneManager.LoadScene(63);
    }

    // Next Scene
    public void NextScene()
    {
        // Loads build index 64. MakeHint shows the interstitial ad and then loads index 63.
        SceneManager.LoadScene(64);
    }
}
