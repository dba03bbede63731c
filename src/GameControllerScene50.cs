/*
 * Runs a timed touch level in which each call to IncrementCorrectTouchCounter counts one correct
 * touch. Update awards stars once three touches are counted, tiered by the seconds left. If the
 * countdown reaches zero first, Update hides the question and hint, plays the wrong sound and
 * shows the reload arrow. The Stopwatch coroutine and Update share stopStopWatch to freeze the
 * countdown after either outcome, and appearComponentsCounter limits each outcome to one firing.
 * MakeHint shows an ad and then leaves for another scene instead of revealing anything here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene50 : MonoBehaviour
{
    public Text stopwatchValueText;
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

    public AdController adController;



    /// <summary>
    /// Stays 0 before an outcome and becomes 1 after; it guards the one-shot steps in Update, which
    /// would otherwise repeat on every frame.
    /// </summary>
    private int appearComponentsCounter;
    private bool stopStopWatch;

    /// <summary>
    /// Raised by one per call without checking which object was touched; Update looks only for
    /// exactly 3.
    /// </summary>
    private int correctTouchCounter;







    // Use this for initialization
    void Start ()
	{
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);
        adController.InitAdmob();
        gameObject.GetComponent<AudioSource>().Play();
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }
    IEnumerator Stopwatch()
    {
        // Loops once per starting second; after stopStopWatch is set, it keeps idling one second
        // per pass without changing stopwatchValue.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (stopStopWatch == false)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);

                yield return new WaitForSeconds(1);

                // Rechecked after the wait so that a third touch during this second keeps the
                // shown value; for example, 20 stays 20 and earns three stars.
                if (stopStopWatch == false) stopwatchValue--;
                PrintStopwatchValue();
            }
            else
            {
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);
                hint.SetActive(false);

                yield return new WaitForSeconds(1);
            }
        }
    }






    // Update is called once per frame
    void Update ()
	{
        // Star tiers by the seconds left when the third touch is counted: 20 to 30 gives three
        // stars, 10 to 19 gives two, and 1 to 9 gives one. For example, 9 seconds left gives one
        // star.
        if (correctTouchCounter == 3 && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);

                StartCoroutine(InstantiateThreeStars());
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (correctTouchCounter == 3 && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);

                StartCoroutine(InstantiateTwoStars());
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (correctTouchCounter == 3 && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);

                StartCoroutine(InstantiateOneStars());
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
        else if (stopwatchValue == 0)
        {
            questionText.SetActive(false);

            hint.SetActive(false);

            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);

            if (appearComponentsCounter == 0)
            {
                Instantiate(wrongSound, transform.position, Quaternion.identity);

                reloadArrow.SetActive(true);

                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
    }






    IEnumerator InstantiateThreeStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 50.0f));
        // SetParent with worldPositionStays false keeps the copy's local values under the object
        // named Canvas; the lookup by name is repeated for each star.
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);

        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 20.0f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);

        Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 50.0f));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1);

        nextArrow.SetActive(true);
    }
    IEnumerator InstantiateTwoStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 50.0f));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);

        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 20.0f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1);

        nextArrow.SetActive(true);
    }
    IEnumerator InstantiateOneStars()
    {
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 20.0f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1);

        nextArrow.SetActive(true);
    }






    /// <summary>
    /// Each call counts one correct touch toward the three that Update waits for.
    /// </summary>
    public void IncrementCorrectTouchCounter()
    {
        correctTouchCounter++;
    }


    
    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();        
    }






    public void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    public void MakeHint()
    {
        // Shows the interstitial ad and then loads build index 88 in the same call, leaving this
        // level.
        adController.ShowInterestialAd();
        SceneManager.LoadScene(88);
    }
    public void NextScene()
    {
        // Loads build index 89 directly.
        SceneManager.LoadScene(89);
    }
}
