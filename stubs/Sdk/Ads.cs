// Stand-in for the studio's ads/store SDK (not its code): the ads behaviour. No ad is shown;
// an interstitial request calls back at once, as the SDK does after the ad closes.
using System;
using UnityEngine;

public class Ads : MonoBehaviour
{
	public static Ads ads;

	void Awake() { ads = this; }

	public void showAdMobInterstitialOnly(Action callback) { callback(); }
}
