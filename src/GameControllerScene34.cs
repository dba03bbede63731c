/*
 * Runs a timed balance puzzle: a coroutine counts the stopwatch down each second, public setters
 * record which side received a weight and which holder was touched, and Update turns those flags
 * into a result every frame. A matching side ends the round with one to three stars chosen by the
 * seconds left, while a mismatched side or an expired timer shows the reload arrow. Update sets
 * stopStopWatch to freeze the countdown, and appearComponentsCounter keeps each outcome's one-off
 * effects to a single run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene34 : MonoBehaviour
{
    public Text stopwatchValueText;
    /// <summary>
    /// Seconds left; the inspector value is the starting count, and Update grades by it.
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
    public GameObject Scale;
    public GameObject leftWeight;
    public GameObject rightWeight;

    public AdController adController;

    /// <summary>
    /// Stays 0 until an outcome fires and is then raised, so stars, sound or arrow are spawned once
    /// even though Update keeps matching the same branch.
    /// </summary>
    private int appearComponentsCounter;
    private bool stopStopWatch;
    private bool leftWeightAdded;
    private bool rightWeightAdded;
    private bool leftHolderTouched;
    private bool rightHolderTouched;
    /// <summary>
    /// 0 while undecided, 1 when the weight and the touched holder are on the same side, 2 when
    /// they differ; only CheckCorrectTouch sets it.
    /// </summary>
    private int correctTouch;

    // Start is called before the first frame update
    void Start()
    {
        // Writes this scene's build index to PlayerPrefs under LevelReached on every entry.
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);

        adController.InitAdmob();
        gameObject.GetComponent<AudioSource>().Play();

        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    /// <summary>
    /// Loops once per starting second with a one-second wait; frozen passes still use up an
    /// iteration, so the coroutine ends after the initial number of seconds either way.
    /// </summary>
    IEnumerator Stopwatch()
    {
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (!stopStopWatch)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);

                yield return new WaitForSeconds(1f);

                // Rechecked after the wait because Update may stop the clock during that second;
                // e.g. a correct answer at 25 keeps 25 instead of dropping to 24.
                if (!stopStopWatch) stopwatchValue -= 1;
                PrintStopwatchValue();

            }
            else
            {
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);
                hint.SetActive(false);
                yield return new WaitForSeconds(1f);
            }
        }

    }

    // Update is called once per frame
    void Update()
    {
        // Flags become correctTouch first so the branches below see this frame's state.
        CheckCorrectTouch();
        // Grading by seconds left: 20–30 gives three stars, 10–19 two, 1–9 one; e.g. a correct
        // answer with 14 left starts InstantiateTwoStars.
        if (correctTouch == 1 && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);
                StartCoroutine(InstantiateThreeStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
        else if (correctTouch == 1 && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);
                StartCoroutine(InstantiateTwoStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
        else if (correctTouch == 1 && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                questionText.SetActive(false);
                StartCoroutine(InstantiateOneStars());
                stopStopWatch = true;
                appearComponentsCounter += 1;
            }
        }
        else if (stopwatchValue == 0 || correctTouch == 2)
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
                appearComponentsCounter += 1;
            }
        }

    }

    /// <summary>
    /// Spawns tilted star copies under the object named Canvas, half a second apart, keeping their
    /// local values since SetParent gets false; the next arrow follows a second later.
    /// </summary>
    IEnumerator InstantiateThreeStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0f, 0f, 50f));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);

        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);

        Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0f, 0f, 50f));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1f);
        nextArrow.SetActive(true);
    }

    IEnumerator InstantiateTwoStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0f, 0f, 50f));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(0.5f);

        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1f);
        nextArrow.SetActive(true);
    }

    IEnumerator InstantiateOneStars()
    {
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0f, 0f, 20f));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1f);
        nextArrow.SetActive(true);
    }

    /// <summary>
    /// Shows the weight on the named side and sets the scale animator State to 1 for left or 2 for
    /// right; other names are ignored.
    /// </summary>
    public void SetWeightPlaceName(string weightPlaceName)
    {
        if(weightPlaceName == "Left Weight Detector")
        {
            leftWeight.SetActive(true);
            Scale.GetComponent<Animator>().SetInteger("State", 1);
            leftWeightAdded = true;
        }
        else if(weightPlaceName == "Right Weight Detector")
        {
            rightWeight.SetActive(true);
            Scale.GetComponent<Animator>().SetInteger("State", 2);
            rightWeightAdded = true;
        }
    }

    /// <summary>
    /// Names other than the two detectors are ignored, and both flags can end up true.
    /// </summary>
    public void SetHolderTouched(string holderName)
    {
        if(holderName == "Left Touch Detector")
        {
            leftHolderTouched = true;
        }
        else if (holderName == "Right Touch Detector")
        {
            rightHolderTouched = true;
        }
    }

    /// <summary>
    /// Branches are tested in order and the first match wins; with no weight added or no holder
    /// touched, correctTouch keeps its previous value.
    /// </summary>
    void CheckCorrectTouch()
    {
       if(leftWeightAdded && leftHolderTouched)
        {
            correctTouch = 1;
        }
        else if (leftWeightAdded && rightHolderTouched)
        {
            correctTouch = 2;
        }
        else if(rightWeightAdded && rightHolderTouched)
        {
            correctTouch = 1;
        }
        else if (rightWeightAdded && leftHolderTouched)
        {
            correctTouch = 2;
        }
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

    /// <summary>
    /// Shows an interstitial through adController, then loads build index 7.
    /// </summary>
    public void MakeHint()
    {
        adController.ShowInterestialAd();
        SceneManager.LoadScene(7);
    }

    public void NextScene()
    {
        SceneManager.LoadScene(8);
    }
}
