// Stand-in for the AdMob ad SDK and its AppConstant: shows no ad, logs what an ad would show.
using UnityEngine;

public class AdmobAd
{
    static readonly AdmobAd instance = new AdmobAd();

    public static AdmobAd Instance() { return instance; }

    public void Init(string adUnitId) { Debug.Log("ad: init " + adUnitId); }

    public void LoadInterstitialAd() { Debug.Log("ad: interstitial for " + AppConstant.GameName); }
}

public static class AppConstant
{
    public static string GameName;
}
