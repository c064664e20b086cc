/*
 * Places a tutorial pointer at a point and loops two tweens: child 0 grows while fading out, and
 * child 1 moves to an offset and back. Hide clears the stored points so that SetTarget can show
 * the pointer again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
public class TutorialPointerImage : MonoBehaviour
{
    private Vector3 _centerPos = Vector3.zero;
    private Vector3 _jumpPos = Vector3.zero;

    public void SetTarget(Vector3 centerPos, Vector3 jumpPos, bool isReverse = false)
    {
        // A call with unchanged points returns early, so repeated calls don't restart the loops.
        if (_centerPos == centerPos && _jumpPos == jumpPos) return;

        this.GetComponent<Canvas>().enabled = true;
        _centerPos = centerPos;
        _jumpPos = jumpPos;

        this.transform.position = centerPos;

        this.transform.GetChild(0).localScale = Vector3.one;
        this.transform.GetChild(0).DOKill();
        this.transform.GetChild(0).DOScale(2f, 1f).SetLoops(-1).SetEase(Ease.OutQuad);
        this.transform.GetChild(0).GetComponent<Image>().color = Color.white;
        this.transform.GetChild(0).GetComponent<Image>().DOKill();
        this.transform.GetChild(0).GetComponent<Image>().DOFade(0f, 1f).SetLoops(-1).SetEase(Ease.OutQuad);

        if (isReverse == false)
        {
            // Atan2 of jumpPos gives its angle in degrees, plus fixed offsets; for example,
            // jumpPos (0,1) gives 90 + 90 - 31 = 149 degrees.
            this.transform.GetChild(1).eulerAngles = new Vector3(0, 0, Mathf.Atan2(jumpPos.y, jumpPos.x) * 180 / Mathf.PI + 90 - 31);
            this.transform.GetChild(1).localScale = Vector3.one;
        }
        else
        {
            // Negating the angle and flipping Y mirrors child 1.
            this.transform.GetChild(1).eulerAngles = new Vector3(0, 0, Mathf.Atan2(jumpPos.y, jumpPos.x) * 180 / Mathf.PI + 90 - 31) * -1;
            this.transform.GetChild(1).localScale = new Vector3(1f, -1f, 1f);
        }

        this.transform.GetChild(1).localPosition = Vector3.zero;
        this.transform.GetChild(1).DOKill();
        this.transform.GetChild(1).DOLocalMove(jumpPos, 0.5f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.OutQuad);
    }

    public void Hide()
    {
        this.GetComponent<Canvas>().enabled = false;
        // Without this reset, a later SetTarget with the same points would return early and leave
        // the canvas disabled.
        _centerPos = Vector3.zero;
        _jumpPos = Vector3.zero;
    }
}
