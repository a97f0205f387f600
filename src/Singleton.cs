/*
 * The first instance to Awake claims the static slot; any later one destroys its own GameObject.
 * Instance stays null until then.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T instance;

    public static T Instance
    {
        get
        {
            return instance;
        }
    }
    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            instance = (T)this;
        }
    }
}
