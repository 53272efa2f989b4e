// Stand-in for the ads service (interstitial and rewarded video adverts). The real service isn't
// rebuilt here: no advert is ever available.
using UnityEngine;

public class AdsManager : MonoBehaviour
{
	public static AdsManager instance;

	public bool noAds;

	void Awake()
	{
		Singleton();
	}

	void Singleton()
	{
		if (instance == null)
		{
			instance = this;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			DestroyImmediate(gameObject);
		}
	}

	public void PurchaseNoAds()
	{
		noAds = true;
		Debug.Log("ads: no-ads purchased, adverts are off");
	}

	public void ShowRewardedVideo()
	{
		Debug.Log("ads: no rewarded video is available; no reward");
	}
}
