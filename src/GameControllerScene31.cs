/*
 * Runs a timed level that is won when laughCounter reaches 10 before the countdown ends. Start
 * launches the Stopwatch coroutine, which lowers stopwatchValue once per second, while
 * MakeMeLaughController raises laughCounter through AddLaughCounter. Update polls both values
 * every frame. On the first frame that meets the win or time-out condition, it shows the result,
 * sets stopStopWatch to freeze the count and bumps appearComponentsCounter so that result runs
 * once. The star coroutines then reveal star copies and the next arrow. Button handlers reload,
 * quit, open a hint scene after an ad, or move on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControllerScene31 : MonoBehaviour
{
    // Main properties
    public Text stopwatchValueText;
    /// <summary>
    /// Seconds left. The Inspector value is both the starting count and the number of passes the
    /// Stopwatch loop makes; stopwatchValueText mirrors it.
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


    // sound game objects
    public GameObject wrongSound;


    public GameObject questionText;

    public GameObject kidSad;
    public GameObject kidHappy;

    public AdController adController;


    /// <summary>
    /// Stays zero until a result is shown; Update increments it so that each result branch fires
    /// only once.
    /// </summary>
    private int appearComponentsCounter = 0;
    
    /// <summary>
    /// Set when a result appears; from then on the Stopwatch coroutine stops decrementing and shows
    /// the idle clock.
    /// </summary>
    private bool stopStopWatch = false;
    /// <summary>
    /// Raised by AddLaughCounter; the three win branches require it to equal 10.
    /// </summary>
    private int laughCounter = 0;

    void Start()
    {
        // Stores this scene's build index under the LevelReached key in PlayerPrefs, so progress
        // is saved as soon as the level opens.
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);
        
        adController.InitAdmob();
        
        // Needs an AudioSource on this same GameObject, since GetComponent looks only here.
        gameObject.GetComponent<AudioSource>().Play();
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    private IEnumerator Stopwatch()
    {
        // Makes as many one-second passes as the starting stopwatchValue. Passes after a result
        // only idle, so the coroutine ends by itself after that many seconds in total.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (!stopStopWatch)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);

                yield return new WaitForSeconds(1.0f);

                // Checked again after the wait because a result may have come during that second;
                // otherwise the shown value would drop one below the value Update judged.
                if (!stopStopWatch) stopwatchValue--;
                PrintStopwatchValue();
            }
            else
            {
                // Once stopped, each remaining pass keeps the idle clock showing and the hint
                // hidden.
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);

                hint.SetActive(false);

                yield return new WaitForSeconds(1.0f);
            }
        }
    }

    private void Update()
    {
        // The star count depends on the seconds left when laughCounter is 10: 20 to 30 gives three
        // stars, 10 to 19 gives two and 1 to 9 gives one. For example, starting at 30 and reaching
        // ten laughs after 12 ticks leaves 18, so the two-star branch runs.
        if (laughCounter == 10 && stopwatchValue >= 20 && stopwatchValue <= 30)
        {  
            // Only the first frame that meets the condition shows the result; on later frames the
            // counter is 1 and this block is skipped.
            if (appearComponentsCounter == 0)
            {
                // appear three stars 
                // make kid happy
                // remake the text
                makeKidHappy();
                questionText.SetActive(false);

                StartCoroutine(InstantiateThreeStars());

                stopStopWatch = true;
                appearComponentsCounter++;
            }            
        }
        else if (laughCounter == 10 && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            if (appearComponentsCounter == 0)
            {
                // appear two star 
                // make kid happy
                // remake the kid reaction
                makeKidHappy();
                questionText.SetActive(false);

                StartCoroutine(InstantiateTwoStars());

                stopStopWatch = true;
                appearComponentsCounter++;
            }            
        }
        else if (laughCounter == 10 && stopwatchValue > 0 && stopwatchValue < 10)
        {
            if (appearComponentsCounter == 0)
            {
                // appear one star 
                // make kid happy
                // remake the kid reaction
                makeKidHappy();
                questionText.SetActive(false);

                StartCoroutine(InstantiateOneStars());

                stopStopWatch = true;
                appearComponentsCounter++;
            }            
        }
        else if (stopwatchValue == 0)
        {
            // kid is sad 
            questionText.SetActive(false);
            // This is the time-out branch, and these hide and switch calls repeat every frame
            // while the value is 0. After a win the value is frozen above zero, so this branch
            // never follows a win.
            hint.SetActive(false);

            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);

            // The wrong sound and the reload arrow appear only once, guarded by the same counter
            // as the win branches.
            if (appearComponentsCounter == 0)
            {
                Instantiate(wrongSound, transform.position, Quaternion.identity);
                reloadArrow.SetActive(true);

                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
    }

    /// <summary>
    /// Copies each star template at its own position, tilted 50, 20 and 50 degrees on Z, half a
    /// second apart. It then waits one second and shows the next arrow.
    /// </summary>
    private IEnumerator InstantiateThreeStars()
    {
        // left star
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
        // Looks up the object named Canvas and parents the copy to it. Passing false keeps the
        // copy's local position, rotation and scale values instead of its world placement.
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);

        // middle star
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);

        // right star
        Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0, 0, 50));
        tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1.0f);

        // set next arrow
        nextArrow.SetActive(true);
    }

    /// <summary>
    /// Same sequence as the three-star reveal, but only the left and middle stars.
    /// </summary>
    private IEnumerator InstantiateTwoStars()
    {
        // left star
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
        tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(0.5f);

        // middle star
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1.0f);

        // set next arrow
        nextArrow.SetActive(true);
    }

    /// <summary>
    /// Shows only the middle star, then the next arrow after one second.
    /// </summary>
    private IEnumerator InstantiateOneStars()
    {
        // middle star
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);
        yield return new WaitForSeconds(1.0f);

        // set next arrow
        nextArrow.SetActive(true);
    }

    /// <summary>
    /// Called by MakeMeLaughController each time the pointer enters its collider.
    /// </summary>
    public void AddLaughCounter()
    {
        laughCounter += 1;
    }

    private void makeKidHappy()
    {
        kidSad.SetActive(false);
        kidHappy.SetActive(true);
    }

    private void PrintStopwatchValue()
    {      
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    public void ReloadScene()
    {
        // Reloading the scene creates this component anew, so the countdown, laughCounter and the
        // one-shot guard all start over.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void QuitGame()
    {
        Application.Quit();        
    }

    public void MakeHint()
    {
        // Shows the interstitial ad first, then loads a fixed build index as the hint scene.
        adController.ShowInterestialAd();

        SceneManager.LoadScene(40);
    }

    public void NextScene()
    {
        // Loads a fixed build index as the next level.
        SceneManager.LoadScene(41);
    }
}
