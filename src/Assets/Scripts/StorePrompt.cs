using UnityEngine;
using UnityEngine.UI;

public class StorePrompt : MonoBehaviour {

    public void OpenPrompt()
    {

    }

    public void CheckCurrency(int value)
    {

    }
}
