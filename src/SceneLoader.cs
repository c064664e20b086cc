using UnityEngine.SceneManagement;

/// <summary>
/// Loads a scene with LoadingPopup on top until the new scene clears the UI. The stage and mode
/// it was given stay here for the game scene.
/// </summary>
public class SceneLoader : MonoSingleton<SceneLoader>
{
    public int stageNumber;
    public GameMode gameMode;

    public void SceneLoad(string path, int stage = 0, GameMode mode = GameMode.GM_STAGE)
    {
        stageNumber = stage;
        gameMode = mode;
        MonoSingleton<UIManager>.Instance.Show<LoadingPopup>();
        SceneManager.LoadScene(path);
    }
}
