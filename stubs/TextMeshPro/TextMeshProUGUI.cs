// Stand-in for TextMesh Pro's UI text (TMPro.TMP_Text, TextMeshProUGUI): text and color.
using UnityEngine;

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text;
        public Color color = Color.white;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
