/*
 * Lazily supplies one component per type T: the Instance getter reuses a scene object of type T if
 * one is found, otherwise it creates a persistent GameObject named after the type under a shared
 * "_Managers" root, and calls Initialize on it. Destroy clears the cached reference and removes
 * any object the getter created; it also runs on application quit.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T> {
    /// <summary>
    /// Static fields are separate for each closed type T, so every subclass keeps its own instance.
    /// </summary>
    protected static T _instance;
    /// <summary>
    /// Set only when the getter creates the object, so Destroy leaves a found scene instance in
    /// place.
    /// </summary>
    protected static GameObject _instanceObject;

    public MonoSingleton()
    {
    }

    public static T Instance
    {
        get
        {
            // Unity's null check also matches destroyed components, so a destroyed instance causes
            // a new lookup.
            if (MonoSingleton<T>._instance == null)
            {
                MonoSingleton<T>._instance = FindObjectOfType(typeof(T)) as T;

                if (MonoSingleton<T>._instance != null)
                {
                    MonoSingleton<T>._instance.Initialize();
                }
                else
                {
                    var manager = GameObject.Find("_Managers");

                    if (manager == null)
                    {
                        manager = new GameObject("_Managers");
                        DontDestroyOnLoad(manager);
                        manager.transform.parent = null;
                        manager.transform.localPosition = Vector3.zero;
                        manager.transform.localRotation = Quaternion.identity;
                        manager.transform.localScale = Vector3.one;
                    }
                    MonoSingleton<T>._instanceObject = new GameObject();
                    MonoSingleton<T>._instance = MonoSingleton<T>._instanceObject.AddComponent<T>();
                    MonoSingleton<T>._instanceObject.name = MonoSingleton<T>._instance.GetType().Name;

                    MonoSingleton<T>._instanceObject.transform.parent = manager.transform;

                    DontDestroyOnLoad(MonoSingleton<T>._instanceObject);

                    MonoSingleton<T>._instance.Initialize();
                }
                return MonoSingleton<T>._instance;
            }
            else
            {
                return MonoSingleton<T>._instance;
            }
        }
    }

    protected virtual void Initialize()
    {
    }

    public virtual void Destroy()
    {
        if (MonoSingleton<T>._instance != null)
            MonoSingleton<T>._instance = null;

        if (MonoSingleton<T>._instanceObject != null)
        {
            GameObject.Destroy(MonoSingleton<T>._instanceObject);
            MonoSingleton<T>._instanceObject = null;
        }
    }

    private void OnApplicationQuit()
    {
        Destroy();
    }
}
