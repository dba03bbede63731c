/*
 * Runs a timed level scored on the eraser. Update waits for possibleActive, which
 * DetectEraserController raises when the eraser enters it, and rates the seconds the Stopwatch
 * coroutine has left as three, two or one stars. Each outcome removes the eraser's DragController,
 * freezes the countdown through stopStopWatch, and is kept to one run by appearComponentsCounter.
 * A timeout instead plays the wrong sound and shows the reload arrow. The remaining public methods
 * reload the scene, quit, show an interstitial before loading the hint scene, or load the next
 * scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene27 : MonoBehaviour
{
    // Components
    public Text stopwatchValueText;
    /// <summary>
    /// Starting seconds, set in the inspector. Stars are possible only at values 1 through 30.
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
    public GameObject eraser;
	public AdController adController;

    // Variables
    private int appearComponentsCounter = 0;
    private bool stopStopWatch = false;
    /// <summary>
    /// Set by SetPossibleActive when the eraser reaches DetectEraserController, which then
    /// deactivates itself, so the flag is raised once and stays set.
    /// </summary>
    private bool possibleActive = false;

    void Start()
    {
        // save last level reached
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);

        // admob ads
        adController.InitAdmob();

        // play backgorund music
        gameObject.GetComponent<AudioSource>().Play();

        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    IEnumerator Stopwatch()
    {
        // The pass count equals the starting value, and each pass waits a second whether the
        // stopwatch is running or stopped.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (!stopStopWatch)
            {
                // idle to animated animation
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);

                // Checking the flag again after the wait keeps a mid-second success from losing
                // one more second.
                yield return new WaitForSeconds(1f);

                // decrease value by one and print it on the screen
                if (!stopStopWatch) stopwatchValue -= 1;
                PrintStopwatchValue();
            }
            else
            {
                // animated to idle animation
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);

                // stop from blowing
                hint.SetActive(false);

                // With the countdown stopped, the rest of the passes just keep the idle clock
                // showing and the hint hidden.
                yield return new WaitForSeconds(1f);
            }
        }
    }

    /// <summary>
    /// Scoring with possibleActive set: 24 seconds left gives three stars, 12 gives two and 3 gives
    /// one. At 0 the failure branch runs instead.
    /// </summary>
    void Update()
    {
        // three points golden star
        if (possibleActive && (stopwatchValue >= 20 && stopwatchValue <= 30))
        {
            // The count stays frozen after scoring, so this gate keeps the stars from starting
            // again on every later frame.
            if (appearComponentsCounter == 0)
            {
				DestroyEraserDragController();

                // question text disappear
                questionText.SetActive(false);

                // instantiate three stars
                StartCoroutine(InstantiateThreeStars());

                // stop stopwatch
                stopStopWatch = true;

                // to aviod instantiate stars again and again
                appearComponentsCounter++;
            }
        }
        // two points golden star
        else if (possibleActive && (stopwatchValue >= 10 && stopwatchValue < 20))
        {
            if (appearComponentsCounter == 0)
            {
				DestroyEraserDragController();

                // question text disappear
                questionText.SetActive(false);

                StartCoroutine(InstantiateTwoStars());

                stopStopWatch = true;

                appearComponentsCounter++;
            }
        }
        // one point golden star
        else if (possibleActive && (stopwatchValue > 0 && stopwatchValue < 10))
        {
            if (appearComponentsCounter == 0)
            {
				DestroyEraserDragController();

                // question text disappear
                questionText.SetActive(false);

                StartCoroutine(InstantiateOneStars());

                stopStopWatch = true;

                appearComponentsCounter++;
            }
        }
        // zero points golden star
        else if (stopwatchValue == 0)
        {
            // Runs every frame while the count is zero, even after the gated block has fired.
            questionText.SetActive(false);
            hint.SetActive(false);

            // idle stopwatch clock
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);

            if (appearComponentsCounter == 0)
            {
				// Removing the eraser's DragController stops it from being moved once the level
				// has ended, here by timeout.
				DestroyEraserDragController();

                // Plays the failure sound by spawning the wrongSound prefab where this controller
                // sits.
                Instantiate(wrongSound, transform.position, Quaternion.identity);

                reloadArrow.SetActive(true);

                stopStopWatch = true;

                appearComponentsCounter++;
            }
        }
	}

	IEnumerator InstantiateThreeStars()
	{
		// instantiate left golden star
		Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
		// Passing false to SetParent keeps the pose from Instantiate as local coordinates under
		// the Canvas.
		tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

		yield return new WaitForSeconds(0.5f);

		// instantiate middle golden star
		Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
		tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

		yield return new WaitForSeconds(0.5f);

		// instantiate right golden star
		Image tempRightStarImage = Instantiate(rightStar, rightStar.transform.position, Quaternion.Euler(0, 0, 50));
		tempRightStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

		// The next arrow waits 1 second after the last star. It appears 2 seconds after the first
		// star here, 1.5 seconds for two stars and 1 second for one.
		yield return new WaitForSeconds(1f);

		// next arrow appear
		nextArrow.SetActive(true);
	}

	IEnumerator InstantiateTwoStars()
	{
		// instantiate left golden star
		Image tempLeftStarImage = Instantiate(leftStar, leftStar.transform.position, Quaternion.Euler(0, 0, 50));
		tempLeftStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

		yield return new WaitForSeconds(0.5f);

		// instantiate middle golden star
		Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
		tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

		yield return new WaitForSeconds(1f);

		// next arrow appear
		nextArrow.SetActive(true);
	}

	IEnumerator InstantiateOneStars()
	{
		// instantiate middle golden star
		Image tempMiddleStarImage = Instantiate(middleStar, middleStar.transform.position, Quaternion.Euler(0, 0, 20));
		tempMiddleStarImage.transform.SetParent(GameObject.Find("Canvas").transform, false);

		yield return new WaitForSeconds(1f);

		// next arrow appear
		nextArrow.SetActive(true);
	}

	private void DestroyEraserDragController()
	{
        // Only the component is destroyed, and the eraser object stays in the scene.
        Destroy(eraser.GetComponent<DragController>());
	}

	public void SetPossibleActive()
	{
		possibleActive = true;
	}

    private void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

	// Reload Scene
	public void ReloadScene()
	{
		Scene scene = SceneManager.GetActiveScene();
		// Reloading by build index resets all fields and starts a fresh countdown.
		SceneManager.LoadScene(scene.buildIndex);
	}

	// Quit Game
	public void QuitGame()
	{
		// Application.Quit is ignored in the Unity editor and only closes a built player.
		Application.Quit();
	}

    // Make Hint
    public void MakeHint()
    {
        // optional interestial ad
        adController.ShowInterestialAd();
        // hint scene
        SceneManager.LoadScene(9);
    }

	// Next Scene
	public void NextScene()
	{
		// Loads build index 10. MakeHint requests the interstitial ad and loads index 9.
		SceneManager.LoadScene(10);
	}
}
