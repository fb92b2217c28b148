// Stand-in for the game's ad manager over several ad networks: no ad network is reached here.
// Each call prints what it would show.
using System;

public class AdsManager
{
    public static readonly AdsManager Instance = new AdsManager();

    public void ShowSmartBannerAtTop() { Show("smart banner at top"); }

    public void ShowSmartBannerAtBottom() { Show("smart banner at bottom"); }

    public void HideBanner() { Show("banner hidden"); }

    public void ShowInterstitial() { Show("interstitial"); }

    public void ShowUnityAdmobStartApp() { Show("interstitial (Unity, AdMob or StartApp)"); }

    public void ShowHeyzappUnityAndAdmob() { Show("interstitial (Heyzap, Unity or AdMob)"); }

    void Show(string what) { Console.WriteLine("Ads: " + what); }
}
