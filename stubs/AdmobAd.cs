// Stand-in for the AdMob advert plugin: it shows no advert, and prints and counts each
// interstitial that is asked for.
public class AdmobAd {
	static readonly AdmobAd instance = new AdmobAd();
	public int interstitialsRequested;

	public static AdmobAd Instance() => instance;

	public void LoadInterstitialAd() {
		interstitialsRequested++;
		UnityEngine.Debug.Log("Interstitial advert requested");
	}
}
