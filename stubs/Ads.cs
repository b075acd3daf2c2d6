// Stand-in for the ad services: GoogleMobileAds' interstitial (loaded by LoadAd; Show prints that
// the ad shows, then the ad closes and must be loaded again) and the engine's Advertisements,
// which are never initialized here. Also the few plugin types that the plugin fragments in src/ name.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class AdSize { }

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class CustomNativeEventArgs : EventArgs { }

	public class InterstitialAd
	{
		string m_adUnitId;
		bool m_loaded;
		public event EventHandler<EventArgs> OnAdClosed;
		public InterstitialAd(string adUnitId) { m_adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) { m_loaded = true; }
		public bool IsLoaded() { return m_loaded; }
		public void Show()
		{
			if (!m_loaded) return;
			Console.WriteLine("[ad] interstitial " + m_adUnitId + " shows");
			m_loaded = false;
			Console.WriteLine("[ad] interstitial closed");
			if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
		}
	}
}

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public static class Advertisement
	{
		public static bool isInitialized { get { return false; } }
		public static bool IsReady() { return false; }
	}
}

namespace Com.Google.Android.Gms.Common.Api
{
	public class Status { }
}

namespace GooglePlayGames.Native.PInvoke
{
	public class PlatformConfiguration { }
}

namespace UnityStandardAssets.ImageEffects
{
	/// <summary>The blur over the paused game: only switched on and off here.</summary>
	public class BlurOptimized : UnityEngine.Behaviour { }
}
