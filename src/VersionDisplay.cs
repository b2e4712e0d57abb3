using UnityEngine;
using TMPro;

/// <summary>
/// Shows the app version and, once logged in, the server the account is on. The server name
/// arrives after the screen is up, so Reef.SetServerName refreshes the shown text.
/// </summary>
public class VersionDisplay : MonoBehaviour
{
    static VersionDisplay _this;

    public TextMeshProUGUI text;

    public static void SetServerName()
    {
        if (_this == null) return;
        _this.Refresh();
    }

    void Awake()
    {
        _this = this;
        Refresh();
    }

    void OnDestroy()
    {
        if (_this == this) _this = null;
    }

    void Refresh()
    {
        if (text == null) return;
        text.text = string.IsNullOrEmpty(Reef.serverName)
            ? Application.version
            : Application.version + " " + Reef.serverName;
    }
}
