/*
 * Gives each MonoBehaviour type T one shared instance: the first GetInstance call searches the
 * scene, keeps the result across scene loads, and returns null with a log message when none
 * exists.
 */
using UnityEngine;
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    protected static T instance = null;

    public static T GetInstance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType(typeof(T)) as T;

                if (instance == null)
                {
                    Debug.Log("Nothing" + typeof(T).ToString());

                    return null;
                }

                DontDestroyOnLoad(instance.gameObject);
            }

            return instance;
        }
    }

    public bool isInstanceNull()
    {
        if (instance == null)
        {
            return true;
        }

        return false;
    }
}
