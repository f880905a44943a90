// Stand-in for TextMesh Pro (TMPro.TextMeshPro, TextAlignmentOptions): text data only, nothing is drawn.
using UnityEngine;

namespace TMPro
{
    public enum TextAlignmentOptions
    {
        Center
    }

    public class TextMeshPro : Component
    {
        public string text = "";
        public float fontSize = 36f;
        public TextAlignmentOptions alignment;
        public Color color = Color.white;
    }
}
