using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Asks for the player's agreement to the terms: yes records it and the intro routes on, no quits.
/// </summary>
public class AgreeScene : MonoBehaviour
{
    void Start()
    {
        Dictionary<string, object> options = new Dictionary<string, object>();
        options.Add("type", MessagePopupType.MP_TYPE_YESNO);
        options.Add("msg", "Do you agree to the Terms of Service and the Privacy Policy?");
        options.Add("yes", new Consts.LambdaFunc(() =>
        {
            MonoSingleton<MainManager>.Instance.SetAgreeKr(true);
            MonoSingleton<SceneLoader>.Instance.SceneLoad(IntroScene.GetScenePath());
        }));
        options.Add("no", new Consts.LambdaFunc(() => Application.Quit()));
        MonoSingleton<UIManager>.Instance.Cleanse();
        MonoSingleton<UIManager>.Instance.Show<MessagePopup>(options);
    }
}
