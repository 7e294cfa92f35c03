/*
 * Wraps PlayerPrefs reads and writes for the coin balance, per-level scores and level unlocks,
 * behind one shared instance.
 */
using UnityEngine;

public class SaveAndLoad : MonoBehaviour {

    public static SaveAndLoad _instance;

    public static SaveAndLoad Instance
    {
        get
        {
            // Looks up an existing component in the scene first, and only creates a new object if
            // none is found.
            if (_instance == null)
            {
                _instance = FindObjectOfType<SaveAndLoad>();
                if (_instance == null)
                {
                    GameObject sal = new GameObject("SaveAndLoad");
                    _instance = sal.AddComponent<SaveAndLoad>();
                }
            }
            return _instance;
        }
    }

    void Start()
    {
        // Keeps this object across scene loads so the cached instance stays valid.
        DontDestroyOnLoad(this);
    }

    public void SaveBalance(float currentBalance)
    {
        PlayerPrefs.SetFloat("Balance", currentBalance);
    }

    public float GetBalance()
    {
        // Returns 0 when no balance has been saved yet.
        return PlayerPrefs.GetFloat("Balance", 0);
    }

    public void SaveScore(int levelNum, int par)
    {
        // Level 3 writes the key "course3"; "courseMax" keys are stored separately.
        PlayerPrefs.SetInt("course" + levelNum, par);
    }

    public void SaveScoreMax(int levelNum, int parMax)
    {
        PlayerPrefs.SetInt("courseMax" + levelNum, parMax);
    }

    public int GetScoreForLevel(int levelNum)
    {
        // Returns 0 for a level with no saved score.
        return PlayerPrefs.GetInt("course" + levelNum);
    }

    public int GetScoreMaxForLevel(int levelNum)
    {
        return PlayerPrefs.GetInt("courseMax" + levelNum);
    }

    public void SetLevelUnlocked(int index)
    {
        // The key is one higher than the index: index 2 marks "Level3Unlocked".
        PlayerPrefs.SetInt("Level" + (index + 1) + "Unlocked", 1);
    }

}
