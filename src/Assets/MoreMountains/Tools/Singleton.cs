using UnityEngine;

/// <summary>
/// Add this class to your classes to turn them into singletons ! this version if for MonoBehaviours, replacing their Awake with some singleton related instructions.
/// If you need to use an Awake function in your inherited class, override Init() instead.
/// 
/// HOWTO : 
/// - Inherits from the proper version : public class Toto : Singleton<Toto>.
/// - if your class has an Awake() function already, don't forget to add a base.Awake().
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// Singleton design pattern
    /// </summary>
    /// <value>The instance.</value>
    public static T Instance
    {
        get
        {
            // Unity's overloaded == also treats a destroyed object as null, so a destroyed
            // instance triggers a fresh search.
            if (_instance == null)
            {
                // try to find an existing object on scene
                _instance = FindObjectOfType<T>();

                // if there's none, then search for inactive ones as well.
                if (_instance == null)
                {
                    // This also returns inactive objects and loaded assets such as prefabs; only
                    // the first match is used.
                    var allObjects = Resources.FindObjectsOfTypeAll(typeof(T));
                    if (allObjects.Length > 0)
                    {
                        _instance = (T)allObjects[0];       
                    }
                }

                // if we still cant find it, we end our search.
                if (_instance == null)
                {
                    // Nothing is ever created here, so callers must handle null.
                    return null ;
                }
            }
            return _instance;      
        }
    }

    /// <summary>
    /// the singleton itself
    /// </summary>
    private static T _instance;

    /// <summary>
    /// On Awake, we call Init(). Override the Init() method to add anything.
    /// </summary>
    protected virtual void Awake ()
    {
        // Awake does not set _instance; it is assigned only on first access to Instance.
        Init();
    }

    protected virtual void Init ()
    {
    }
}
