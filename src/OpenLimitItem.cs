/*
 * Displays one OpenLimit as a text and an on/off toggle. Assigning openLimit refreshes the view,
 * and assigning null deactivates the game object.
 */
using Galrarel;
using UnityEngine;
using UnityEngine.UI;

[Version("v4")]
public class OpenLimitItem : MonoBehaviour {
    OpenLimit m_openLimit;
    public OpenLimit openLimit {
        get { return m_openLimit; }
        set {
            m_openLimit = value;
            UpdateItem();
        }
    }

    public Text limit;
    public UIToggle toggle;

    void UpdateItem() {
        if (m_openLimit == null) {
            gameObject.SetActive(false);
            return;
        }

        limit.text = openLimit.ToString();
        toggle.isOn = openLimit.isOpen;
    }
}
