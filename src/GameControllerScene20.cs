/*
 * Runs a number-picking level. IncrementInputValue and DecrementInputValue change an integer that
 * Update shows on every frame and grades against 7 once SetConfirmed arms it. A per-second
 * countdown coroutine shares stopwatchValue with Update, which picks one, two or three stars from
 * the seconds left on a correct answer. A wrong confirmed value, or a clock at zero, shows the
 * reload arrow. MakeHint can set the value to the accepted answer once. appearComponentsCounter
 * and stopStopWatch let only the first outcome take effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene20 : MonoBehaviour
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
    public GameObject componentsGroup;
    public GameObject tryAgainText;
    public GameObject questionText;
    /// <summary>
    /// Label that mirrors inputValue. Start and Update both write it, so it always shows the
    /// current count.
    /// </summary>
    public Text inputNumber;
    public AdController adController;

    private int appearComponentsCounter = 0;
    private bool stopStopWatch = false;
    private int hintCounter = 0;
    /// <summary>
    /// Starts at 0 by default and has no bounds. For example, one decrement from the start gives
    /// -1.
    /// </summary>
    private int inputValue;
    private bool confirmed = false;

    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);

      adController.InitAdmob();
      gameObject.GetComponent<AudioSource>().Play();
      stopwatchValueText.text = stopwatchValue.ToString();

      StartCoroutine(Stopwatch());

      // Shows the initial 0 before the first Update, which rewrites the label anyway.
      inputNumber.text = inputValue.ToString();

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
        // Rewritten on every frame, so changes from IncrementInputValue, DecrementInputValue and
        // MakeHint show up without any UI code of their own.
        inputNumber.text = inputValue.ToString();

      // Example with a start of 30: confirming 7 with 24 seconds left gives three stars, with 11
      // left gives two, and with 4 left gives one.
      if(inputValue == 7 && confirmed && stopwatchValue >= 20 && stopwatchValue <= 30)
      {
        if(appearComponentsCounter == 0)
        {
          questionText.SetActive(false);
          StartCoroutine(InstantiateThreeStars());
          stopStopWatch = true;
          appearComponentsCounter++;
        }
      }
      else if (inputValue == 7 && confirmed && stopwatchValue >= 10 && stopwatchValue < 20)
      {
        if(appearComponentsCounter == 0)
        {
          questionText.SetActive(false);
          StartCoroutine(InstantiateTwoStars());
          stopStopWatch = true;
          appearComponentsCounter++;
        }
      }
      else if (inputValue == 7 && confirmed && stopwatchValue > 0 && stopwatchValue < 10)
      {
        if(appearComponentsCounter == 0)
        {
          questionText.SetActive(false);
          StartCoroutine(InstantiateOneStars());
          stopStopWatch = true;
          appearComponentsCounter++;
        }
      }
      else if(stopwatchValue == 0 || (inputValue != 7 && confirmed && appearComponentsCounter == 0))
      {
        // 3: These run every frame on a timeout and once for a wrong answer. Only the sound and
        // the reload arrow are guarded.
        questionText.SetActive(false);
        componentsGroup.SetActive(false);
        tryAgainText.SetActive(true);
        hint.SetActive(false);
        idleStopwatchClock.SetActive(true);
        animatedStopwatchClock.SetActive(false);

        // After a correct answer, the clock is frozen above zero and the counter is 1. Changing
        // inputValue afterwards therefore cannot trigger the failure branch.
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
      // Star copies keep the template position and a Z rotation of 50 or 20 as local values under
      // "Canvas". They appear half a second apart, and the next arrow follows one second after the
      // last.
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

    /// <summary>
    /// Each call adds exactly one. Update checks the new value on the next frame only if confirmed
    /// is already set.
    /// </summary>
    public void IncrementInputValue()
    {
      inputValue++;
    }

    public void DecrementInputValue()
    {
      inputValue--;
    }

    public void SetConfirmed()
    {
      // The only place confirmed becomes true, and it is never reset. From the next frame on,
      // Update grades whatever inputValue holds.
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
      if(hintCounter == 0)
      {
        adController.ShowInterestialAd();
        // Sets the value to the one Update accepts, so only confirming is still needed. Later
        // calls only raise hintCounter.
        inputValue = 7;
      }

      hintCounter++;
    }

    public void NextScene()
    {
      // Loads build index 60 when the next arrow is used.
      SceneManager.LoadScene(60);
    }
}
