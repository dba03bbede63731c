/*
 * Resumes saved progress: three seconds after Start it loads the build index stored under
 * LevelReached, falling back to index 1 when the stored value is 0, which is also what an unset
 * key returns.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameControllerLoader : MonoBehaviour
{
    int levelReachedIndex;
    // Start is called before the first frame update
    void Start()
    {
        levelReachedIndex = PlayerPrefs.GetInt("LevelReached");
        Invoke("StartLastScene", 3f);
    }

    void StartLastScene()
    {
        if (levelReachedIndex == 0)
        {
            SceneManager.LoadScene(1);
        }
        else
        {
            SceneManager.LoadScene(levelReachedIndex);
        }
    }
}
