/*
 * Holds loaded objects in two caches. Character resources are keyed by name alone, and every other
 * type is keyed by "type|name". Resources go into a cache only when isCaching is true. Cleanse
 * empties both caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class ResourceManager : MonoSingleton<ResourceManager>
{
    const int _MaxCachedCount = 30;
    const int _MaxCharacterCount = 20;

    Dictionary<string, UnityEngine.Object> _cachedResources = new Dictionary<string, UnityEngine.Object>();
    Dictionary<string, UnityEngine.Object> _character_objs = new Dictionary<string, UnityEngine.Object>();
    
    protected override void Initialize()
    {
    }

    public UnityEngine.Object Load(string path, bool isCaching = false)
    {
        // Forwards to the generic Load and asks for the base object type.
        return Load<UnityEngine.Object>(path, isCaching);
    }

    public void AddResource(string type, string name, bool isCaching, UnityEngine.Object loadedResource)
    {
        if (isCaching)
        {
            if (type == ResourceType.character)
            {
                // If a character name is added twice, the first object is kept and the later one
                // is dropped.
                if (_character_objs.ContainsKey(name) == false)
                {
                    _character_objs.Add(name, loadedResource);
                }
            }
            else
            {
                // The cache is cleared once it holds more than 30 entries before an add. It can
                // therefore reach 31 entries, and the next add empties it.
                if (_cachedResources.Count > _MaxCachedCount)
                {
                    _cachedResources.Clear();
                }
                // Dictionary.Add throws if the same type and name are added again while the entry
                // is still cached.
                _cachedResources.Add(type + "|" + name, loadedResource);
            }
        }
    }

    public void Cleanse()
    {
        _cachedResources.Clear();
        _character_objs.Clear();
    }
}

public class ResourceType
{
    public const string character = "character";
}
