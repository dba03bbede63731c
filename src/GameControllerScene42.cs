/*
 * Runs an untimed faucet puzzle whose outcome arrives through SetCorrectGame:
 * FaucetTouchController passes 1 after freezing the water animation, and DetectWaterController
 * passes 2 when water reaches its trigger. Update polls correctGame each frame and shows the
 * matching result once, three stars then the next arrow for 1, the wrong sound and reload arrow
 * for 2. Start records LevelReached and starts the ads and scene audio.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene42 : MonoBehaviour
{
    public Image leftStar;
    public Image middleStar;
    public Image rightStar;
    public GameObject reloadArrow;
    public GameObject nextArrow;
    public GameObject hint;
    public GameObject wrongSound;
    public GameObject questionText;
    public AdController adController;
    private int appearComponentsCounter = 0;
    private int correctGame=0;


    void Start()
    {
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);
        adController.InitAdmob();

        gameObject.GetComponent<AudioSource>().Play();
    }

    private void Update()
    {
        if (correctGame == 1)
        {
            if(appearComponentsCounter == 0)
            {
                hint.SetActive(false);
                questionText.SetActive(false);
                StartCoroutine(InstantiateThreeStars());
                appearComponentsCounter++;
            }
        }
        else if (correctGame == 2)
        {
            // Hidden on every frame of the failed state, outside the one-time guard.
            questionText.SetActive(false);
            if (appearComponentsCounter == 0)
            {
                hint.SetActive(false);
                Instantiate(wrongSound, transform.position, Quaternion.identity);                
                reloadArrow.SetActive(true);
                appearComponentsCounter++;
            }
        }
    }    

    /// <summary>
    /// Always three stars here, since no timer grades the win; each copy goes under the Canvas
    /// object half a second apart.
    /// </summary>
    private IEnumerator InstantiateThreeStars()
    {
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

    /// <summary>
    /// The last call wins for correctGame, but Update shows only the first result it sees because
    /// appearComponentsCounter then blocks both branches.
    /// </summary>
    public void SetCorrectGame(int incomeValue)
    {
        correctGame = incomeValue;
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
        // Shows the ad, then loads build index 25.
        adController.ShowInterestialAd();
        SceneManager.LoadScene(25);
    }

    public void NextScene()
    {
        SceneManager.LoadScene(26);
    }
}
