/*
 * Applies startup settings in Start: a frame-rate cap, optional ad preloading, and an FPS counter
 * in debug builds.
 */
using UnityEngine;

namespace Sydelio.Common
{
    public class GameSetting : MonoBehaviour
    {
        [SerializeField] private int targetFps;
        [SerializeField] private bool ShowFpsDebug;
        [SerializeField] private bool preloadAds;
        private FpsCounter _fpsCounter;
        [SerializeField] public TextAnchor fpsAnchor = TextAnchor.UpperCenter;
        private void Start()
        {
            // 300 is the default cap; targetFps replaces it only when ShowFpsDebug is on and
            // targetFps is above 0, so targetFps 60 with ShowFpsDebug off still gives 300.
            Application.targetFrameRate = 300;
            if (ShowFpsDebug && targetFps > 0 )
            {
                Application.targetFrameRate = targetFps;
            }

            if (preloadAds)
            {
                MonoService<Ads>.Instance.PreloadAds();
            }

            if (Build.IsDebug && ShowFpsDebug)
            {
                _fpsCounter = gameObject.AddComponent<FpsCounter>();
                _fpsCounter.anchor = fpsAnchor;
            }
        }
    }
}
