/*
 * Counts stopwatchValue down once per second and loads the scene at nextSceneIndex when it reaches
 * zero; interuptedNext loads that scene early. Update watches for zero and uses
 * appearComponentsCounter so the load is requested once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class PayAttentionSceneController : MonoBehaviour
{
    // Variables
    public Text stopwatchValueText;
    /// <summary>
    /// Starting seconds from the inspector; a start of 0 skips the loop, and Update loads the next
    /// scene on the first frame.
    /// </summary>
    public int stopwatchValue;

    public GameObject idleStopwatchClock;
    public GameObject animatedStopwatchClock;
    
    public int nextSceneIndex;

    private int appearComponentsCounter = 0;
    private bool stopStopWatch = false;

    // Hint Scene
    private int hintCounter = 0;
    // Pay Attention Scene
    private int bananaTouchedElement = 0;
    private int appleTouchedElement = 0;
    private int correctTouch = 0;

    // Start is called before the first frame update
    void Start()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }
    IEnumerator Stopwatch(){
        // Example: a start of 5 gives five one-second passes, so the next scene loads about five
        // seconds in.
        for (int i = stopwatchValue; i >= 1; i--){
            if (stopStopWatch == false){
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1.0f);
                stopwatchValue = stopwatchValue - 1;
                PrintStopwatchValue();
            }
            else {
                idleStopwatchClock.SetActive(true);
                animatedStopwatchClock.SetActive(false);
                yield return new WaitForSeconds(1.0f);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (stopwatchValue == 0){
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
            if (appearComponentsCounter == 0){
                //Stop the Stopwatch
                stopStopWatch = true;
                // LoadScene completes on a later frame, so Update can run again meanwhile; the
                // counter prevents a second load request.
                SceneManager.LoadScene(nextSceneIndex);
                appearComponentsCounter++;
            }
        } 
    }

    //Hint Scene
    public void interuptedNext()
    {
        // Skips the remaining countdown and loads the same scene the timeout would.
        SceneManager.LoadScene(nextSceneIndex);
    }


    //Common
    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }
    public void QuitGame()
    {
        Application.Quit();
    }
}
