using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LoadingPopup : ViewBase
{
    protected Image _imgBg;
    protected Image _imgTire1, _imgTire2;
    public static string GetViewName()
    {
        return "LoadingPopup";
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    protected override void SetChild()
    {
        _imgBg = transform.Find("imgBg").GetComponent<Image>();
        _imgTire1 = transform.Find("imgTire1").GetComponent<Image>();
        _imgTire2 = transform.Find("imgTire2").GetComponent<Image>();
        SetChildManually();
    }

    private void SetChildManually()
    {
        // Loops from an earlier call are killed first. SetUpdate(true) keeps the tires spinning
        // while time scale is zero; incremental -180 loops give continuous rotation, one half turn
        // per second.
        _imgTire1.transform.DOKill();
        _imgTire2.transform.DOKill();
        _imgTire1.transform.DORotate(new Vector3(0, 0, -180), 1f, RotateMode.Fast).SetUpdate(true).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
        _imgTire2.transform.DORotate(new Vector3(0, 0, -180), 1f, RotateMode.Fast).SetUpdate(true).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
    }

    /// <summary>
    /// Restarts the tire loops each time it runs.
    /// </summary>
    public override void Initialize(Dictionary<string, object> options)
    {
        SetChild();
    }
}
