/*
 * Runs a timed touch round. A coroutine counts the stopwatch down once per second, while outside
 * callers advance a correct-touch counter through IncrementCorrectTouch. Each frame, Update polls
 * both values and shows the matching prompt. Once six touches are in, it awards one to three stars
 * based on the time left. A timeout or a wrong touch (counter forced to 7) shows the retry screen
 * instead. Either outcome sets stopStopWatch to freeze the countdown, and appearComponentsCounter
 * makes each outcome fire only once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameControllerScene48 : MonoBehaviour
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
    public GameObject wrongSound;
    public Text questionText;
    public GameObject tryAgain;
    public GameObject innerQuestionText1;
    public GameObject innerQuestionText2;
    public GameObject innerQuestionText3;
    public GameObject innerQuestionText4;
    public GameObject innerQuestionText5;
    public GameObject innerQuestionText6;
    public GameObject ballonGroup;
    public AdController adController;

    /// <summary>
    /// Stays 0 until an outcome fires; raising it makes each outcome block in Update run only on
    /// its first frame.
    /// </summary>
    private int appearComponentsCounter;
    /// <summary>
    /// Set by Update when the round ends; the countdown coroutine then stops decrementing and shows
    /// the idle clock.
    /// </summary>
    private bool stopStopWatch;
    /// <summary>
    /// Values 0 to 5 pick the visible prompt, 6 means all touches are done, and 7 marks failure.
    /// </summary>
    private int correctTouchCounter;


    // Use this for initialization
    void Start()
    {

        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);

        adController.InitAdmob();

        gameObject.GetComponent<AudioSource>().Play();

        // Shows the starting value before the first one-second tick updates it.
        stopwatchValueText.text = stopwatchValue.ToString();

        StartCoroutine(Stopwatch());
    }

    IEnumerator Stopwatch()
    {
        // The number of iterations is fixed by the starting value, so a start of 30 runs 30
        // one-second steps; after the round stops, the remaining steps only idle.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (!stopStopWatch)
            {
                idleStopwatchClock.SetActive(false);

                animatedStopwatchClock.SetActive(true);

                yield return new WaitForSeconds(1f);

                // Checked again after the wait so that a round ending during this second does not
                // lose one more second from the score.
                if (!stopStopWatch) stopwatchValue--;

                PrintStopwatchValue();

            }
            else
            {

                idleStopwatchClock.SetActive(true);

                animatedStopwatchClock.SetActive(false);

                yield return new WaitForSeconds(1f);

            }
        }
    }


    // Update is called once per frame
    void Update()
    {

        // Runs every frame so the prompt follows correctTouchCounter as soon as it changes.
        ChangeTheQuestionText();

        // Star bands by seconds left after the sixth correct touch: 20 to 30 gives three stars, 10
        // to 19 gives two, and 1 to 9 gives one; for example, finishing with 14 left matches the
        // second branch.
        if (correctTouchCounter == 6 && stopwatchValue >= 20 && stopwatchValue <= 30)
        {
            //3 stars
            if (appearComponentsCounter == 0)
            {

                StartCoroutine(InstantiateThreeStars());

                questionText.text = string.Empty;

                // Freezes the countdown so the stopwatch value, and with it the chosen branch,
                // cannot change on later frames.
                stopStopWatch = true;

                appearComponentsCounter++;

            }

        }
        else if (correctTouchCounter == 6 && stopwatchValue >= 10 && stopwatchValue < 20)
        {
            //2 stars
            if (appearComponentsCounter == 0)
            {

                StartCoroutine(InstantiateTwoStars());

                questionText.text = string.Empty;

                stopStopWatch = true;

                appearComponentsCounter++;

            }

        }
        else if (correctTouchCounter == 6 && stopwatchValue > 0 && stopwatchValue < 10)
        {
            //1 star
            if (appearComponentsCounter == 0)
            {

                StartCoroutine(InstantiateOneStars());

                questionText.text = string.Empty;

                stopStopWatch = true;

                appearComponentsCounter++;

            }

        }
        else if (stopwatchValue == 0 || correctTouchCounter == 7)
        {

            // Reached when time hits 0 (which includes six touches landing at 0, since every star
            // band needs more than 0) or after a wrong touch set the counter to 7; these clock
            // toggles run on every frame, outside the one-time block.
            idleStopwatchClock.SetActive(true);

            animatedStopwatchClock.SetActive(false);
            

            if (appearComponentsCounter == 0)
            {

                // Forcing 7 keeps this branch selected on later frames, because the star branches
                // need exactly 6, and it makes ChangeTheQuestionText hide every prompt.
                correctTouchCounter = 7;

                ballonGroup.SetActive(false);

                tryAgain.SetActive(true);

                Instantiate(wrongSound, transform.position, Quaternion.identity);

                questionText.text = string.Empty;

                reloadArrow.SetActive(true);

                stopStopWatch = true;

                appearComponentsCounter++;

            }

        }

    }

    /// <summary>
    /// Copies the three star images half a second apart, then shows the next arrow one second after
    /// the last star.
    /// </summary>
    IEnumerator InstantiateThreeStars()
    {
        Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
        // Parenting to the object named Canvas with worldPositionStays false keeps the copy's
        // local layout values, so it is placed within the UI.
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

    /// <summary>
    /// Same sequence as the three-star version, without the right star.
    /// </summary>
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

    /// <summary>
    /// Shows only the middle star, then the next arrow one second later.
    /// </summary>
    IEnumerator InstantiateOneStars()
    {
        Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
        tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

        yield return new WaitForSeconds(1f);

        nextArrow.SetActive(true);

    }



    /// <summary>
    /// Shows exactly one prompt, the one numbered correctTouchCounter plus one, so 0 shows the
    /// first and 5 the sixth; 6, 7 or any other value hides them all.
    /// </summary>
    void ChangeTheQuestionText()
    {

        if (correctTouchCounter == 0)
        {

            innerQuestionText1.SetActive(true);
            innerQuestionText2.SetActive(false);
            innerQuestionText3.SetActive(false);
            innerQuestionText4.SetActive(false);
            innerQuestionText5.SetActive(false);
            innerQuestionText6.SetActive(false);

        }
        else if (correctTouchCounter == 1)
        {

            innerQuestionText1.SetActive(false);
            innerQuestionText2.SetActive(true);
            innerQuestionText3.SetActive(false);
            innerQuestionText4.SetActive(false);
            innerQuestionText5.SetActive(false);
            innerQuestionText6.SetActive(false);

        }
        else if (correctTouchCounter == 2)
        {

            innerQuestionText1.SetActive(false);
            innerQuestionText2.SetActive(false);
            innerQuestionText3.SetActive(true);
            innerQuestionText4.SetActive(false);
            innerQuestionText5.SetActive(false);
            innerQuestionText6.SetActive(false);

        }
        else if (correctTouchCounter == 3)
        {

            innerQuestionText1.SetActive(false);
            innerQuestionText2.SetActive(false);
            innerQuestionText3.SetActive(false);
            innerQuestionText4.SetActive(true);
            innerQuestionText5.SetActive(false);
            innerQuestionText6.SetActive(false);

        }
        else if (correctTouchCounter == 4)
        {

            innerQuestionText1.SetActive(false);
            innerQuestionText2.SetActive(false);
            innerQuestionText3.SetActive(false);
            innerQuestionText4.SetActive(false);
            innerQuestionText5.SetActive(true);
            innerQuestionText6.SetActive(false);

        }
        else if (correctTouchCounter == 5)
        {

            innerQuestionText1.SetActive(false);
            innerQuestionText2.SetActive(false);
            innerQuestionText3.SetActive(false);
            innerQuestionText4.SetActive(false);
            innerQuestionText5.SetActive(false);
            innerQuestionText6.SetActive(true);

        }
        else
        {

            innerQuestionText1.SetActive(false);
            innerQuestionText2.SetActive(false);
            innerQuestionText3.SetActive(false);
            innerQuestionText4.SetActive(false);
            innerQuestionText5.SetActive(false);
            innerQuestionText6.SetActive(false);

        }

    }

    
    /// <summary>
    /// Called for each touch; true moves the count toward 6, while false jumps straight to 7, which
    /// Update treats as failure on its next frame.
    /// </summary>
    public void IncrementCorrectTouch(bool incomeValue)
    {
        if (incomeValue)
        {

            correctTouchCounter++;

        }
        else
        {

            correctTouchCounter = 7;

        }

    }

    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();

    }

    /// <summary>
    /// Reloads the active scene's build index so the round starts over from Start.
    /// </summary>
    public void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void NextScene()
    {
        // Loads by a fixed build index rather than one relative to this scene.
        SceneManager.LoadScene(52);
    }
}
