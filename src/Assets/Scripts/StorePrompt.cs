using UnityEngine;
using UnityEngine.UI;

public class StorePrompt : MonoBehaviour {

    public void OpenPrompt()
    {
        gameObject.SetActive(true);
    }

    public void CheckCurrency(int value)
    {
        // Not enough coins for the price: offer the store.
        if (CurrencySystem.Instance.Balance < value)
        {
            OpenPrompt();
        }
    }
}
