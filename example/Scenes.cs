using UnityEngine;

/// <summary>
/// The scenes the game loads, each as its root objects with their scripts.
/// </summary>
public static partial class Scenes
{
    public static void Intro()
    {
        new GameObject("IntroScene").AddComponent<IntroScene>();
    }

    public static void MainMenu()
    {
        new GameObject("MainScene").AddComponent<MainScene>();
    }
}
