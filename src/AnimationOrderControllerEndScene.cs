/*
 * Records this scene's build index under LevelReached so the loader can resume here, then after
 * five seconds hides the first chat balloon and shows the second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AnimationOrderControllerEndScene : MonoBehaviour
{
    public GameObject chatBallon1;
    public GameObject chatBallon2;

    void Start()
    {
        PlayerPrefs.SetInt("LevelReached", SceneManager.GetActiveScene().buildIndex);
        StartCoroutine(StartAppropriateChat());
    }

    IEnumerator StartAppropriateChat()
    {
        yield return new WaitForSeconds(5f);
        chatBallon1.SetActive(false);
        chatBallon2.SetActive(true);
    }
}
