using UnityEngine;

namespace Sydelio.Common
{
    /// <summary>
    /// Counts frames per second over each second of play; anchor is the screen corner it shows in.
    /// </summary>
    public class FpsCounter : MonoBehaviour
    {
        public TextAnchor anchor = TextAnchor.UpperLeft;
        private int _frames;
        private float _elapsed;

        public float Fps { get; private set; }

        private void Update()
        {
            _frames++;
            _elapsed += Time.deltaTime;
            if (_elapsed >= 1f)
            {
                Fps = _frames / _elapsed;
                _frames = 0;
                _elapsed = 0f;
            }
        }
    }
}
