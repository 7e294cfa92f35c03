using UnityEngine;

public class LevelSelectionManager : MonoBehaviour
{
    public GameObject[] levelButtons;

    void Start ()
    {
        // Show the stars earned on every level button.
        GetComponent<StarScoreManager>().UpdateStarsState(0, levelButtons.Length);
    }
}
