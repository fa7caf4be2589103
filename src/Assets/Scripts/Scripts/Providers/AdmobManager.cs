/*
 * Loads and shows interstitial and rewarded video ads, kept ready through timed requests. Start
 * requests the interstitial at once and again after 12 seconds, and the first rewarded video after
 * 10. Failures, shows and rewards cancel any pending request before scheduling the next, so timers
 * don't stack. A rewarded video adds one energy.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class AdmobManager : MonoBehaviour {
	public static AdmobManager Instance;

	private InterstitialAd interstitial ;
	private RewardBasedVideoAd rewardBasedVideo ;
	private EnergyManager EnergyMngr;

	/// <summary>
	/// True while a requested rewarded video is still loading; the load handler then shows it, or
	/// the failure handler shows VideoAdAlertPopup.
	/// </summary>
	private bool ShowRewardVideoOnLoad;
	public GameObject VideoAdAlertPopup;
	// Use this for initialization
	void Awake () {
		Instance = this;
		EnergyMngr = gameObject.GetComponent<EnergyManager> ();
	}

	void Start(){
		string interstitialId = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID";
		interstitial = new InterstitialAd(interstitialId);
		interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
		RequestInterstitial ();

		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleOnRewardedAdFailedToLoad;
		// Invoke names methods by string, so renaming either request method requires changing
		// these strings too.
		Invoke ("RequestInterstitial", 12);
		Invoke ("RequestRewardBasedVideo", 10);
	}

	private void RequestInterstitial(){
		AdRequest request = new AdRequest.Builder().Build();
		interstitial.LoadAd(request);
	}
	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args){
		CancelInvoke ("RequestInterstitial");
		Invoke ("RequestInterstitial", 5);
	}
	public void HandleOnRewardedAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		// No new request is scheduled here; the next comes from ShowRewardedVideo or a granted
		// reward.
		if (ShowRewardVideoOnLoad) {
			Instantiate (VideoAdAlertPopup);
			ShowRewardVideoOnLoad = false;
		}
	}
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		Debug.Log("User rewarded with: " + amount.ToString() + " " + type);
		EnergyMngr.Energy++;
		CancelInvoke ("RequestRewardBasedVideo");
		Invoke ("RequestRewardBasedVideo", 3);
	}
	public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args){
		if (ShowRewardVideoOnLoad) {
			ShowRewardedVideo ();
		}
	}

	public void ShowInterstitial()
	{
		if (interstitial.IsLoaded()) {
			interstitial.Show();
			CancelInvoke ("RequestInterstitial");
			Invoke ("RequestInterstitial", 5);
		} else {
			CancelInvoke ("RequestInterstitial");
			RequestInterstitial ();
		}
	}

	private void RequestRewardBasedVideo(){
		string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/REWARDED_AD_UNIT_ID";
		AdRequest request = new AdRequest.Builder().Build();
		rewardBasedVideo.LoadAd(request, adUnitId);
	}

	public void ShowRewardedVideo(){
		if (rewardBasedVideo.IsLoaded()) {
			rewardBasedVideo.Show();
			ShowRewardVideoOnLoad = false;
		} else {
			// Repeated taps while waiting return here, keeping one request pending. A tap with
			// nothing loaded sets the flag and requests. On load, HandleRewardBasedVideoLoaded
			// calls back into this method, which then shows the ad and clears the flag.
			if (ShowRewardVideoOnLoad)
				return;
			CancelInvoke ("RequestRewardBasedVideo");
			RequestRewardBasedVideo ();
			ShowRewardVideoOnLoad = true;
		}
	}
}
