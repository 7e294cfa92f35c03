using UnityEngine;

// The game's first state.
public class InitState : MonoBehaviour {

    public bool gameStarted;

    public void StartGameAfterRateMe()
    {
        // The rate-me prompt is gone: the game can start.
        gameStarted = true;
        Debug.Log("Game started");
    }
}
