using UnityEngine;

/// <summary>
/// Asks for the GDPR consent that is pending; GdprManager.setAgree goes on to the main menu.
/// </summary>
public class GdprScene : MonoBehaviour
{
    void Start()
    {
        MonoSingleton<UIManager>.Instance.Cleanse();
        MonoSingleton<UIManager>.Instance.Show<GdprPopup>();
    }
}
