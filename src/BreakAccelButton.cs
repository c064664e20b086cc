using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Pedals: a press on the right half of the button accelerates, on the left half brakes.
/// </summary>
public class BreakAccelButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    private int _cursor;

    public void OnPointerDown(PointerEventData eventData)
    {
        // Screen pixels scaled to the 1280 wide UI, as GearButton does.
        _cursor = eventData.position.x * 1280 / Screen.width < transform.position.x ? 2 : 1;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        _cursor = 0;
    }

    public int GetCursor()
    {
        return _cursor;
    }
}
