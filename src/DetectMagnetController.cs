using UnityEngine;

public class DetectMagnetController : MonoBehaviour
{
    private GameControllerScene2 gameController;
    // Start is called before the first frame update
    void Start()
    {
        // 3: The controller must be a GameControllerScene2 on the object tagged "GameController".
        // Otherwise the field stays unset.
        GameObject gameControllerObject = GameObject.FindGameObjectWithTag("GameController");

        if(gameControllerObject != null) //si gameControllerObject esta creado...
        {
            gameController = gameControllerObject.GetComponent<GameControllerScene2>(); //si el objeto esta en la escena
        }
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // 3: Reacts only to colliders tagged "Magnet". This object's own tag decides whether the
        // touch counts as a wrong or a right pick.
        if(other.CompareTag("Magnet"))
        {
          if(gameObject.CompareTag("No Metal"))
          {
            // 3: Only the wrong pick plays a sound here. The controller reports it through its own
            // failure branch.
            gameObject.GetComponent<AudioSource>().Play();
            gameController.SetMagnetizedNoMetal();

          }
          else if(gameObject.CompareTag("Yes Metal"))
          {
            gameController.SetMagnetizedYesMetal();
          }
        }
    }
}
