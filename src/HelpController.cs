/*
 * Plays its audio and sets up ads on start; NextScene shows or requests an interstitial and then
 * loads nextSceneIndex right away.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HelpController : MonoBehaviour
{
    // Variables
    public int nextSceneIndex = 0;
    public AdController adController;
    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<AudioSource>().Play();
        adController.InitAdmob();
    }

    public void QuitGame(){
        Application.Quit();
    }

    public void NextScene(){
        adController.ShowInterestialAd();
        SceneManager.LoadScene(nextSceneIndex);
    }
}
