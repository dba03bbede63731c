using UnityEngine;
using UnityEngine.SceneManagement;

public class GameSoundController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Starts the attached AudioSource; the object must have one.
        gameObject.GetComponent<AudioSource>().Play();
    }
}
