// Stand-in for the ad service's banner script: no ad is fetched or shown; each call prints one
// line naming it.
using UnityEngine;

public class GoogleMobileAdsDemoScript
{
    public static void ShowBanner()
    {
        Debug.Log("GoogleMobileAdsDemoScript.ShowBanner");
    }

    public static void HideBanner()
    {
        Debug.Log("GoogleMobileAdsDemoScript.HideBanner");
    }
}
