/*
 * Runs a timed answer-entry level in which the player types into inputText and Update judges that
 * text against "90" only after SetConfirmation has been called. A correct confirmed answer starts
 * the three-star coroutine. A wrong confirmed answer, or the countdown reaching zero, hides the
 * puzzle, shows the try-again text, plays the wrong sound and shows the reload arrow. The
 * Stopwatch coroutine counts down each second until either outcome sets stopStopWatch. MakeHint
 * gives a one-time hint behind an interstitial ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene5 : MonoBehaviour
{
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
    public GameObject questionText;
    public GameObject lastFruitLeft;
    public GameObject lastFruitMiddle;
    public GameObject lastFruitRight;
    public GameObject lastNumberLeft;
    public GameObject lastNumberMiddle;
    public GameObject lastNumberRight;
    public GameObject componentsGroup;
    public GameObject tryAgainText;
    public GameObject confirmationButton;

    public AdController adController;






    private int appearComponentsCounter;
    private bool stopStopWatch;
    /// <summary>
    /// Counts MakeHint calls; only the first call shows the ad and reveals the numbers.
    /// </summary>
    private int hintCounter;
    /// <summary>
    /// False until SetConfirmation is called, which keeps Update from judging the answer while it
    /// is still being typed.
    /// </summary>
    private bool confirmation;






    // Use this for initialization
    void Start ()
	{
        // Stores this level's build index under LevelReached on each start.
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);
        adController.InitAdmob();
        gameObject.GetComponent<AudioSource>().Play();
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }
    IEnumerator Stopwatch()
    {
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (stopStopWatch == false)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);

                yield return new WaitForSeconds(1);

                // Rechecked after the wait so that an answer judged during this second leaves the
                // shown value unchanged.
                if (stopStopWatch == false) stopwatchValue--;
                PrintStopwatchValue();
            }
            else
            {
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);
                // Once the countdown is stopped, the hint object is hidden on each idle pass.
                hint.SetActive(false);

                yield return new WaitForSeconds(1);
            }
        }
    }






    // Update is called once per frame
    void Update ()
	{
        // This check comes before the failure branch, so a confirmed correct answer wins even if
        // the countdown has just reached zero.
        if (inputText.text.ToLower() == "90" && confirmation)
        {
            if (appearComponentsCounter == 0)
            {
                confirmationButton.SetActive(false);

                StartCoroutine(InstantiateThreeStars());
                stopStopWatch = true;
                appearComponentsCounter++;

                questionText.SetActive(false);
            }
        }
        else if (stopwatchValue == 0 || inputText.text.ToLower() != "90" && confirmation)
        {
            componentsGroup.SetActive(false);
            tryAgainText.SetActive(true);        

            hint.SetActive(false);

            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);

            if (appearComponentsCounter == 0)
            {
                Instantiate(wrongSound, transform.position, Quaternion.identity);

                reloadArrow.SetActive(true);

                stopStopWatch = true;
                appearComponentsCounter++;

                questionText.SetActive(false);
            }
        }
    }






    IEnumerator InstantiateThreeStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0.0f, 0.0f, 50.0f));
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






    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();        
    }






    public void SetConfirmation()
    {
        confirmation = true;
    }



    public void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
    public void QuitGame()
    {
        Application.Quit();
    }
    /// <summary>
    /// Later calls only increase hintCounter, so the ad and the swap from fruit images to number
    /// images happen once.
    /// </summary>
    public void MakeHint()
    {
        if(hintCounter == 0)
        {
            adController.ShowInterestialAd();

            lastFruitLeft.SetActive(false);
            lastFruitMiddle.SetActive(false);
            lastFruitRight.SetActive(false);

            lastNumberLeft.SetActive(true);
            lastNumberMiddle.SetActive(true);
            lastNumberRight.SetActive(true);
        }

        hintCounter++;
    }
    public void NextScene()
    {
        // Loads build index 72 directly.
        SceneManager.LoadScene(72);
    }
}
