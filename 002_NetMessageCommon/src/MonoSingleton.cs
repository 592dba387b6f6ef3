using UnityEngine;

/// <summary>
/// The one component of type T, on its own object that survives scene loads; made on first use.
/// </summary>
public class MonoSingleton<T> where T : MonoBehaviour
{
    private static T ms_singleton = null;

    public static T getSingleton()
    {
        if (ms_singleton == null)
        {
            GameObject gameObject = new GameObject(typeof(T).Name);
            Object.DontDestroyOnLoad(gameObject);
            ms_singleton = gameObject.AddComponent<T>();
        }
        return ms_singleton;
    }
}
