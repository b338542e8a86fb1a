/*
 * Gives each type T a lazily found instance. Instance first looks for an existing T in the loaded
 * scenes. If none exists, it creates a new GameObject holding T and keeps it across scene loads. A
 * lock guards the lookup and creation.
 */
using UnityEngine;

public class Singleton<T>: MonoBehaviour where T : MonoBehaviour
{
    private static T _instance;

    private static object _lock = new object();

    public static T Instance
    {
        get
        {
            if (applicationIsQuitting) {
                return null;
			}

            lock(_lock)
            {
                if (_instance == null)
                {
                    _instance = (T) FindObjectOfType(typeof(T));
 
                    // With more than one T present, it logs an error and returns the one
                    // FindObjectOfType picked.
                    if ( FindObjectsOfType(typeof(T)).Length > 1 )
                    {
                        Debug.LogError("[Singleton] Something went really wrong " +
                            " - there should never be more than 1 singleton!" +
                            " Reopenning the scene might fix it.");
                        return _instance;
                    }
 
                    if (_instance == null)
                    {
                        GameObject singleton = new GameObject();
                        _instance = singleton.AddComponent<T>();
                        singleton.name = "(singleton) "+ typeof(T).ToString();
 
                        DontDestroyOnLoad(singleton);
                    }
					
                }
				

                return _instance;
            }
        }
    }
 
    /// <summary>
    /// This field is static per closed generic type. Destroying any instance of T, including a
    /// scene-placed one during a scene change, makes Instance return null for T from then on.
    /// </summary>
    private static bool applicationIsQuitting = false;

    public void OnDestroy () {
       applicationIsQuitting = true;
   }
}
