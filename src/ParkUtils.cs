using DG.Tweening;
using UnityEngine;

public static class ParkUtils
{
    /// <summary>
    /// Press animation: scales down to 0.9 and back over 0.2 s, on unscaled time so it also plays
    /// while the game is paused.
    /// </summary>
    public static void PlayClickAction(Transform target)
    {
        Sequence seq = DOTween.Sequence();
        seq.Append(target.DOScale(0.9f, 0.1f));
        seq.Append(target.DOScale(1f, 0.1f));
        seq.SetUpdate(true);
    }

    public static void PlayClickSound(string path)
    {
        MonoSingleton<AudioManager>.Instance.PlaySFX(path);
    }
}
