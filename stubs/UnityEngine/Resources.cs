// Stand-in for the Unity engine: Resources.Load from the Resources folder beside the program, case-insensitive.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static ILookup<string, string> files;
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        public static Object Load(string path) => Load<Object>(path);

        public static T Load<T>(string path) where T : Object
        {
            string key = path.Replace('\\', '/').ToLowerInvariant();
            if (loaded.TryGetValue((key, typeof(T)), out var hit)) return (T)hit;
            if (files == null)
            {
                string root = Path.Combine(AppContext.BaseDirectory, "Resources");
                files = (Directory.Exists(root) ? Directory.GetFiles(root, "*", SearchOption.AllDirectories) : new string[0])
                    .ToLookup(f => Path.ChangeExtension(Path.GetRelativePath(root, f), null).Replace('\\', '/').ToLowerInvariant());
            }
            foreach (var file in files[key])
                if (Make(file, typeof(T)) is T asset) return (T)(loaded[(key, typeof(T))] = asset);
            return null;
        }

        static Object Make(string file, Type want)
        {
            string name = Path.GetFileNameWithoutExtension(file);
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".json":
                case ".txt": return new TextAsset { name = name, text = File.ReadAllText(file) };
                case ".prefab": return Layout.Load(file, name);
                // Image, material and sound assets here hold only their name; Unity loads their
                // real content.
                case ".png": return want == typeof(Sprite) ? new Sprite { name = name } : new Texture2D { name = name };
                case ".mat": return new Material { name = name };
                case ".ogg": return new AudioClip { name = name };
                // Other extensions give null here; Unity also reads .bytes, .csv and .xml files as
                // TextAsset.
                default: return null;
            }
        }
    }
}
