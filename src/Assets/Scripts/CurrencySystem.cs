using UnityEngine;

// The coin balance, kept through SaveAndLoad so that it lasts between launches.
public class CurrencySystem : Singleton<CurrencySystem>
{
    public float Balance
    {
        get { return ReferenceManager.Instance.saveAndLoad.GetBalance(); }
    }

    public void AddMoney(float amount)
    {
        ReferenceManager.Instance.saveAndLoad.SaveBalance(Balance + amount);
    }
}
