// Replacement for the maker's cross-promotion SDK (which cannot be had): the interstitial page of banners and the way to the More scene.
using UnityEngine;

public class CytarenSdk
{
    public static readonly CytarenSdk Instance = new CytarenSdk();

    GameObject _interstitial;

    /// <summary>
    /// The page is made once and shown again on later calls, on top of the UI; its close button hides it.
    /// </summary>
    public void ShowInterstitial()
    {
        if (_interstitial == null)
        {
            _interstitial = Object.Instantiate(Resources.Load<GameObject>("Sdk/UISdkInterstitial"), MonoSingleton<UIManager>.Instance.uiRootTransform);
            _interstitial.name = "UISdkInterstitial";
        }
        _interstitial.SetActive(true);
        _interstitial.transform.SetAsLastSibling();
    }

    public void OpenMoreGame()
    {
        MonoSingleton<SceneLoader>.Instance.SceneLoad("GameScene/MoreManager/MoreScene");
    }
}
