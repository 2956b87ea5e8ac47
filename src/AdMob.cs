using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

public class AdMob : MonoBehaviour
{
	public static AdMob Instance;

	public string interstitialAdUnitId;						//id рекламного блока межстраничной рекламы
	IGoogleMobileAdsInterstitialClient interstitial;

	/// <summary>
	/// The first interstitial loads in Awake, so it is ready when the first level closes.
	/// </summary>
	void Awake()
	{
		Instance = this;
		interstitial = new LocalInterstitialClient();
		interstitial.CreateInterstitialAd(interstitialAdUnitId);
		interstitial.LoadAd(new AdRequest());
	}

	/// <summary>
	/// Shows the interstitial only when it is loaded, then loads the next one.
	/// </summary>
	public void ShowInterstitialBanner()
	{
		if (interstitial.IsLoaded())
		{
			interstitial.ShowInterstitial();
			interstitial.LoadAd(new AdRequest());
		}
	}
}//END
