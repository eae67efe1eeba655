// Stand-in for the Appodeal ad network (an ad service is not rebuilt here): it shows no ad, and logs
// and counts each interstitial asked for.
public static class Appodeal
{
    public static int interstitials;

    public static void ShowInterstitial()
    {
        interstitials++;
        UnityEngine.Debug.Log("Interstitial asked for; no ad shown");
    }
}
