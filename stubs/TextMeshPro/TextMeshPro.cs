// Stand-in for the TextMeshPro plug-in (TMPro): TextMeshProUGUI.text, and TMP_InputField.text, whose change raises
// onValueChanged.
using UnityEngine.Events;
using UnityEngine.UI;

namespace TMPro
{
    public class TextMeshProUGUI : MaskableGraphic
    {
        public string text = "";
    }

    public class TMP_InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }

        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string m_Text = "";

        public string text
        {
            get => m_Text;
            // Stored as given; TMP also applies the field's character limit, which this stub
            // lacks.
            set
            {
                value = value ?? "";
                if (m_Text == value) return;
                m_Text = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}
