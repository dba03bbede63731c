/*
 * Runs a timed question: the Stopwatch coroutine lowers stopwatchValue once per second while
 * Update polls the input field every frame. Typing "30" freezes the count and awards three, two or
 * one stars according to the seconds left; reaching zero shows the try-again state instead.
 * stopStopWatch is the flag both loops share, and appearComponentsCounter lets the award or the
 * failure fire once. Start calls InitAdmob before MakeHint can request an interstitial.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using admob;
public class GameControllerScene8 : MonoBehaviour
{
    // Variables
    public Text stopwatchValueText;
    public InputField inputText;
    /// <summary>
    /// Seconds left; the inspector value is the starting count, and Update compares it against the
    /// star thresholds 20, 10 and 0.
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

    public GameObject lastNumberLeft;
    public GameObject lastNumberRight;
    public GameObject lastHintNumberLeft;
    public GameObject lastHintNumberRight;

    public GameObject componentsGroup;
    public GameObject tryAgainText;

    public AdController adController;

    /// <summary>
    /// Stays 0 until a result is shown; each outcome branch checks and increments it, so stars,
    /// sounds and arrows are created only once.
    /// </summary>
    private int appearComponentsCounter = 0;
    /// <summary>
    /// Set by Update on an outcome; the Stopwatch coroutine then stops decrementing but keeps
    /// looping.
    /// </summary>
    private bool stopStopWatch = false;

    private int hintCounter = 0;
    
    void Start()
    {
        // Stores this scene's build index in PlayerPrefs as the level reached.
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);
        // Must precede MakeHint, because ShowInterestialAd uses the Admob instance that InitAdmob
        // assigns.
        adController.InitAdmob();
        gameObject.GetComponent<AudioSource>().Play();
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    IEnumerator Stopwatch(){
        // One pass per starting second, about one second each; after an outcome the remaining
        // passes only keep the idle clock shown and the hint hidden.
        for (int i = stopwatchValue; i >= 1; i--){
            if (stopStopWatch == false){
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1.0f);
                // Checked again after the wait, because the answer can arrive during it; without
                // this the value would drop once more after the stars were decided.
                if (stopStopWatch == false) stopwatchValue = stopwatchValue - 1;
                PrintStopwatchValue();
            }
            else {
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);
                hint.SetActive(false);
                yield return new WaitForSeconds(1.0f);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Example: started at 30, after 12 ticks the value is 18, so a typed "30" falls into the
        // two-star branch. An answer at 0 matches no star branch and ends in the failure branch.
        if (inputText.text == "30" && stopwatchValue >= 20 && stopwatchValue <= 30){
            if (appearComponentsCounter == 0){
                StartCoroutine(InstantiateThreeStars());
                //Stop the Stopwatch
                stopStopWatch = true;
                appearComponentsCounter++;
                questionText.SetActive(false);
            }
        } else if (inputText.text == "30" && stopwatchValue >= 10 && stopwatchValue < 20){
            if (appearComponentsCounter == 0){
                StartCoroutine(InstantiateTwoStars());
                //Stop the Stopwatch
                stopStopWatch = true;
                appearComponentsCounter++;
                questionText.SetActive(false);
            }
        } else if (inputText.text == "30" && stopwatchValue > 0 && stopwatchValue < 10){
            if (appearComponentsCounter == 0){
                StartCoroutine(InstantiateOneStars());
                //Stop the Stopwatch
                stopStopWatch = true;
                appearComponentsCounter++;
                questionText.SetActive(false);
            }
        } else if (stopwatchValue == 0){
            // These UI changes repeat every frame while the value is 0; the counter limits only
            // the sound, reload arrow and stop.
            componentsGroup.SetActive(false);
            tryAgainText.SetActive(true);
            hint.SetActive(false);
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
            questionText.SetActive(false);
            if (appearComponentsCounter == 0){
                Instantiate(wrongSound, transform.position, Quaternion.identity);
                reloadArrow.SetActive(true);
                //Stop the Stopwatch
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        } 
    }

    /// <summary>
    /// Copies of the star templates appear half a second apart, each tilted about Z, and the next
    /// arrow shows one second after the last.
    /// </summary>
    IEnumerator InstantiateThreeStars(){
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 50f));
        // SetParent with worldPositionStays false keeps the copy's transform values as local
        // values under the object named Canvas.
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);
        Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 50f));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1.0f);
        nextArrow.SetActive(true);
    }
    IEnumerator InstantiateTwoStars(){
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 50f));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1.0f);
        nextArrow.SetActive(true);
    }
    IEnumerator InstantiateOneStars(){
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1.0f);
        nextArrow.SetActive(true);
    }

    void PrintStopwatchValue(){
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    public void ReloadScene(){
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void QuitGame(){
        Application.Quit();
    }

    public void MakeHint(){
        if (hintCounter == 0){
            adController.ShowInterestialAd();
            lastNumberLeft.SetActive(false);
            lastNumberRight.SetActive(false);
            lastHintNumberLeft.SetActive(true);
            lastHintNumberRight.SetActive(true);
        }
        // Incremented on every call, so presses after the first do nothing.
        hintCounter++;
    }

    public void NextScene(){
        // Loads the scene at fixed build index 11, independent of the current scene's index.
        SceneManager.LoadScene(11);
    }

    
}
