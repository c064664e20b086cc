/*
 * On start, the intro scene initializes the main manager, calls Cleanse on the UI manager, then
 * shows the intro view.
 */
using UnityEngine;

public class IntroScene : MonoBehaviour
{
    public static string GetScenePath()
    {
        return "Scene/Intro";
    }

    void Start()
    {
        MonoSingleton<MainManager>.Instance.Init();
        MonoSingleton<UIManager>.Instance.Cleanse();
        MonoSingleton<UIManager>.Instance.Show<IntroView>();
    }

    void Update()
    {
    }
}
