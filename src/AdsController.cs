/*
 * Creates the ad banner in Start and keeps it in a static field.
 */
using UnityEngine;

public class AdsController : MonoBehaviour
{
    public static GoogleMobileAdBanner banner1;

    void Start()
    {
        banner1 = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner();
    }
}
