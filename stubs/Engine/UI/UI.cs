// Stands in for Unity's uGUI (UnityEngine.UI): components that keep the values set on them (a dropdown opens its
// list on a tap and raises its event when an option is picked); nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class Dropdown : Selectable, IPointerClickHandler
    {
        public class OptionData
        {
            public string text;
            public OptionData(string text) { this.text = text; }
        }

        public List<OptionData> options { get; set; } = new List<OptionData>();

        public void AddOptions(List<string> options)
        {
            foreach (var o in options) this.options.Add(new OptionData(o));
        }

        public class DropdownEvent : UnityEvent<int> { }

        public DropdownEvent onValueChanged { get; set; } = new DropdownEvent();

        int m_Value;
        public int value
        {
            get { return m_Value; }
            set
            {
                if (value == m_Value) return;
                m_Value = value;
                onValueChanged.Invoke(m_Value);
            }
        }

        GameObject m_Dropdown;

        // A tap opens the list: the "Dropdown List" child with its "Scrollbar", as Unity makes it from the template.
        public void OnPointerClick(PointerEventData eventData)
        {
            if (m_Dropdown != null) return;
            m_Dropdown = new GameObject("Dropdown List");
            m_Dropdown.transform.SetParent(transform, false);
            var scrollbar = new GameObject("Scrollbar");
            scrollbar.transform.SetParent(m_Dropdown.transform, false);
            scrollbar.AddComponent<Scrollbar>();
        }

        // A tap on the open list's option index picks it, then the list closes.
        public void OnSelectItem(int index)
        {
            value = index;
            Destroy(m_Dropdown);
            m_Dropdown = null;
        }
    }

    public class Scrollbar : Selectable
    {
        public float value { get; set; }
    }

    public class GraphicRaycaster : UIBehaviour
    {
    }
}
