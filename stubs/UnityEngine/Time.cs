// Stand-in for the Unity engine: Time, Input (keys and mouse buttons held by the host), KeyCode and Screen.
namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
        public static bool GetMouseButtonDown(int button) => Engine.buttons.Contains(button);
        public static bool GetMouseButtonUp(int button) => Engine.released.Contains(button);
    }

    public enum KeyCode
    {
        Escape = 27,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        BackQuote = 96, A = 97, Q = 113, S = 115
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }
}
