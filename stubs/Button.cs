// Stand-in for the engine's UI Button: an onClick event that a click invokes.
using System;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        // Runtime listeners are not copied by Instantiate.
        [NonSerialized] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get => m_OnClick;
        }

        // host-facing: a pointer click; as in the engine, a button that is not active and enabled ignores it.
        public bool Click()
        {
            if (!isActiveAndEnabled)
            {
                return false;
            }
            m_OnClick.Invoke();
            return true;
        }
    }
}
