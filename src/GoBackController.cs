/*
 * Buttons that load the inspector-set scene index or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GoBackController : MonoBehaviour
{
    public int sceneIndex = 0;
    public void GoBack(){
        SceneManager.LoadScene(sceneIndex);
    }

    public void QuitGame(){
        Application.Quit();
    }
}
