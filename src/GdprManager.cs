using UnityEngine;

/// <summary>
/// Consent where the GDPR applies. The region comes from the platform's NATION answer; the
/// player's choice is kept in its own file.
/// </summary>
public class GdprManager : MonoSingleton<GdprManager>
{
    static readonly string[] _gdprNations = "AT BE BG HR CY CZ DK EE FI FR DE GR IE IT LV LT LU MT NL PL PT RO SK SI ES SE IS LI NO GB".Split(' ');
    const string ConsentPath = "/Json/gdpr";

    protected string _nation;

    public bool isGdprIpChecking { get { return _nation == null; } }

    public bool isGDPROptionBtnOn { get { return System.Array.IndexOf(_gdprNations, _nation) >= 0; } }

    public bool isGdprPopOn { get { return isGDPROptionBtnOn && FileManager.Instance.ReadFile(ConsentPath) != "1"; } }

    public void SetNation(string nation)
    {
        _nation = nation;
    }

    /// <summary>
    /// Agreeing while consent was pending (the GDPR scene) goes on to the main menu.
    /// </summary>
    public void setAgree()
    {
        bool isPending = isGdprIpChecking || isGdprPopOn;
        FileManager.Instance.WriteFile("1", ConsentPath);
        if (isPending)
            SceneLoader.Instance.SceneLoad(MainScene.GetScenePath());
    }

    public void setDisAgree()
    {
        FileManager.Instance.WriteFile("0", ConsentPath);
    }

    public void goDetailView()
    {
        Application.OpenURL("https://example.com/privacy");
    }
}
