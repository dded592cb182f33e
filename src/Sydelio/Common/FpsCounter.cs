using UnityEngine;

namespace Sydelio.Common
{
    /// <summary>
    /// The debug frame counter; anchor is the screen corner it shows in.
    /// </summary>
    public class FpsCounter : MonoBehaviour
    {
        public TextAnchor anchor = TextAnchor.UpperLeft;
    }
}
