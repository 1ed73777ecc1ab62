// Stand-in for UnityEngine.UI selectables (Button, Slider, InputField): state only, no input handling.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Button : UIBehaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
        public bool interactable = true;
        public ButtonClickedEvent onClick { get { return m_OnClick; } }
    }

    public class Slider : UIBehaviour
    {
        float m_Value;
        /// <summary>
        /// Clamped to 0–1; Unity clamps to minValue–maxValue, firing onValueChanged.
        /// </summary>
        public float value { get { return m_Value; } set { m_Value = Mathf.Clamp01(value); } }
    }

    public class InputField : UIBehaviour
    {
        public string text = "";
    }
}
