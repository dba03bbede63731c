/*
 * Runs a countdown-only level: Start plays the attached AudioSource, shows the starting value and
 * launches the Stopwatch coroutine, which lowers stopwatchValue once a second; Update watches for
 * zero and then reveals the next arrow once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameControllerScene0 : MonoBehaviour
{
    public Text stopwatchValueText;
    public int stopwatchValue;
    public GameObject nextArrow;
    public GameObject idleStopwatchClock;
    public GameObject animatedStopwatchClock;
    public GameObject hint;
    int appearComponentsCounter = 0;
    bool stopStopWatch = false;

    void Start()
    {
        gameObject.GetComponent<AudioSource>().Play();
        stopwatchValueText.text = stopwatchValue.ToString();
        StartCoroutine(Stopwatch());
    }

    IEnumerator Stopwatch()
    {
        // The loop count is fixed from the starting value, so after that many one-second ticks the
        // value has counted down to exactly zero and the coroutine ends.
        for (int i = stopwatchValue; i >= 1; i--)
        {
            if (!stopStopWatch)
            {
                idleStopwatchClock.SetActive(false);
                animatedStopwatchClock.SetActive(true);
                yield return new WaitForSeconds(1f);
                stopwatchValue--;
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

    void Update()
    {
        if (stopwatchValue == 0)
        {
            idleStopwatchClock.SetActive(true);
            animatedStopwatchClock.SetActive(false);
            // Update runs every frame while the value sits at zero, so this counter makes the
            // arrow reveal and the stop flag happen only once.
            if (appearComponentsCounter == 0)
            {
                nextArrow.SetActive(true);
                stopStopWatch = true;
                appearComponentsCounter++;
            }
        }
    }

    void PrintStopwatchValue()
    {
        stopwatchValueText.text = stopwatchValue.ToString();
    }

    public void QuitGame()
    {
        Application.Quit();
    }

    public void NextScene()
    {
        SceneManager.LoadScene(2);
    }
}
