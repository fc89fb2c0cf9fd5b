/*
 * Keeps an interstitial and a video ad loaded, requesting each again whenever it closes; show
 * displays the chosen one only if it is loaded, and closing the video also pays a point through
 * the Manager.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class Ads : MonoBehaviour
{
	public string interstitialId,videoId;

	private InterstitialAd interstitial,video;

	private void Start()
	{
		interstitial=RequestAd(interstitialId);
		video=RequestAd(videoId);
		video.AdClosed+=(sender,args)=>GameObject.Find("Manager").GetComponent<Manager>().PlusPoint();
	}

	private void OnDestroy()
	{
		interstitial.Destroy();
		video.Destroy();
	}

	private InterstitialAd RequestAd(string id)
	{
		InterstitialAd ad=new InterstitialAd(id);
		ad.AdClosed+=(sender,args)=>ad.LoadAd(new AdRequest.Builder().Build());
		ad.LoadAd(new AdRequest.Builder().Build());
		return ad;
	}

	public void show(bool interstitialAd)
	{
		InterstitialAd ad=interstitialAd?interstitial:video;
		if(ad.IsLoaded())ad.Show();
	}
}
