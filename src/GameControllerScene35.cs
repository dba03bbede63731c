/*
 * Decides a TNT puzzle without a timer from flags set by other components: SetTnTIsAdded and
 * SetTntIsTriggered mark the winning steps, and LoseGame marks a loss. Update checks every frame,
 * showing three stars and the next arrow on a win, or the wrong sound and reload arrow on a loss,
 * with appearComponentsCounter limiting each outcome's effects to one run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene35 : MonoBehaviour
{
    public Image leftStar;
    public Image middleStar;
    public Image rightStar;
    public GameObject reloadArrow;
    public GameObject nextArrow;
    public GameObject hint;
    public GameObject wrongSound;
    public GameObject questionText;
    public GameObject tnt;

    public AdController adController;

    private int appearComponentsCounter;
    private bool tntIsAdded;
    private bool tntIsTriggered;
    /// <summary>
    /// 0 while undecided, 1 once TNT is both added and triggered, 2 after LoseGame.
    /// </summary>
    private int correctGame;

    // Start is called before the first frame update
    void Start()
    {
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);

        adController.InitAdmob();
        gameObject.GetComponent<AudioSource>().Play();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs before the branches so a win reached this frame is handled now.
        CheckCorrectGame();

        if(correctGame == 1)
        {
            if(appearComponentsCounter == 0)
            {
                hint.SetActive(false);
                questionText.SetActive(false);
                StartCoroutine(InstantiateThreeStars());

                appearComponentsCounter += 1;
            }
        }
        else if(correctGame == 2)
        {
            questionText.SetActive(false);
            hint.SetActive(false);
            // The counter also blocks the win branch afterwards, so the loss stays the shown
            // result even if both TNT flags become true later.
            if(appearComponentsCounter == 0)
            {
                // Removing the drag component stops the TNT from being moved after a loss.
                DestroyTntDragController();

                Instantiate(wrongSound, transform.position, Quaternion.identity);
                reloadArrow.SetActive(true);
                appearComponentsCounter += 1;
            }
        }
        
    }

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

    void DestroyTntDragController()
    {
        Destroy(tnt.GetComponent<DragController>());
    }

    public void SetTnTIsAdded()
    {
        tntIsAdded = true;
    }

    /// <summary>
    /// Read by TntTriggerController so the TNT can only be set off after it is placed.
    /// </summary>
    public bool GetTntIsAdded()
    {
        return tntIsAdded;
    }

    public void SetTntIsTriggered()
    {
        tntIsTriggered = true;
    }

    public void LoseGame()
    {
        correctGame = 2;
  
    }

    /// <summary>
    /// Only ever sets 1; the loss value comes from LoseGame.
    /// </summary>
    void CheckCorrectGame()
    {
       if(tntIsAdded && tntIsTriggered)
        {
            correctGame = 1;
        }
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
    /// Shows an interstitial, then loads build index 70.
    /// </summary>
    public void MakeHint()
    {
        adController.ShowInterestialAd();
        SceneManager.LoadScene(70);
    }

    public void NextScene()
    {
        SceneManager.LoadScene(71);
    }
}
