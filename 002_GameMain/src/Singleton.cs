using UnityEngine;

/// <summary>
/// A MonoBehaviour that exists once. Instance creates it on first use on a new GameObject named
/// after the type, kept across scene loads, and creates it again if that object was destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject(typeof(T).Name);
                DontDestroyOnLoad(go);
                // AddComponent runs Awake at once, so the instance is usable when this returns.
                _instance = go.AddComponent<T>();
            }
            return _instance;
        }
    }
}
