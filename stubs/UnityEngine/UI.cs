// Unity 엔진 대역(stand-in): 버튼

namespace UnityEngine.UI;

public class Button : Component
{
    public ButtonClickedEvent onClick = new();

    public class ButtonClickedEvent
    {
        private Action listeners;

        public void AddListener(Action call) => listeners += call;

        public void Invoke() => listeners?.Invoke();
    }
}
