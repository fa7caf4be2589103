using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using ArabicSupport;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts from empty PlayerPrefs and the scene as the host builds it, run by the engine stand-in's frames.
public class GameTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so the prefs are emptied, and the emptied file
	/// written, before every test.
	/// </summary>
	public GameTests () { PlayerPrefs.DeleteAll (); }

	static void Build ()
	{
		// Each new GameObject joins PlayerLoop.Scene, so without this Find would return an older
		// test's objects first.
		PlayerLoop.Clear ();
		// A fresh ad instance, so handlers and a loaded ad from an earlier scene do not carry
		// over.
		RewardBasedVideoAd.Instance = new RewardBasedVideoAd ();
		StandInAd.NoFill = false;
		Program.BuildScene ();
	}

	// A start of the game, or a restart: the PlayerPrefs stay.
	static void Start () { Build (); PlayerLoop.Frame (1); }
	/// <summary>
	/// Each frame adds one second, so Frames (600) moves the time on ten minutes.
	/// </summary>
	static void Frames (int count) { for (; count > 0; count--) PlayerLoop.Frame (1); }
	static T Get<T> (string name) { return Program.Find (name).GetComponent<T> (); }
	/// <summary>
	/// Searches inactive objects too and matches the component's name, which Wire sets to the
	/// field's name.
	/// </summary>
	static string Text (string name) { return PlayerLoop.Scene.SelectMany (o => o.GetComponents<Text> ()).First (t => t.name == name).text; }
	static float Energy () { return Get<Slider> ("TopBar").value; }
	static int ActiveScene () { return SceneManager.GetActiveScene ().buildIndex; }
	/// <summary>
	/// The Instantiate stub names each copy with (Clone) after the original's name.
	/// </summary>
	static bool Made (string name) { return PlayerLoop.Scene.Any (o => o.name == name + "(Clone)"); }

	static string Log (Action action)
	{
		var console = Console.Out;
		var log = new StringWriter ();
		Console.SetOut (log);
		// Console.Out is put back even when the action throws.
		try { action (); } finally { Console.SetOut (console); }
		return log.ToString ();
	}

	static void Show (params string[] huds)
	{
		foreach (var hud in huds)
			Program.Find (hud).SetActive (true);
		// The frame runs Awake and Start of the objects just activated, since the loop only visits
		// active objects.
		PlayerLoop.Frame (1);
	}

	[Fact]
	public void PrivacyPopupWaitsOnTheFirstStartAndAcceptGoesStraightToSceneOneFromThenOn ()
	{
		Start ();
		var popUp = Get<PopUpScript> ("PopUp");
		Assert.True (popUp.particles.isPlaying);
		Assert.Equal (0, ActiveScene ());
		// Index 2 opens the second of the two links the host wired.
		Assert.Contains ("Opened https://store.example/game-2", Log (() => popUp.In_House_Advertisement (2)));
		popUp.accept_btn_fun ();
		Assert.Equal (1, ActiveScene ());
		// Clear resets the scene index to 0, so a 1 afterwards shows the saved acceptance led
		// straight to scene 1.
		Start ();
		Assert.Equal (1, ActiveScene ());
		Assert.False (Get<PopUpScript> ("PopUp").particles.isPlaying);
	}

	[Fact]
	public void PopupLaterLoadsSceneTwoNoHidesThePopupAndExitQuits ()
	{
		Start ();
		var popUp = Get<PopUpScript> ("PopUp");
		popUp.later_btn_fun ();
		Assert.Equal (2, ActiveScene ());
		popUp.no_btn ();
		Assert.Equal (0, popUp.transform.localScale.x);
		Assert.False (popUp.exit_game.activeSelf);
		Assert.Contains ("Quit", Log (popUp.exit_game_btn_fun));
		Assert.True (popUp.click_sound.isPlaying);
	}

	[Fact]
	public void WalletStartsAt1000CoinsAnd10DiamondsAndAChangeShowsAndOutlivesARestart ()
	{
		Start ();
		// With empty prefs the wallet shows its starting amounts.
		Assert.Equal ("1000", Text ("CoinText"));
		Assert.Equal ("10", Text ("DiamondText"));
		Get<CoinManager> ("MainScripts").Coin = 1500;
		Get<DiamondManager> ("MainScripts").Diamond = 7;
		Assert.Equal ("1500", Text ("CoinText"));
		Assert.Equal ("7", Text ("DiamondText"));
		Start ();
		Assert.Equal ("1500", Text ("CoinText"));
		Assert.Equal ("7", Text ("DiamondText"));
	}

	[Fact]
	public void PlayGameTakesOneEnergyThatComesBackAfterTenMinutes ()
	{
		Start ();
		// The saved time keeps whole seconds: early in a second the wait rounds to a full 10:00.
		while (DateTime.Now.Millisecond > 300)
			Thread.Sleep (10);
		Get<EnergyManager> ("MainScripts").PlayGame ();
		// One frame lets the timer and top bar show the new energy.
		PlayerLoop.Frame (1);
		Assert.Equal (4, Energy ());
		Assert.Equal ("10:00", Text ("EnergyTimer"));
		Frames (600);
		Assert.Equal (5, Energy ());
		Assert.Equal ("", Text ("EnergyTimer"));
	}

	[Fact]
	public void EnergyCountsTheTimeSinceItsSavedTimeOnAStartAndOnResumeUpToFive ()
	{
		PlayerPrefs.SetInt ("UserEnergy", 2);
		PlayerPrefs.SetString ("PrevDatee", DateTime.Now.AddMinutes (-25).ToString ());
		Start ();
		// 2 energy plus 25 minutes at one energy per 10 minutes gives 2 more whole energies: 4.
		Assert.Equal (4, Energy ());
		PlayerPrefs.SetString ("PrevDatee", DateTime.Now.AddMinutes (-25).ToString ());
		PlayerLoop.Pause (false);
		// Pause (false) calls OnApplicationPause as a resume; 4 plus 2 more is held at 5.
		Assert.Equal (5, Energy ());
		// Once full, the next game's wait starts afresh, not from the old saved time.
		Get<EnergyManager> ("MainScripts").PlayGame ();
		// 599 is allowed because the saved time keeps whole seconds.
		Assert.InRange (EnergyManager.RemainingTime, 599, 600);
	}

	[Fact]
	public void TopBarOpensTheEnergyPopupOnlyBelowFullEnergyAndTheStore ()
	{
		Start ();
		var topBar = Get<TopBarController> ("TopBar");
		// At full energy no popup is made.
		topBar.OpenEnergyBuyPopup ();
		Assert.False (Made ("EnergyPopup"));
		Get<EnergyManager> ("MainScripts").PlayGame ();
		topBar.OpenEnergyBuyPopup ();
		Assert.True (Made ("EnergyPopup"));
		topBar.OpenStorePopup ();
		Assert.True (Made ("StorePopup"));
	}

	[Fact]
	public void RewardedVideoAddsOneEnergyWhenLoadedAndOnceItLoadsWhenNot ()
	{
		Start ();
		Get<EnergyManager> ("MainScripts").PlayGame ();
		Get<EnergyManager> ("MainScripts").PlayGame ();
		var admob = Get<AdmobManager> ("MainScripts");
		admob.ShowRewardedVideo ();
		// No ad has loaded yet, so energy stays 3 until the next frame answers the load and the
		// reward comes.
		Assert.Equal (3, Energy ());
		PlayerLoop.Frame (1);
		Assert.Equal (4, Energy ());
		Frames (5);
		// By now the next video has loaded, so the reward is given at once.
		admob.ShowRewardedVideo ();
		Assert.Equal (5, Energy ());
	}

	[Fact]
	public void AFailedLoadWhileWaitingForARewardedVideoOpensTheAlertPopup ()
	{
		Start ();
		StandInAd.NoFill = true;
		Get<AdmobManager> ("MainScripts").ShowRewardedVideo ();
		Assert.False (Made ("VideoAdAlertPopup"));
		PlayerLoop.Frame (1);
		// The failed load answers on the next frame, and only then is the alert made.
		Assert.True (Made ("VideoAdAlertPopup"));
	}

	[Fact]
	public void InterstitialShowsWhenLoadedAndAsksForTheNext ()
	{
		Start ();
		// One more frame answers the interstitial load requested at start.
		PlayerLoop.Frame (1);
		var admob = Get<AdmobManager> ("MainScripts");
		Assert.Contains ("INTERSTITIAL", Log (admob.ShowInterstitial));
		Frames (6);
		Assert.Contains ("INTERSTITIAL", Log (admob.ShowInterstitial));
	}

	[Fact]
	public void PickingArabicShapesTheLanguageItemAndIsRemembered ()
	{
		Start ();
		var dropdown = Get<Dropdown> ("Language");
		Assert.Equal (new[] { "English", "\uFE94\uFEF4\uFE91\uFEAE\uFECC\uFEDF\uFE8D" }, dropdown.options.Select (o => o.text));
		// Setting another index calls the dropdown's listeners, as a pick does.
		dropdown.value = 1;
		Assert.Equal ("\uFE90\uFECC\uFEDF\uFE8D", Text ("Play"));
		Start ();
		// The saved language id gives back index 1 after a restart.
		Assert.Equal (1, Get<Dropdown> ("Language").value);
		Assert.Equal ("\uFE90\uFECC\uFEDF\uFE8D", Text ("Play"));
		Get<Dropdown> ("Language").value = 0;
		Assert.Equal ("Play", Text ("Play"));
	}

	[Fact]
	public void HudsShowThePickedGroupsFirstMissionNotCompletedInTheActiveLanguage ()
	{
		Start ();
		Get<MapController> ("Map").ChangeMissionGroup (1);
		Show ("BeforeGameInfoHud", "FailHud", "SuccessHud");
		Assert.Equal ("Night Watch", Text ("MainHeader"));
		Assert.Equal ("Free the hostage in 60 seconds", Text ("SumText"));
		Assert.Equal ("A hostage is held in the lighthouse.", Text ("DescriptionText"));
		Assert.Equal ("The hostage was hurt.", Text ("FailMessage"));
		Assert.Equal ("The hostage is free.", Text ("SuccessMessage"));
		Assert.Equal ("300", Text ("RewardText"));
		Get<SuccessHud> ("SuccessHud").UpdateHeadshot (40);
		// The reward of 300 plus the headshot bonus of 40 gives 340.
		Assert.Equal ("340", Text ("TotalRewardText"));
		Assert.Equal (340, Get<SuccessHud> ("SuccessHud").GetTotalReward ());
		Get<Dropdown> ("Language").value = 1;
		// The expected text is shaped by the same ArabicFixer, with tashkeel and Hindu digits on.
		Assert.Equal (ArabicFixer.Fix ("حراسة الليل", true, true), Text ("MainHeader"));
		// With Hindu digits the 6 of 60 becomes U+0666 and the 0 becomes U+0660.
		Assert.Contains ("\u0666\u0660", Text ("SumText"));
		Assert.Equal (ArabicFixer.Fix ("أصيبت الرهينة.", true, true), Text ("FailMessage"));
	}

	[Fact]
	public void AGroupWithEveryMissionCompletedGivesItsLastMissionsReplayRewardAndKeepsItOnALanguageChange ()
	{
		Start ();
		Get<MapController> ("Map").ChangeMissionGroup (2);
		Show ("SuccessHud");
		Assert.Equal ("The thief is caught.", Text ("SuccessMessage"));
		Assert.Equal ("120", Text ("RewardText"));
		Get<Dropdown> ("Language").value = 1;
		Assert.Equal (ArabicFixer.Fix ("تم القبض على اللص.", true, true), Text ("SuccessMessage"));
	}

	[Fact]
	public void SoonLabelIsAsWideAsTheCanvasOverItsScale ()
	{
		// Build without a frame, so the scale is set before the map's Awake and Start run.
		Build ();
		Get<Canvas> ("MainCanvas").scaleFactor = 2;
		PlayerLoop.Frame (1);
		// A canvas 1280 wide over a scale of 2 gives 640.
		Assert.Equal (640, Get<MapController> ("Map").Soon.rectTransform.sizeDelta.x);
	}

	[Fact]
	public void WeaponStatsAddTheUpgradeLevelsReachedAndNoOthers ()
	{
		var reached = new WeaponUpgrade { Damage = 3, Range = 4, Stability = 5, MaxZoom = 1, ClipSize = 2, ReloadTime = -0.5f };
		var notReached = new WeaponUpgrade { Damage = 100, Range = 100, Stability = 100, MaxZoom = 100, ClipSize = 100, ReloadTime = 100 };
		var weapon = new Weapon {
			BaseDamage = 10, BaseRange = 20, BaseStability = 30, BaseMaxZoom = 2, BaseClipSize = 5, BaseReloadTime = 2,
			UpgradeLevels = new Dictionary<Enums.Upgrade, int> { [Enums.Upgrade.Muzzle] = 1 },
			WeaponUpgrades = new Dictionary<Enums.Upgrade, Dictionary<int, WeaponUpgrade>> {
				[Enums.Upgrade.Muzzle] = new Dictionary<int, WeaponUpgrade> { [1] = reached, [2] = notReached } }
		};
		// Only Muzzle level 1 is reached. Its values give 10+3, 20+4, 30+5, 2+1, 5+2 and 2-0.5,
		// while level 2 adds nothing.
		Assert.Equal (new float[] { 13, 24, 35, 3, 7, 1.5f }, new[] { weapon.Damage, weapon.Range, weapon.Stability, weapon.MaxZoom, weapon.ClipSize, weapon.ReloadTime });
		// The parse ignores case: sCOPE gives Scope.
		Assert.Equal (Enums.Upgrade.Scope, Enums.ParseEnum<Enums.Upgrade> ("sCOPE"));
	}
}
