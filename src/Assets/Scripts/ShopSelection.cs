/*
 * Each item's lock overlay follows a PlayerPrefs key made of the item's name plus "Unlocked",
 * which UnlockEverything sets to 1 and Init reads.
 */
using UnityEngine;

// One store tab: its items, each with a "Lock" overlay child.
public class ShopSelection : MonoBehaviour {

    public GameObject[] items;

    public void Init()
    {
        foreach (GameObject item in items)
        {
            // A key never set reads as 0, so that item stays locked.
            item.transform.Find("Lock").gameObject.SetActive(PlayerPrefs.GetInt(item.name + "Unlocked") != 1);
        }
    }

    public void UnlockEverything()
    {
        foreach (GameObject item in items)
        {
            PlayerPrefs.SetInt(item.name + "Unlocked", 1);
            item.transform.Find("Lock").gameObject.SetActive(false);
        }
    }

    public void Disable()
    {
        gameObject.SetActive(false);
    }
}
