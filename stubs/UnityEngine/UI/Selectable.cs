// Stand-in for the Unity engine: Selectable, Button, Toggle, ToggleGroup and GridLayoutGroup; OnPointerClick is how the host and tests click.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        public Image image => GetComponent<Image>();

        /// <summary>
        /// Unity also needs every enclosing CanvasGroup to allow interaction; this stub checks only
        /// the button, the object state and interactable.
        /// </summary>
        protected bool CanPress(PointerEventData eventData) =>
            eventData.button == PointerEventData.InputButton.Left && isActiveAndEnabled && interactable;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (CanPress(eventData)) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool> { }

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();
        ToggleGroup _group;
        bool _isOn;

        public ToggleGroup group
        {
            get => _group;
            // Joining a group here never turns off the group's other toggles; Unity does so when
            // this toggle is already on and active.
            set { _group?.toggles.Remove(this); _group = value; _group?.toggles.Add(this); }
        }

        public bool isOn
        {
            get => _isOn;
            set
            {
                if (_isOn == value) return;
                _isOn = value;
                if (_group != null && _group.isActiveAndEnabled && isActiveAndEnabled && (_isOn || !_group.AnyTogglesOn()))
                {
                    _isOn = true;
                    _group.NotifyToggleOn(this);
                }
                onValueChanged.Invoke(_isOn);
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (CanPress(eventData)) isOn = !isOn;
        }
    }

    public class ToggleGroup : MonoBehaviour
    {
        internal readonly System.Collections.Generic.List<Toggle> toggles = new System.Collections.Generic.List<Toggle>();

        internal bool AnyTogglesOn() => toggles.Exists(t => t.isOn);

        internal void NotifyToggleOn(Toggle on)
        {
            foreach (var t in toggles.ToArray())
                if (t != on) t.isOn = false;
        }
    }

    public class GridLayoutGroup : MonoBehaviour { }
}
