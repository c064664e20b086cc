/*
 * A three-label text scroller for a long list of strings. The labels show _texts in a sliding
 * window that starts at _realIndex. Dragging moves the rect directly. A coroutine then handles
 * inertia, spring-back at the two ends, and shifting the window one string at a time when the
 * scroll passes a label boundary. After a shift it redoes the layout and corrects the position so
 * the content stays in place.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

[ExecuteInEditMode]
public class SBTextAlign : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
    /// <summary>
    /// These flags are set when the content scrolls past an end in spring mode. They are cleared
    /// once the spring has brought the position back within range.
    /// </summary>
    bool _isSpringBackZero = false;
    bool _isSpringBackMax = false;
    RectTransform _content;

    const float SCROLL_SHIFT_OFFSET = 50f;
    [SerializeField]
    bool _isSpring = true;
    [SerializeField]
    float _springValue = 50;

    [SerializeField]
    RectTransform[] _txtLabels = new RectTransform[3];

    [SerializeField]
    RectTransform _viewPort;

    RectTransform _rectTransform;
    RectTransform rectTransform
    {
        get
        {
            if (_rectTransform == null)
            {
                _rectTransform = GetComponent<RectTransform>();
            }
            return _rectTransform;
        }
    }

    [SerializeField, TextArea]  // 文章を書き込む
    string[] _texts;

    bool _isDrag = false;

    int _applyIndex;
    int _realIndex;
    int _maxIndex;

    float _deltaValue;

    private void OnEnable()
    {
        _content = GetComponent<RectTransform>();
        // The window covers three strings. With 5 texts, for example, the highest start index is
        // 2, which shows strings 2 to 4.
        _maxIndex = _texts.Length - 3;
        StartCoroutine(refreshScroll());
    }

    void resetTextBox()
    {
        Vector2 tmpPos = Vector2.zero;
        for (int i = 0; i < _txtLabels.Length; i++)
        {
            // Labels are stacked top down at their preferred heights. For heights 100, 80 and 120
            // they sit at 0, -100 and -180, and the content becomes 300 tall. _texts needs at
            // least as many strings as there are labels.
            _txtLabels[i].anchoredPosition = tmpPos;

            _txtLabels[i].GetComponent<UnityEngine.UI.Text>().text = _texts[_realIndex + i];
            _txtLabels[i].sizeDelta = new Vector2(0, _txtLabels[i].GetComponent<UnityEngine.UI.Text>().preferredHeight);
            tmpPos.y -= _txtLabels[i].GetComponent<UnityEngine.UI.Text>().preferredHeight;
        }
        _content.sizeDelta = new Vector2(tmpPos.x, -tmpPos.y);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        _isDrag = true;
        _deltaValue = 0;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _isDrag = false;
    }

    public void OnDrag(PointerEventData eventData)
    {
        rectTransform.anchoredPosition = rectTransform.anchoredPosition + new Vector2(0, eventData.delta.y);

        // Only the last frame's delta is kept. It becomes the release velocity for the inertia
        // step.
        _deltaValue = eventData.delta.y;
    }

    IEnumerator refreshScroll()
    {
        yield return new WaitForSeconds(0.1f);

        resetTextBox();
        yield return null;

        float scrollPosY = rectTransform.anchoredPosition.y;

        while (true)
        {
            scrollPosY = rectTransform.anchoredPosition.y;

            // Mouse buttons are also polled here, and a press also resets the inertia.
            if (Input.GetMouseButtonDown(0))
            {
                _isDrag = true;
                _deltaValue = 0;
            }
            else if (Input.GetMouseButtonUp(0))
            {
                _isDrag = false;
            }

            if (!_isDrag)
            {
                scrollPosY += _deltaValue;
                // After release, the velocity decays by 2% each frame, for example 10, then 9.8,
                // then 9.604.
                _deltaValue *= 0.98f;
            }

            if (_isSpringBackZero && scrollPosY >= 0)
            {
                _isSpringBackZero = false;
                _deltaValue = 0;
                scrollPosY = 0;
            }

            if (_isSpringBackMax)
            {
                // The lower limit is the content height minus the viewport height. Spring-back
                // stops and snaps once the position gets back to that limit.
                if (scrollPosY <= rectTransform.rect.height - _viewPort.rect.height)
                {
                    _isSpringBackMax = false;
                    _deltaValue = 0;
                    scrollPosY = rectTransform.rect.height - _viewPort.rect.height;
                }
            }

            // A shift happens 50 units past a label boundary. For label heights 100 and 80, posTop
            // is 50 and posBottom is 230. At a position of 240 the index rises by one and the
            // position drops to 160.
            float posTop = _txtLabels[0].sizeDelta.y - SCROLL_SHIFT_OFFSET;
            float posBottom = _txtLabels[0].sizeDelta.y + _txtLabels[1].sizeDelta.y + SCROLL_SHIFT_OFFSET;

            if (_realIndex < _maxIndex && scrollPosY > posBottom)
            {
                _realIndex++;
                scrollPosY -= _txtLabels[1].sizeDelta.y;
            }
            else if (_realIndex > 0 && scrollPosY < posTop)
            {
                _realIndex--;
                scrollPosY += _txtLabels[1].sizeDelta.y;
            }
            // Keeps the index between 0 and _maxIndex.
            if (_realIndex < 0)
            {
                _realIndex = 0;
            }
            else if (_realIndex > _maxIndex)
            {
                _realIndex = _maxIndex;
            }

            // When the index has changed, the old threshold is subtracted, the labels are laid out
            // again with their new heights, and the matching new boundary is added back. This
            // keeps the visible text from jumping when label heights differ.
            if (_applyIndex != _realIndex)
            {
                if (_applyIndex > _realIndex)
                {
                    scrollPosY -= posBottom;
                }
                else
                {
                    scrollPosY -= posTop;
                }

                resetTextBox();

                float newTop = _txtLabels[0].sizeDelta.y;
                float newBottom = _txtLabels[0].sizeDelta.y + _txtLabels[1].sizeDelta.y;

                if (_applyIndex > _realIndex)
                {
                    scrollPosY += newBottom;
                }
                else
                {
                    scrollPosY += newTop;
                }
                _applyIndex = _realIndex;
                yield return new WaitForEndOfFrame();
            }

            // Past the top, spring mode launches the content back with _springValue. Otherwise the
            // position is clamped to zero.
            if (scrollPosY < 0)
            {
                if (_isSpring)
                {
                    _isSpringBackZero = true;
                    _deltaValue = _springValue;
                }
                else
                {
                    scrollPosY = 0;
                }
            }
            // Content that fits inside the viewport cannot scroll down at all.
            if (_viewPort.rect.height < rectTransform.rect.height)
            {
                if (scrollPosY > rectTransform.rect.height - _viewPort.rect.height)
                {
                    if (_isSpring)
                    {
                        _isSpringBackMax = true;
                        _deltaValue = -_springValue;
                    }
                    else
                    {
                        scrollPosY = rectTransform.rect.height - _viewPort.rect.height;
                    }
                }
            }
            else
            {
                if (scrollPosY > 0)
                {
                    scrollPosY = 0;
                }
            }

            // The x position is forced to zero, so the content moves only vertically.
            rectTransform.anchoredPosition = new Vector2(0, scrollPosY);
            yield return null;
        }
    }
}
