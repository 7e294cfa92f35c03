/*
 * Shows saved star counts on level-selection buttons: Awake takes the LevelSelectionManager on the
 * same object, then UpdateStarsState reads each button's level number and stored stars and
 * activates that many star children.
 */
using UnityEngine;

public class StarScoreManager : MonoBehaviour
{

    public LevelSelectionManager levelSelectionManager;


    public int levelStars;

    // Use this for initialization
    private void Awake()
    {
        levelSelectionManager = GetComponent<LevelSelectionManager>();


    }


    public void UpdateStarsState(int from, int to)
    {
        // The range is half-open, so from 0 and to 3 covers buttons 0, 1 and 2.
        for (int i = from; i < to; i++)
        {


            Transform[] allChildren = levelSelectionManager.levelButtons[i].transform.GetComponentsInChildren<Transform>();
            Transform stars = null;
            foreach (Transform child in allChildren)
            {
                // If several children carry the tag, the last one found wins.
                if (child.tag == "Stars")
                {
                    stars = child;
                }
            }
            
            int levelNumber = levelSelectionManager.levelButtons[i].GetComponent<LevelButton>().actualLevel;

            // A level with no saved key reads as 0, so its stars stay as they are.
            levelStars = PlayerPrefs.GetInt("Level" + levelNumber + "Stars");

            Transform[] starArray = new Transform[3];

            for (int k = 0; k < levelStars; k++)
            {
                starArray[k] = stars.GetChild(k);
                starArray[k].gameObject.SetActive(true);

            }
        }

    }

    int CalculateStars(int parScore, int parMax)
    {
        if (parScore == 0 || parMax == 0)
        {
            return 0;
        }
        // With parMax 4, a score of 4 gives 3 stars, 5 gives 2 and 7 gives 1.
        if (parScore <= parMax)
        {
            return 3;
        }
        else if (parScore == parMax + 1)
        {
            return 2;
        }
        else
        {
            return 1;
        }


    }

}
