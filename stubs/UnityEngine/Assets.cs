// Stand-in for the Unity engine: asset types loaded by Resources (text, and blank art placeholders).
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }
    public class Texture : Object { }
    public class Texture2D : Texture { }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
    }
}
