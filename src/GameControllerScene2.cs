/*
 * Runs a drag-the-magnet level. A coroutine counts the stopwatch down once per second while Update
 * watches two flags. DetectMagnetController sets these flags through SetMagnetizedYesMetal and
 * SetMagnetizedNoMetal when a "Magnet" collider enters an object tagged "Yes Metal" or "No Metal".
 * A Yes Metal contact stops the clock, removes the magnet's DragController, and reveals stars by
 * the time left, then the next arrow. A No Metal contact, or a clock at zero, shows the reload
 * arrow instead. appearComponentsCounter lets only the first outcome take effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene2 : MonoBehaviour
{
    public Text stopwatchValueText;
    /// <summary>
    /// Starting seconds from the Inspector. It limits the countdown loop's iterations and is
    /// compared against the star ranges on every frame.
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
    public GameObject magnet;
    public GameObject questionText;
    public GameObject wrongSound;
    public AdController adController;

    /// <summary>
    /// Guard for one-time outcome actions. After the first outcome raises it to 1, later frames
    /// never restart star coroutines or replay the wrong sound.
    /// </summary>
    private int appearComponentsCounter = 0;
    private bool stopStopWatch = false;
    /// <summary>
    /// Both flags only ever become true during a scene run. If both are set, and 1 to 30 seconds
    /// remain, the Yes Metal branches win because they are tested first.
    /// </summary>
    private bool magnetizedNoMetal = false;
    private bool magnetizedYesMetal = false;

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
      // Loops once per starting second. After a stop, the remaining iterations only keep the idle
      // clock on and the hint off.
      for(int i = stopwatchValue; i >= 1 ; i--)
      {
        if(!stopStopWatch)
        {
          idleStopwatchClock.SetActive(false);
          animatedStopwatchClock.SetActive(true);

          yield return new WaitForSeconds(1);
          // Checked again after the wait because a contact can be graded during that second. This
          // keeps the displayed value equal to the graded one.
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
      if(magnetizedYesMetal && stopwatchValue >= 20 && stopwatchValue <= 30) //Si el tiempo era de entre 20 y 30 segundos, son 3 estrellas
      {
        if(appearComponentsCounter == 0) //estaban activos los componentes y se desactivan
        {
          StartCoroutine(InstantiateThreeStars());
          stopStopWatch = true;
          appearComponentsCounter++;
          StopMagnetDragMovement();
          questionText.SetActive(false);
        }
      }
      else if(magnetizedYesMetal && stopwatchValue >= 10 && stopwatchValue < 20)
      {
        // Example: a Yes Metal contact with 14 seconds left takes this branch and gives two stars.
        if(appearComponentsCounter == 0)
        {
          StartCoroutine(InstantiateTwoStars());
          stopStopWatch = true;
          appearComponentsCounter++;
          StopMagnetDragMovement();
          questionText.SetActive(false);
        }
      }

      else if(magnetizedYesMetal && stopwatchValue > 0 && stopwatchValue < 10)
      {
        // One to nine seconds left gives one star. A Yes Metal contact above 30 seconds matches no
        // star branch. The flag stays set, so the three-star branch takes it once the count falls
        // to 30.
        if(appearComponentsCounter == 0)
        {
          StartCoroutine(InstantiateOneStars());
          stopStopWatch = true;
          appearComponentsCounter++;
          StopMagnetDragMovement();
          questionText.SetActive(false);
        }
      }
      else if(stopwatchValue == 0 || magnetizedNoMetal)
      {
        // Every step before the guard, including removing the drag component, repeats on each
        // frame this failure branch matches. Only the sound, the reload arrow and the stop happen
        // once.
        hint.SetActive(false);
        idleStopwatchClock.SetActive(true);
        animatedStopwatchClock.SetActive(false);

        StopMagnetDragMovement();
        questionText.SetActive(false);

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
      // Each star is a rotated copy of its template, parented under the object named "Canvas" with
      // worldPositionStays false. The copy keeps the given position and rotation as local values.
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

     public void SetMagnetizedNoMetal() //esta función la llama el detector de magneto si ha tocado materiales No Metal
     {
       magnetizedNoMetal = true;
     }

     public void SetMagnetizedYesMetal()//esta función la llama el detector de magneto si ha tocado materiales Yes Metal
     {
       magnetizedYesMetal = true;
     }

     public void ReloadScene()
     {
       SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
     }

     public void QuitGame()
     {
       Application.Quit();
     }

     private void StopMagnetDragMovement() //Paramos el movimiento del magnet, al traducir el magnet a la tornillería
     {
       Destroy(magnet.GetComponent<DragController>());
     }

     public void MakeHint()
     {
       // Requests the interstitial ad, then immediately loads build index 5. NextScene loads index
       // 6.
       adController.ShowInterestialAd();
       SceneManager.LoadScene(5);
     }

     public void NextScene()
     {
       SceneManager.LoadScene(6);
     }
}
