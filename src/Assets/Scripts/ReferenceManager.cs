/*
 * Caches the SaveAndLoad component on this object when it wakes.
 */
using UnityEngine;

public class ReferenceManager : Singleton<ReferenceManager>
{
    public SaveAndLoad saveAndLoad;

    void Awake()
    {
        saveAndLoad = GetComponent<SaveAndLoad>();
    }
}
