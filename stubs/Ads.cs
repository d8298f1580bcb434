// Plain stand-ins for the ad service and the app store's rate-us prompt: neither is rebuilt here,
// they only write what would show.
using UnityEngine;

public class GMHZ_Show
{
    public static readonly GMHZ_Show Instance = new GMHZ_Show();
    public void ShowNow() { Debug.Log("An interstitial ad would show"); }
}

namespace AppAdvisory.VSRATE
{
    public static class RateUsManager
    {
        public static void ShowRateUs(bool show) { Debug.Log("The rate-us prompt would show"); }
    }
}
