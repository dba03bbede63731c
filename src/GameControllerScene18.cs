/*
 * Runs a timed answer level. A coroutine counts the stopwatch down once per second, while Update
 * reads the typed answer on every frame and grades it against "35" once SetConfirmed has armed it.
 * A correct answer stops the clock and starts a coroutine that reveals one to three stars, chosen
 * by the seconds left, and then shows the next arrow. A wrong answer, or a clock that reaches
 * zero, shows the reload arrow instead. Update and the coroutines share appearComponentsCounter
 * and stopStopWatch, so only the first outcome takes effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene18 : MonoBehaviour
{
    public Text stopwatchValueText;
    public InputField inputText;
    /// <summary>
    /// Set in the Inspector as the starting seconds. It also sets how many times the countdown loop
    /// runs, and it is the score that the star ranges in Update read.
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
    public AdController adController;

    /// <summary>
    /// Once-only guard. The first outcome branch to run raises it to 1, so later frames skip that
    /// branch's actions even though its condition still matches. For example, after a wrong answer
    /// frozen at 25, retyping "35" meets the three-star test but does nothing.
    /// </summary>
    private int appearComponentsCounter = 0;
    private bool stopStopWatch = false;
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
      // Runs exactly the starting number of iterations, each lasting one second. After
      // stopStopWatch is set, the remaining iterations only keep the idle clock shown and the hint
      // hidden.
      for(int i = stopwatchValue; i >= 1 ; i--)
      {
        if(!stopStopWatch)
        {
          idleStopwatchClock.SetActive(false);
          animatedStopwatchClock.SetActive(true);

          yield return new WaitForSeconds(1);

          // Checked again after the wait because an answer can be graded during that second.
          // Without this check, the shown score would drop once more after grading.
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
      // With a start of 30, confirming "35" with 25 seconds left gives three stars, with 15 left
      // gives two, and with 5 left gives one.
      if(inputText.text.ToLower() == "35" && confirmed && stopwatchValue >= 20 && stopwatchValue <= 30)
      {
        if(appearComponentsCounter == 0)
        {
          questionText.SetActive(false);
          StartCoroutine(InstantiateThreeStars());
          stopStopWatch = true;
          appearComponentsCounter++;
        }

      }
      else if (inputText.text.ToLower() == "35" && confirmed && stopwatchValue >= 10 && stopwatchValue < 20)
      {
        if(appearComponentsCounter == 0)
        {
          questionText.SetActive(false);
          StartCoroutine(InstantiateTwoStars());
          stopStopWatch = true;
          appearComponentsCounter++;
        }

      }
      else if (inputText.text.ToLower() == "35" && confirmed && stopwatchValue > 0 && stopwatchValue < 10)
      {
        if(appearComponentsCounter == 0)
        {
          questionText.SetActive(false);
          StartCoroutine(InstantiateOneStars());
          stopStopWatch = true;
          appearComponentsCounter++;
        }

      }
      else if(stopwatchValue == 0 || (inputText.text.ToLower() != "35" && confirmed))
      {
        // The hiding calls here run on every frame this branch matches. Only the sound, the reload
        // arrow and the stop are behind the guard.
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
      // Each star is a copy of a template Image, rotated about Z. Reparenting with
      // worldPositionStays false keeps the given position and rotation as local values under the
      // object named "Canvas".
      Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
      tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
      // The half-second waits stagger the stars, and the final one-second wait holds back the next
      // arrow until they have appeared.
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

    /// <summary>
    /// This is the only place confirmed becomes true, and it is never reset. Grading therefore
    /// starts on the next Update and stays armed.
    /// </summary>
    public void SetConfirmed()
    {
      confirmed = true;

    }

    private void PrintStopwatchValue()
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
      // Requests the interstitial ad and then loads build index 58 straight away.
      adController.ShowInterestialAd();
      SceneManager.LoadScene(58);
    }

    public void NextScene()
    {
      SceneManager.LoadScene(59);
    }
}
