// Stands in for Google's ad SDK for Unity (GoogleMobileAds.Api): an ad service is not rebuilt here.
// No ad is fetched: a load answers on the next frame of the engine stand-in's loop, and fills unless a test sets NoFill.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class Reward : EventArgs
	{
		public string Type;
		public double Amount;
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message;
	}

	public class StandInAd
	{
		public static bool NoFill;
		protected string AdUnitId;
		bool loaded;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		public void LoadAd (AdRequest request)
		{
			PlayerLoop.Invoke (this, "LoadAd", 0, () => {
				loaded = !NoFill;
				if (loaded)
					OnAdLoaded?.Invoke (this, EventArgs.Empty);
				else
					OnAdFailedToLoad?.Invoke (this, new AdFailedToLoadEventArgs { Message = "No fill" });
			});
		}

		public bool IsLoaded () { return loaded; }

		public virtual void Show ()
		{
			if (!loaded)
				return;
			loaded = false;
			Debug.Log ("Ad shown: " + AdUnitId);
		}
	}

	public class InterstitialAd : StandInAd
	{
		public InterstitialAd (string adUnitId) { AdUnitId = adUnitId; }
	}

	public class RewardBasedVideoAd : StandInAd
	{
		public static RewardBasedVideoAd Instance = new RewardBasedVideoAd ();
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd (AdRequest request, string adUnitId)
		{
			AdUnitId = adUnitId;
			LoadAd (request);
		}

		public override void Show ()
		{
			if (!IsLoaded ())
				return;
			base.Show ();
			// A fixed reward of one Energy here; the real SDK takes it from the ad unit's
			// settings.
			OnAdRewarded?.Invoke (this, new Reward { Type = "Energy", Amount = 1 });
		}
	}
}
