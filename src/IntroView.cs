/*
 * Shows the intro screen, then hands off to the next scene. Initialize binds the background and
 * icon images, waits three seconds, then over half a second turns the background black while
 * fading the icon out. When that sequence completes, IntroEnd picks the scene to load.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class IntroView : ViewBase
{
    #region binding

    protected Image _imgBg;
    protected Image _imgIcon;


    #endregion

    #region Initial
    public static string GetViewName()
    {
        return "IntroView";
    }

    void Start()
    {
    }


    protected override void SetChild()
    {
        _imgBg = transform.Find("imgBg").GetComponent<Image>();
        _imgIcon = _imgBg.transform.Find("imgIcon").GetComponent<Image>();
        SetChildManually();
    }

    void SetChildManually()
    {
    }

    public override void Initialize(Dictionary<string, object> options)
    {
        // The tweens below target the images found here, so binding must come first.
        SetChild();

        Sequence seq = DOTween.Sequence();

        seq.AppendInterval(3);
        seq.Append(_imgBg.DOColor(Color.black, 0.5f));
        // Join runs the icon fade alongside the background change, not after it.
        seq.Join(_imgIcon.DOFade(0, 0.5f));
        seq.OnComplete(() =>
        {
            IntroEnd();
        });
    }
    #endregion

    public override void BackKeyAction()
    {
    }
    
    /// <summary>
    /// Checks run in order and each load returns early: agreement scene, then GDPR scene, then Main
    /// when isFirstTime is set or More isn't available, otherwise the More scene.
    /// </summary>
    public void IntroEnd()
    {
        // 동의가 아직 설정되지 않았고 언어가 영어로 설정되어 있을때 동의 화면으로 이동 시킴
        if (!MonoSingleton<MainManager>.Instance.GetAgreeKr() 
            && MonoSingleton<MainManager>.Instance.language == Consts.LANGUAGE.EN)
        {
            MonoSingleton<SceneLoader>.Instance.SceneLoad("GameScene/AgreeScene/AgreeScene");
            return;
        }
        
        // GDPR 팝업 있을시 해당 씬으로 이동
        if(GdprManager.Instance.isGdprIpChecking || GdprManager.Instance.isGdprPopOn)
        {
            MonoSingleton<SceneLoader>.Instance.SceneLoad("GameScene/GdprManager/GdprScene");
            return;
        }

        bool isFirst = MonoSingleton<MainManager>.Instance.isFirstTime;
        bool isMoreOk = MoreManager.Instance.isMoreViewOk();
        // 한번이라도 실행했거나, 활성화가 불가능한 More는 바로 Main으로 씬 이동
        if (isFirst || !isMoreOk)
        {
            MonoSingleton<SceneLoader>.Instance.SceneLoad(MainScene.GetScenePath());
            return;
        }

        MonoSingleton<SceneLoader>.Instance.SceneLoad("GameScene/MoreManager/MoreScene");
    }
}
