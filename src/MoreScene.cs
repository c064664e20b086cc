using UnityEngine;

/// <summary>
/// The SDK's page of the maker's games, shown in place of the UI.
/// </summary>
public class MoreScene : MonoBehaviour
{
    void Start()
    {
        MonoSingleton<UIManager>.Instance.Cleanse();
        Instantiate(Resources.Load<GameObject>("Sdk/UISdkMoreGame"), MonoSingleton<UIManager>.Instance.uiRootTransform).name = "UISdkMoreGame";
    }
}
