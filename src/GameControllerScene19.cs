/*
 * Runs the same timed answer level with "87" as the accepted text. A per-second countdown
 * coroutine and a per-frame grading Update share stopwatchValue, stopStopWatch and
 * appearComponentsCounter. The first frame where the confirmed answer is right with time left
 * stops the clock and starts a one-, two- or three-star reveal followed by the next arrow. A wrong
 * confirmed answer, or a clock at zero, shows the reload arrow. Unlike the other hints, MakeHint
 * stays in the scene and drives an Animator on parking1.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene19 : MonoBehaviour
{
    public Text stopwatchValueText;
    public InputField inputText;
    /// <summary>
    /// Starting seconds from the Inspector. The countdown loop runs this many times, and Update's
    /// star ranges read the value as it drops.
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
    public GameObject tryAgainText;
    public GameObject componentsGroup;
    public GameObject canvasComponentsGroup;
    public GameObject questionText;
    public GameObject parking1;
    public AdController adController;

    /// <summary>
    /// Raised to 1 by whichever outcome runs first. After that, no branch repeats its coroutine,
    /// sound or arrow, even if the input text later changes.
    /// </summary>
    private int appearComponentsCounter = 0;
    private bool stopStopWatch = false;
    /// <summary>
    /// Counts MakeHint calls so that only the first one shows an ad and starts the animation.
    /// </summary>
    private int hintCounter = 0;
    private bool confirmed = false;
    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);

      adController.InitAdmob();
      gameObject.GetComponent<AudioSource>().Play();
      stopwatchValueText.text = stopwatchValue.ToString();

      StartCoroutine(Stopwatch());
    }

    IEnumerator Stopwatch()
    {
      for(int i = stopwatchValue; i >= 1 ; i--)
      {
        if(!stopStopWatch)
        {
          idleStopwatchClock.SetActive(false);
          animatedStopwatchClock.SetActive(true);

          yield return new WaitForSeconds(1);

          // Tested again after the one-second wait so that a grade made during the wait freezes
          // the score at its graded value.
          if(!stopStopWatch) stopwatchValue--;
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
    void Update()
    {
      // Example with a start of 30: confirming "87" with 22 left gives three stars, with 12 left
      // gives two, and with 3 left gives one. With more than 30 left, no branch matches and the
      // answer waits until the count falls to 30.
      if(inputText.text.ToLower() == "87" && confirmed && stopwatchValue >= 20 && stopwatchValue <= 30)
      {
        if(appearComponentsCounter == 0)
        {
          questionText.SetActive(false);
          StartCoroutine(InstantiateThreeStars());
          stopStopWatch = true;
          appearComponentsCounter++;
        }
      }
      else if (inputText.text.ToLower() == "87" && confirmed && stopwatchValue >= 10 && stopwatchValue < 20)
      {
        if(appearComponentsCounter == 0)
        {
          questionText.SetActive(false);
          StartCoroutine(InstantiateTwoStars());
          stopStopWatch = true;
          appearComponentsCounter++;
        }
      }
      else if (inputText.text.ToLower() == "87" && confirmed && stopwatchValue > 0 && stopwatchValue < 10)
      {
        if(appearComponentsCounter == 0)
        {
          questionText.SetActive(false);
          StartCoroutine(InstantiateOneStars());
          stopStopWatch = true;
          appearComponentsCounter++;
        }
      }
      else if(stopwatchValue == 0 || (inputText.text.ToLower() != "87" && confirmed))
      {
        // The hiding steps here repeat on every frame this failure branch matches. Only the wrong
        // sound, the reload arrow and stopping the clock are guarded.
        questionText.SetActive(false);
        canvasComponentsGroup.SetActive(false);
        componentsGroup.SetActive(false);
        tryAgainText.SetActive(true);
        hint.SetActive(false);
        idleStopwatchClock.SetActive(true);
        animatedStopwatchClock.SetActive(false);

        if(appearComponentsCounter == 0)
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
      // Copies of the star templates are parented to the object named "Canvas" with
      // worldPositionStays false. The given position and Z rotation become local values there,
      // half a second apart.
      Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
      tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
      yield return new WaitForSeconds(0.5f);

      Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
      tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
      yield return new WaitForSeconds(0.5f);

      Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0, 0, 50));
      tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

      yield return new WaitForSeconds(1f);

      nextArrow.SetActive(true);
    }

    IEnumerator InstantiateTwoStars()
    {
      Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
      tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
      yield return new WaitForSeconds(0.5f);

      Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
      tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

      yield return new WaitForSeconds(1f);

      nextArrow.SetActive(true);
    }

    IEnumerator InstantiateOneStars()
    {
      Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
      tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

      yield return new WaitForSeconds(1f);

      nextArrow.SetActive(true);
    }

    private void PrintStopwatchValue()
    {
      stopwatchValueText.text = stopwatchValue.ToString();
    }

    public void SetConfirmed()
    {
      confirmed = true;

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
      if(hintCounter == 0)
      {
        adController.ShowInterestialAd();
        // Sets the Animator integer "State" on parking1 to 1, leaving the scene loaded and the
        // countdown running.
        parking1.GetComponent<Animator>().SetInteger("State", 1);
      }
      hintCounter++;
    }

    public void NextScene()
    {
      // Loads build index 85 when the next arrow is used.
      SceneManager.LoadScene(85);
    }
}
