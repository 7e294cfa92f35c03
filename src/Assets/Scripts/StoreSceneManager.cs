/*
 * Leaves the store: shows the loading screen, then loads the scene at build index 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StoreSceneManager : MonoBehaviour {

    string sceneToLoad;
    public GameObject LoadingScreen;

    void Start()
    {
        sceneToLoad = PlayerPrefs.GetString("LastScene");
    }

    public void LoadPreviousScene()
    {
        LoadingScreen.SetActive(true);
        SceneManager.LoadScene(1);
    }
}
