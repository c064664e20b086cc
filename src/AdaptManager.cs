/*
 * Connects the game to the phone platform through PlatformApp. Initialize connects once, and each
 * Send method forwards one SENDTYPE, sometimes with data such as MainManager's uuid or a package
 * name. RecvMessage turns the platform's answers into changes on MainManager and GdprManager, and
 * for some answers it redraws the main menu. The reward ad depends on call order: SendRewardAd
 * sets _isRewardAsked, and a later ADS_REWARD pays VideoRewardGold, shows RewardPopup and clears
 * the flag.
 */
using System.Collections.Generic;
using Consts;
using UnityEngine;

/// <summary>
/// The link to the phone platform: requests go out as SENDTYPE, answers come back by name through
/// RecvMessage("number|data") on this object ("_Managers/AdaptManager").
/// </summary>
public class AdaptManager : MonoSingleton<AdaptManager>
{
    public const int VideoRewardGold = 100;

    /// <summary>
    /// Set by SendRewardAd and cleared when a reward is paid. Several SendRewardAd calls before an
    /// answer still pay only once.
    /// </summary>
    protected bool _isRewardAsked;

    protected override void Initialize()
    {
        PlatformApp.Connect();
    }

    void Send(SENDTYPE type, string data = "")
    {
        PlatformApp.Send(type, data);
    }

    public void SendHideBarAd() { Send(SENDTYPE.HIDEAD); }

    public void SendShowMidAd() { Send(SENDTYPE.SHOWMIDAD); }

    public void SendHideMidAd() { Send(SENDTYPE.HIDEMIDAD); }

    public void SendAchivements() { Send(SENDTYPE.ACHIEVEMENTS_VIEW); }

    public void SendLeaderboards() { Send(SENDTYPE.LEADERBOARD_VIEW); }

    public void SendMoreGame() { Send(SENDTYPE.MOREGAMES); }

    public void SendShare() { Send(SENDTYPE.SHARE_LINK); }

    public void SendMultiplay() { Send(SENDTYPE.GAME_MULTIGAME, MainManager.Instance.uuid); }

    public void SendFacebook() { Send(SENDTYPE.FACEBOOK_LINK); }

    public void SendYoutube() { Send(SENDTYPE.YOUTUBE_LINK); }

    public void SendReward() { Send(SENDTYPE.REWARD, MainManager.Instance.uuid); }

    public void SendReview(string packageName) { Send(SENDTYPE.REVIEW, packageName); }

    public void SendHelp() { Send(SENDTYPE.HELP); }

    public void SendSignIn() { Send(SENDTYPE.LOGIN); }

    public void SendSignOut() { Send(SENDTYPE.LOGOUT); }

    public void SendRewardAd()
    {
        _isRewardAsked = true;
        Send(SENDTYPE.REWARDAD);
    }

    void RecvMessage(string message)
    {
        // Splits at the first '|' only, so the data may itself contain '|'. For example, "7|a|b"
        // gives code 7 and data "a|b". With no '|' the data is empty. A code that is not a number
        // makes int.Parse throw.
        string[] parts = message.Split(new[] { '|' }, 2);
        string data = parts.Length > 1 ? parts[1] : "";
        // A code with no case here is ignored.
        switch ((RECVTYPE)int.Parse(parts[0]))
        {
            case RECVTYPE.LOGIN:
                MainManager.Instance.signIn = true;
                break;
            case RECVTYPE.LOGOUT:
                MainManager.Instance.signIn = false;
                break;
            case RECVTYPE.NATION:
                GdprManager.Instance.SetNation(data);
                break;
            case RECVTYPE.ADS_READY:
                MainManager.Instance.SetReadyVideoAds(true);
                RefreshMain();
                break;
            case RECVTYPE.ADS_REWARD:
                // A reward the game did not ask for is not paid.
                if (!_isRewardAsked)
                    break;
                // Cleared before paying, so a second ADS_REWARD pays nothing unless SendRewardAd
                // is called again.
                _isRewardAsked = false;
                MainManager.Instance.AddGold(VideoRewardGold);
                Dictionary<string, object> options = new Dictionary<string, object>();
                options.Add("title", TextManager.Instance.GetText(TextList.REWARD_SUCCESS));
                options.Add("gold", VideoRewardGold);
                UIManager.Instance.Show<RewardPopup>(options);
                RefreshMain();
                break;
        }
    }

    void RefreshMain()
    {
        // Redraws only when UIManager has a MainView, so answers that arrive during play change
        // state but touch no view.
        MainView mainView = UIManager.Instance.GetView<MainView>();
        if (mainView != null)
            mainView.Refresh();
    }
}
