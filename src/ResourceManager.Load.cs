using UnityEngine;

public partial class ResourceManager
{
    /// <summary>
    /// Gives back the cached object when there is one; otherwise loads it from Resources and, when
    /// isCaching is set, caches it under its type name.
    /// </summary>
    public T Load<T>(string path, bool isCaching) where T : UnityEngine.Object
    {
        UnityEngine.Object cached;
        if (_cachedResources.TryGetValue(typeof(T).Name + "|" + path, out cached))
            return cached as T;

        T loaded = Resources.Load<T>(path);
        if (loaded != null)
            AddResource(typeof(T).Name, path, isCaching, loaded);
        return loaded;
    }
}
