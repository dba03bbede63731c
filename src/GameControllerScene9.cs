/*
 * Runs a timed word question whose answer counts only after the player confirms it: the Stopwatch
 * coroutine lowers stopwatchValue each second, SetConfirmed latches the confirmed flag, and Update
 * checks the input every frame. A confirmed answer of "vwxyz", in any letter case, freezes the
 * count and awards stars by the seconds left. A confirmed wrong answer or reaching zero shows the
 * try-again state, and appearComponentsCounter makes either outcome fire once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using admob;
public class GameControllerScene9 : MonoBehaviour
{
    // Variables
    public Text stopwatchValueText;
    public InputField inputText;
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

    public GameObject componentsGroup;
    public GameObject tryAgainText;

    public AdController adController;

    private int appearComponentsCounter = 0;
    private bool stopStopWatch = false;

    private int hintCounter = 0;

    /// <summary>
    /// Latched true by SetConfirmed and never reset, so after the first confirmation Update judges
    /// whatever the field holds on every frame.
    /// </summary>
    private bool confirmed = false;
    
    void Start()
    {
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);
        // Sets up ads here so MakeHint can later request an interstitial through the assigned
        // Admob instance.
        adController.InitAdmob();
        gameObject.GetComponent<AudioSource>().Play();
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    IEnumerator Stopwatch(){
        // One pass per starting second; once stopStopWatch is set, the remaining passes only show
        // the idle clock and hide the hint.
        for (int i = stopwatchValue; i >= 1; i--){
            if (stopStopWatch == false){
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1.0f);
                // Rechecked after the wait so an answer confirmed during that second does not cost
                // another second.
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
        // ToLower makes the comparison case-insensitive. Example: confirming "VwXyZ" with 25
        // seconds left gives three stars, with 15 two, with 5 one.
        if (inputText.text.ToLower() == "vwxyz" && confirmed == true && stopwatchValue >= 20 && stopwatchValue <= 30){
            if (appearComponentsCounter == 0){
                StartCoroutine(InstantiateThreeStars());
                //Stop the Stopwatch
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        } else if (inputText.text.ToLower() == "vwxyz" && confirmed == true && stopwatchValue >= 10 && stopwatchValue < 20){
            if (appearComponentsCounter == 0){
                StartCoroutine(InstantiateTwoStars());
                //Stop the Stopwatch
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        } else if (inputText.text.ToLower() == "vwxyz" && confirmed == true && stopwatchValue > 0 && stopwatchValue < 10){
            if (appearComponentsCounter == 0){
                StartCoroutine(InstantiateOneStars());
                //Stop the Stopwatch
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        } else if (stopwatchValue == 0 || (inputText.text.ToLower() != "vwxyz" && confirmed == true)){
            // These UI changes repeat every frame while this condition holds; the counter limits
            // only the sound, reload arrow and stop.
            componentsGroup.SetActive(false);
            tryAgainText.SetActive(true);
            hint.SetActive(false);
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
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
    /// Star copies appear half a second apart, parented to the object named Canvas with their
    /// values kept as local ones, then the next arrow appears.
    /// </summary>
    IEnumerator InstantiateThreeStars(){
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 50f));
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

    /// <summary>
    /// The only place confirmed becomes true; Update does not judge the answer before this is
    /// called.
    /// </summary>
    public void SetConfirmed(){
        confirmed = true;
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
            // Prefills the field with the first three letters; the player still has to type the
            // rest and confirm.
            inputText.text = "VWX";
        }
        // Counts every call, so only the first press shows the ad and prefills the text.
        hintCounter++;
    }

    public void NextScene(){
        // Loads the scene at fixed build index 76.
        SceneManager.LoadScene(76);
    }

    
}
