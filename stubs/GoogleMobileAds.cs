// Stands in for the Google Mobile Ads plug-in's missing parts and, with a plain client, for its Android ad service.
using System;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd : IAdListener
	{
		private IGoogleMobileAdsInterstitialClient client;

		public event EventHandler<EventArgs> AdClosed;

		public InterstitialAd(string adUnitId)
		{
			// Always builds the Android client here, while the plug-in picks the client for the
			// running platform.
			client=new GoogleMobileAds.Android.InterstitialClient(this);
			client.CreateInterstitialAd(adUnitId);
		}

		public void LoadAd(AdRequest request)
		{
			client.LoadAd(request);
		}

		public bool IsLoaded()
		{
			return client.IsLoaded();
		}

		public void Show()
		{
			client.ShowInterstitial();
		}

		public void Destroy()
		{
			client.DestroyInterstitial();
		}

		/// <summary>
		/// These do nothing here; the plug-in raises a matching event for each.
		/// </summary>
		void IAdListener.FireAdLoaded(){}
		void IAdListener.FireAdFailedToLoad(string message){}
		void IAdListener.FireAdOpened(){}
		void IAdListener.FireAdClosing(){}
		void IAdListener.FireAdLeftApplication(){}

		void IAdListener.FireAdClosed()
		{
			if(AdClosed!=null)AdClosed(this,EventArgs.Empty);
		}
	}
}

namespace GoogleMobileAds.Android
{
	// The Android ad service is not rebuilt: an ad loads at once, and showing it opens, uses up and closes it.
	internal class InterstitialClient : IGoogleMobileAdsInterstitialClient
	{
		private IAdListener listener;
		private string unit;
		private bool loaded;

		public InterstitialClient(IAdListener listener)
		{
			this.listener=listener;
		}

		public void CreateInterstitialAd(string adUnitId)
		{
			unit=adUnitId;
		}

		public void LoadAd(GoogleMobileAds.Api.AdRequest request)
		{
			loaded=true;
			listener.FireAdLoaded();
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void ShowInterstitial()
		{
			Console.WriteLine("ad "+unit);
			loaded=false;
			listener.FireAdOpened();
			listener.FireAdClosed();
		}

		public void DestroyInterstitial()
		{
			loaded=false;
		}

		public void SetInAppPurchaseParams(IInAppPurchaseListener listener,string androidPublicKey)
		{
		}
	}
}
