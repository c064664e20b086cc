/*
 * Shows a two-page consent popup that opens on its first page each time it is enabled. Agreeing
 * records consent through GdprManager and hides the view by its registered name. Disagreeing
 * records refusal and quits the application.
 */
using UnityEngine;
using UnityEngine.Networking;
using LitJson;

public class GdprPopup : ViewBase
{
    [SerializeField]
    private GameObject _firstPage;
    [SerializeField]
    private GameObject _secondPage;

    public static string GetViewName()
    {
        return "GdprPopup";
    }

    void OnEnable()
    {
        _firstPage.SetActive(true);
        _secondPage.SetActive(false);
    }

    public void setAgree()
    {
        GdprManager.Instance.setAgree();
        MonoSingleton<UIManager>.Instance.Hide(GetViewName());
    }

    public void setDisagree()
    {
        GdprManager.Instance.setDisAgree();
        // Quit ends a built player; in the editor this call does nothing.
        Application.Quit();
    }

    public void viewDetail()
    {
        GdprManager.Instance.goDetailView();
    }

    public void viewSeconePage()
    {
        _firstPage.SetActive(false);
        _secondPage.SetActive(true);
    }

    public override void BackKeyAction()
    {
        base.BackKeyAction();
        MonoSingleton<UIManager>.Instance.Hide(GetViewName());
    }


}
