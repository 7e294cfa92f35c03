using UnityEngine;

public class Store_Controller : MonoBehaviour {

    public GameObject[] tabs;

    // Shows the tab and hides the others.
    public void OpenTab(GameObject tab)
    {
        foreach (GameObject obj in tabs)
        {
            obj.SetActive(obj == tab);
        }
    }
}
