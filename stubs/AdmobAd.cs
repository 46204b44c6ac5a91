// Stand-in for the AdMob plug-in: no ad service is reached and no ad is shown; each call is
// printed as one line.
using System;

public class AdmobAd {
	static readonly AdmobAd instance = new AdmobAd();

	public static AdmobAd Instance() { return instance; }

	public void LoadInterstitialAd(bool hidden) { Console.WriteLine("ad: interstitial requested"); }

	public void ShowInterstitialAd() { Console.WriteLine("ad: interstitial shown"); }
}
