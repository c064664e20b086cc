// Stand-in for the Unity engine: Application, SystemLanguage, Debug (to standard output) and LayerMask.
using System;

namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath => Engine.DataPath;
        public static SystemLanguage systemLanguage => Engine.SystemLanguage;
        /// <summary>
        /// version and identifier are fixed strings in this stub; Unity reads both from the player
        /// settings.
        /// </summary>
        public static string version => "1.0.0";
        public static string identifier => "com.example.parking";

        public static void Quit()
        {
            Console.WriteLine("Application.Quit");
            Engine.QuitRequested = true;
        }

        /// <summary>
        /// Only prints the URL; Unity opens it.
        /// </summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public enum SystemLanguage
    {
        Chinese = 6, English = 10, French = 14, German = 15, Indonesian = 20, Italian = 21, Japanese = 22, Korean = 23,
        Portuguese = 28, Russian = 30, Spanish = 34, Thai = 36, Turkish = 37, Vietnamese = 39, ChineseSimplified = 40, ChineseTraditional = 41
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine(message);
    }

    public struct LayerMask
    {
        static readonly string[] names = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "Player", "Ghost", "HitObject", "HitEndObject", "PatrolStop" };

        public static int NameToLayer(string layerName) => string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(names, layerName);
    }
}
