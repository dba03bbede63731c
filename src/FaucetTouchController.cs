/*
 * Touching the faucet freezes the water animation and reports value 1, the winning outcome, to
 * GameControllerScene42.
 */
using UnityEngine;

public class FaucetTouchController : MonoBehaviour
{
    public GameObject water;
    public GameControllerScene42 gameController;
    private void OnMouseDown()
    {
        water.GetComponent<Animator>().speed = 0;
        gameController.SetCorrectGame(1);
    }
}
