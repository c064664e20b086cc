using UnityEngine;

public class MainScene : MonoBehaviour
{
    public static string GetScenePath()
    {
        return "Scene/Main";
    }

    /// <summary>
    /// As IntroScene: the manager is initialized, then the UI cleared and the main menu shown.
    /// </summary>
    void Start()
    {
        MonoSingleton<MainManager>.Instance.Init();
        MonoSingleton<UIManager>.Instance.Cleanse();
        MonoSingleton<UIManager>.Instance.Show<MainView>();
    }
}
