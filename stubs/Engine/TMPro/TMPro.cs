// Stands in for TextMesh Pro (TMPro): text components that keep their text and colour; the preferred size is a plain estimate.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : MaskableGraphic
    {
        const float CharWidth = 18f, LineHeight = 36f;

        public string text { get; set; } = "";
        public TMP_FontAsset font { get; set; }
        public Material fontSharedMaterial { get; set; }

        public float preferredWidth
        {
            get
            {
                int longest = 0;
                foreach (var line in (text ?? "").Split('\n')) longest = System.Math.Max(longest, line.Length);
                return longest * CharWidth;
            }
        }

        public float preferredHeight
        {
            get { return string.IsNullOrEmpty(text) ? 0f : text.Split('\n').Length * LineHeight; }
        }
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }

    public class TMP_FontAsset : ScriptableObject
    {
    }
}
