// Stand-in for the game's ad service (the ad network SDK behind it): no ads are loaded or shown;
// PreloadAds only records and logs the request.
using UnityEngine;

public class Ads : MonoBehaviour
{
    public int PreloadCount { get; private set; }

    public void PreloadAds()
    {
        PreloadCount++;
        Debug.Log("[ADS] preload requested");
    }
}
