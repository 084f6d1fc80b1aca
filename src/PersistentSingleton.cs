using UnityEngine;

/// <summary>
/// One instance of T: the one in the scene, or a new object made for it, kept across scene loads.
/// </summary>
public class PersistentSingleton<T> : MonoBehaviour where T : Component
{
    private static T p_instance;

    public static T Instance
    {
        get
        {
            if (p_instance == null)
            {
                p_instance = FindObjectOfType<T>();
                if (p_instance == null)
                {
                    p_instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                DontDestroyOnLoad(p_instance.gameObject);
            }
            return p_instance;
        }
    }
}
