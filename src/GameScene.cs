using UnityEngine;

public class GameScene : MonoBehaviour
{
    public static string GetScenePath()
    {
        return "Scene/Game";
    }

    // Runs when the scene adds it to GameRoot, before GameController.Start reads the mode.
    void Awake()
    {
        GetComponent<GameController>().gameMode = MonoSingleton<SceneLoader>.Instance.gameMode;
    }
}
