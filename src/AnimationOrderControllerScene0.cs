/*
 * Plays a fixed chat sequence: a coroutine started from Start steps through six balloons at
 * five-second intervals, and each step hides the current balloon and any hand before showing the
 * next balloon and its hand.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimationOrderControllerScene0 : MonoBehaviour
{
    public GameObject chatBallon1;
    public GameObject chatBallon2;
    public GameObject hand3;
    public GameObject chatBallon3;
    public GameObject hand4;
    public GameObject chatBallon4;
    public GameObject hand5;
    public GameObject chatBallon5;
    public GameObject hand6;
    public GameObject chatBallon6;

    void Start()
    {
        StartCoroutine(StartAppropriateChat());
    }

    IEnumerator StartAppropriateChat()
    {
        yield return new WaitForSeconds(5f);
        chatBallon1.SetActive(false);
        chatBallon2.SetActive(true);

        // Balloon 2 has no hand, so this step turns on the first hand; the whole sequence finishes
        // 25 seconds after Start.
        yield return new WaitForSeconds(5f);
        chatBallon2.SetActive(false);
        chatBallon3.SetActive(true);
        hand3.SetActive(true);

        yield return new WaitForSeconds(5f);
        chatBallon3.SetActive(false);
        hand3.SetActive(false);
        chatBallon4.SetActive(true);
        hand4.SetActive(true);

        yield return new WaitForSeconds(5f); 
        chatBallon4.SetActive(false);
        hand4.SetActive(false);
        chatBallon5.SetActive(true);
        hand5.SetActive(true);

        yield return new WaitForSeconds(5f);
        chatBallon5.SetActive(false);
        hand5.SetActive(false);
        chatBallon6.SetActive(true);
        hand6.SetActive(true);
    }
}
