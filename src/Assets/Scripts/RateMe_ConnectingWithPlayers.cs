/*
 * Shows a rate-the-app prompt at launch, then hands control back to the game. Start skips the
 * prompt if "SaidNo" exists, or else hides the game's "Canvas" so only the prompt shows. Each
 * button path re-enables that canvas, hides the prompt and calls StartGameAfterRateMe.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateMe_ConnectingWithPlayers : MonoBehaviour {
    public GameScript gameScript;
    public int shown;

    public void Start() {
            // Called when app opens.
            if (PlayerPrefs.HasKey("SaidNo"))
            {
                Reset();
            }
            else
            {
                gameScript = FindObjectOfType<GameScript>();
                gameScript.transform.Find("Canvas").gameObject.SetActive(false);
            }


    }

    public void AnalyticsTracking()
    {
        shown = 1;
    }

    public void RateMe()
    {
        // Opens the store

        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        // No key is set here, so the prompt returns on the next launch.
        Reset();

    }

    public void No()
    {
        // Disables prompt and sends user to the main game.
        gameScript = FindObjectOfType<GameScript>();
        // Start checks only that this key exists, not its value.
        PlayerPrefs.SetInt("SaidNo", 1);
        gameScript.transform.Find("Canvas").gameObject.SetActive(true);
        this.gameObject.SetActive(false);
        FindObjectOfType<InitState>().StartGameAfterRateMe();
    }

    public void Reset()
    {
        // plays game and disables prompt.
        gameScript = FindObjectOfType<GameScript>();
        gameScript.transform.Find("Canvas").gameObject.SetActive(true);
        this.gameObject.SetActive(false);
        FindObjectOfType<InitState>().StartGameAfterRateMe();
    }
}
