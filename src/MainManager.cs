using System;
using Consts;
using UnityEngine;

/// <summary>
/// The player's saved state (UserInfo, HardWareInfo) and the session's values. Each Set* saves.
/// </summary>
public class MainManager : MonoSingleton<MainManager>
{
    public LANGUAGE language = LANGUAGE.EN;
    public bool isFirstTime;
    public bool signIn;
    public string uuid;
    public string appVersion;
    public string packageName;

    protected UserInfo _userInfo = new UserInfo();
    protected HardWareInfo _hardWareInfo = new HardWareInfo();
    protected int _socialMedia;
    protected bool _isVideoAds;
    protected bool _isReadyVideoAds;

    public void Init()
    {
        bool isFirst = false;
        _userInfo = FileManager.Instance.ReadUserInfo(ref isFirst);
        // The first run stays first when Init runs again after its own saves (next scenes).
        isFirstTime = isFirstTime || isFirst;
        _hardWareInfo = FileManager.Instance.ReadHardInfo();
        language = GetLanguage(Application.systemLanguage);
        TextManager.Instance.ReadTextData(language);

        uuid = FileManager.Instance.ReadUUID();
        if (string.IsNullOrEmpty(uuid))
        {
            uuid = UUID.M_Create_UUID();
            FileManager.Instance.WriteUUID(uuid);
        }
        appVersion = Application.version;
        packageName = Application.identifier;

        if (isFirst)
        {
            FileManager.Instance.WriteUserInfo(_userInfo);
            FileManager.Instance.WriteHardInfo(_hardWareInfo);
        }

        // Links the platform, which answers with the player's nation.
        _ = AdaptManager.Instance;
    }

    static LANGUAGE GetLanguage(SystemLanguage systemLanguage)
    {
        switch (systemLanguage)
        {
            case SystemLanguage.Korean: return LANGUAGE.KO;
            case SystemLanguage.Japanese: return LANGUAGE.JA;
            case SystemLanguage.Chinese:
            case SystemLanguage.ChineseSimplified: return LANGUAGE.ZH_CH;
            case SystemLanguage.ChineseTraditional: return LANGUAGE.ZH_TW;
            case SystemLanguage.German: return LANGUAGE.DE;
            case SystemLanguage.Italian: return LANGUAGE.IT;
            case SystemLanguage.Spanish: return LANGUAGE.ES;
            case SystemLanguage.French: return LANGUAGE.FR;
            case SystemLanguage.Indonesian: return LANGUAGE.IN;
            case SystemLanguage.Portuguese: return LANGUAGE.PT;
            case SystemLanguage.Vietnamese: return LANGUAGE.VI;
            case SystemLanguage.Turkish: return LANGUAGE.TR;
            case SystemLanguage.Thai: return LANGUAGE.TH;
            case SystemLanguage.Russian: return LANGUAGE.RU;
            default: return LANGUAGE.EN;
        }
    }

    void SaveUserInfo() { FileManager.Instance.WriteUserInfo(_userInfo); }

    void SaveHardInfo() { FileManager.Instance.WriteHardInfo(_hardWareInfo); }

    public UserInfo GetUserInfo() { return _userInfo; }

    public bool GetAgreeKr() { return _hardWareInfo.isAgreeKr; }

    public void SetAgreeKr(bool agree) { _hardWareInfo.isAgreeKr = agree; SaveHardInfo(); }

    /// <summary>
    /// True once a day has passed since the last stamp; a stamp of 0 (never) is long ago.
    /// </summary>
    public bool GetCanGetTimeReward()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds() - _userInfo.lastAccessTimeReward >= 24 * 60 * 60;
    }

    public void SetTimeReward() { _userInfo.lastAccessTimeReward = DateTimeOffset.UtcNow.ToUnixTimeSeconds(); SaveUserInfo(); }

    public void SetVideoAds(bool wanted) { _isVideoAds = wanted; }

    public void SetReadyVideoAds(bool ready) { _isReadyVideoAds = ready; }

    public bool GetReadyVideoAds() { return _isVideoAds && _isReadyVideoAds; }

    /// <summary>
    /// The ad is used up by playing it; the platform reports when the next one is ready.
    /// </summary>
    public void ShowVideoAds()
    {
        _isReadyVideoAds = false;
        AdaptManager.Instance.SendRewardAd();
    }

    public int GetUserGold() { return _userInfo.gold; }

    public void AddGold(int gold) { _userInfo.gold += gold; SaveUserInfo(); }

    public int GetTotalStar()
    {
        int total = 0;
        foreach (int star in _userInfo.starList)
            total += star;
        return total;
    }

    public int GetStageCount() { return _userInfo.starList.Count; }

    /// <summary>
    /// Stages count from 1; starList[stageNumber - 1] keeps the stage's best star.
    /// </summary>
    public void SetStageResult(int stageNumber, int star, int gold)
    {
        while (_userInfo.starList.Count < stageNumber)
            _userInfo.starList.Add(0);
        _userInfo.starList[stageNumber - 1] = Math.Max(_userInfo.starList[stageNumber - 1], star);
        _userInfo.gold += gold;
        SaveUserInfo();
    }

    public bool GetAudioBgm() { return _hardWareInfo.sound_bgm; }

    public void SetAudioBgm(bool on) { _hardWareInfo.sound_bgm = on; SaveHardInfo(); }

    public bool GetAudioEff() { return _hardWareInfo.sound_eff; }

    public void SetAudioEff(bool on) { _hardWareInfo.sound_eff = on; SaveHardInfo(); }

    public int GetControlType() { return _hardWareInfo.controlType; }

    public void SetControlType(int type) { _hardWareInfo.controlType = type; SaveHardInfo(); }

    /// <summary>
    /// The options popup links YouTube (0) and Facebook (1) in turn, one each time it opens.
    /// </summary>
    public void ChangeSocialMedia() { _socialMedia = 1 - _socialMedia; }

    public int GetSocialMedia() { return _socialMedia; }

    public int GetCarIndex() { return _userInfo.carIndex; }

    public void SetCarIndex(int index) { _userInfo.carIndex = index; SaveUserInfo(); }
}
