/*
 * Plays the example game through Host.Run commands and checks the results in Engine.objects,
 * PlayerPrefs, the static engine settings and the captured console output. xUnit builds a new
 * instance for each test, so the constructor clears the stored prefs, resets the time scale,
 * redirects Console into output and starts the host on MainMenu before every test. All this state
 * is static and shared, which is why the assembly attribute turns off parallel test runs. The
 * helpers look objects up by name whether active or not, so a test can assert that a hidden object
 * is hidden.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// What a player does, typed as the example's commands, then the branches it rests on.
public class GameTests
{
	/// <summary>
	/// Collects everything written to the console during one test, the host's state prints and the
	/// stubs' ad, URL and quit lines included.
	/// </summary>
	readonly StringWriter output = new StringWriter();

	public GameTests()
	{
		// Prefs and time scale are reset before Start, so MainMenu's scripts start from an empty
		// store and normal speed.
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		System.Console.SetOut(output);
		Host.Start();
	}

	static void Play(params string[] commands)
	{
		foreach (string command in commands) Host.Run(command);
	}
	/// <summary>
	/// Takes the first object with that name, active or not, in creation order; a missing name
	/// makes the helpers below throw.
	/// </summary>
	static GameObject Get(string name) { return Engine.objects.Find(o => o.name == name); }
	static bool Shown(string name) { return Get(name).activeSelf; }
	static string Sprite(string name) { return Get(name).GetComponent<Image>().sprite.name; }
	static string Text(string name) { return Get(name).GetComponent<Text>().text; }
	/// <summary>
	/// -1 marks a key never stored, as the asserts on unset prefs use.
	/// </summary>
	static int Pref(string key) { return PlayerPrefs.GetInt(key, -1); }
	static bool Music() { return Get("BgMusic").GetComponent<AudioSource>().isPlaying; }
	static string Scene() { return Application.loadedLevelName; }

	[Fact]
	public void StartUpShowsInstructionsRateDialogAndStoredSettings()
	{
		Assert.True(Shown("Instructionbox"));
		Assert.False(Shown("RateusDialogue"));
		Assert.True(Shown("LockButton"));
		// wait 6 runs 192 frames of 1/32 s; the instruction box is expected gone by then.
		Play("wait 6");
		Assert.False(Shown("Instructionbox"));
		PlayerPrefs.SetInt("Metrics", 2);
		PlayerPrefs.SetInt("Quality", 3);
		PlayerPrefs.SetInt("Music", 2);
		PlayerPrefs.SetInt("totalLevels", 7);
		// The prefs set above are expected to drive the next load: Metrics 2 shows mph, Quality 3
		// low with quality level 1, Music 2 off.
		Play("load MainMenu");
		Assert.True(Shown("RateusDialogue"));
		Assert.Equal(("mph", "low", "off", false, 1), (Sprite("metric"), Sprite("Quality"), Sprite("SOund"), Music(), QualitySettings.GetQualityLevel()));
		Assert.False(Shown("LockButton"));
		Assert.True(Shown("Instructionbox"));
		Play("load MainMenu", "load MainMenu");
		Assert.False(Shown("Instructionbox"));
	}

	[Fact]
	public void SettingsStepEachOptionAndStoreIt()
	{
		Play("click settingButtonClicked", "click rightButtonSteerOPtion", "click leftButtonMetricsOPtion", "click rightButtonQualityOPtion", "click rightButtonSoundOPtion");
		Assert.True(Shown("SettingMenu"));
		Assert.Equal(("tiltOption", 2), (Sprite("Steer"), Pref("Controllers")));
		Assert.Equal(("mph", 2), (Sprite("metric"), Pref("Metrics")));
		Assert.Equal(("medium", 2), (Sprite("Quality"), Pref("Quality")));
		Assert.Equal(("off", 2, false), (Sprite("SOund"), Pref("Music"), Music()));
		Play("click rightButtonQualityOPtion", "click leftButtonSoundOPtion", "click crossButtonClicked");
		Assert.Equal(("low", 3, 1), (Sprite("Quality"), Pref("Quality"), QualitySettings.GetQualityLevel()));
		Assert.Equal(("on", 1, true), (Sprite("SOund"), Pref("Music"), Music()));
		Assert.False(Shown("SettingMenu"));
		Assert.Contains("interstitial shows", output.ToString());
		// Stored values are expected to survive the reload: from low, stored as 3, two steps left
		// give medium 2 and then high 1.
		Play("load MainMenu", "click rightButtonSteerOPtion", "click rightButtonMetricsOPtion", "click leftButtonQualityOPtion", "click leftButtonQualityOPtion");
		Assert.Equal(("buttonoption", 1, "kph", 1), (Sprite("Steer"), Pref("Controllers"), Sprite("metric"), Pref("Metrics")));
		Assert.Equal(("high", 1, 3), (Sprite("Quality"), Pref("Quality"), QualitySettings.GetQualityLevel()));
	}

	[Fact]
	public void ModeAndPlayOpenBusSelection()
	{
		// modebuttonClicked takes Challenge as its argument, since Host.Click passes the rest of
		// the command as one string.
		Play("click modebuttonClicked Challenge");
		Assert.Equal(("Bus Selection", 1), (Scene(), Pref("mode")));
		Play("load MainMenu", "click modebuttonClicked Career");
		Assert.Equal(("Bus Selection", 0), (Scene(), Pref("mode")));
		Play("load MainMenu", "click playButtonClicked");
		Assert.Equal("Bus Selection", Scene());
	}

	[Fact]
	public void RateMoreAppsAndNotNowCloseTheRateDialogUntilRated()
	{
		Play("load MainMenu", "click MoreAppsClicked");
		Assert.False(Shown("RateusDialogue"));
		Play("load MainMenu", "load MainMenu", "click notNowButtonClicked");
		Assert.False(Shown("RateusDialogue"));
		Play("load MainMenu", "load MainMenu", "click rateBUttonClicked");
		Assert.Equal((false, 1), (Shown("RateusDialogue"), Pref("AlreadyRated")));
		// The stub OpenURL only prints the address, so the test checks the console output.
		Assert.Contains("OpenURL https://play.google.com/store/apps/developer", output.ToString());
		Assert.Contains("OpenURL https://play.google.com/store/apps/details", output.ToString());
		Play("load MainMenu", "load MainMenu");
		Assert.False(Shown("RateusDialogue"));
	}

	[Fact]
	public void BackKeyOpensTheExitDialogNoClosesItYesQuits()
	{
		Play("escape");
		Assert.True(Shown("ExitDialogue"));
		Assert.Contains("interstitial shows", output.ToString());
		Play("click NoButtoonClicked");
		Assert.False(Shown("ExitDialogue"));
		Play("escape");
		// Host.Run returns false once Application.Quit has set Engine.quit.
		Assert.False(Host.Run("click YesButtonClicked"));
		Assert.Contains("Application.Quit", output.ToString());
	}

	[Fact]
	public void LockButtonShowsAnAdAndTheLockDialog()
	{
		Play("click lockButtonClicked");
		Assert.True(Shown("LockDialogue"));
		Assert.Contains("interstitial shows", output.ToString());
		Play("click okButtonClicked");
		Assert.False(Shown("LockDialogue"));
	}

	[Fact]
	public void BusSelectionShowsCashAndStepsThroughTheBuses()
	{
		Play("click playButtonClicked");
		// The trailing space is part of the expected cash text; 500 is expected with no UserCash
		// stored.
		Assert.Equal(("500 ", true, true), (Text("userCashText"), Shown("videoButton"), Music()));
		Play("click leftButtonClicked");
		// Left from bus1 is expected to wrap to bus5, the last of five, priced 4000, the last
		// entry of busPrices.
		Assert.Equal(("4000", "Vehicle5Status", true, true, false), (Text("busPrice"), Sprite("Vehicle"), Shown("bus5"), Shown("buyButton"), Shown("bus1")));
		PlayerPrefs.SetInt("Bus2Status", 1);
		// Two steps right from bus5 are expected to reach bus1 and then bus2, which the pref just
		// marked as owned.
		Play("click rightButtonClicked", "click rightButtonClicked");
		Assert.Equal(("Owned", true, true, false), (Text("busPrice"), Shown("bus2"), Shown("selectbutton"), Shown("buyButton")));
		Play("click BackButtoClicked");
		Assert.Equal("MainMenu", Scene());
	}

	[Fact]
	public void BuyingWithEnoughCashAsksThenTakesThePrice()
	{
		PlayerPrefs.SetInt("UserCash", 1500);
		Play("click playButtonClicked", "click rightButtonClicked", "click buyButtonClicked");
		Assert.Equal((true, false), (Shown("buyDialogue"), Shown("leftButton")));
		Play("click NoButtonClickedBuyDialog");
		Assert.Equal((false, true, -1), (Shown("buyDialogue"), Shown("buyButton"), Pref("Bus2Status")));
		Play("click buyButtonClicked", "click YesButtonClickedBuyDialog");
		// 1500 less bus2's price of 1000 leaves the 500 asserted.
		Assert.Equal((500, 1, "500 ", "Owned", true), (Pref("UserCash"), Pref("Bus2Status"), Text("userCashText"), Text("busPrice"), Shown("selectbutton")));
	}

	[Fact]
	public void BuyingWithoutEnoughCashTakesNothing()
	{
		// With no UserCash stored the cash is 500, less than bus2's 1000, so the not-enough dialog
		// is expected instead of the buy dialog.
		Play("click playButtonClicked", "click rightButtonClicked", "click buyButtonClicked");
		Assert.Equal((true, false), (Shown("NotEnoughCashDialog"), Shown("buyDialogue")));
		Play("click OkButtonNotEnoughCash");
		Assert.Equal((false, true, -1, -1), (Shown("NotEnoughCashDialog"), Shown("buyButton"), Pref("UserCash"), Pref("Bus2Status")));
	}

	[Fact]
	public void SelectingAnOwnedBusStoresItAndOpensTheModesScene()
	{
		Play("click modebuttonClicked Career");
		// The Image is fetched before the click because the load replaces the scene's objects.
		Image loading = Get("Loading").GetComponent<Image>();
		Play("click SelectButtonClicked");
		Assert.Equal(("LevelSlection", 1, true), (Scene(), Pref("SelectedBus"), loading.enabled));
		PlayerPrefs.SetInt("Bus2Status", 1);
		// In Challenge mode, stored as 1, the same select is expected to go straight to Challenge
		// Mode.
		Play("load MainMenu", "click modebuttonClicked Challenge", "click rightButtonClicked", "click SelectButtonClicked");
		Assert.Equal(("Challenge Mode", 2), (Scene(), Pref("SelectedBus")));
	}

	[Fact]
	public void SelectingALockedBusGoesToBuying()
	{
		Play("click playButtonClicked", "click rightButtonClicked", "click SelectButtonClicked");
		Assert.Equal(("Bus Selection", true, -1), (Scene(), Shown("NotEnoughCashDialog"), Pref("SelectedBus")));
	}

	[Fact]
	public void WatchingTheVideoAdds2000Cash()
	{
		// A skipped ad is expected to pay nothing; the stub hands showResult to the ad's callback.
		Advertisement.showResult = ShowResult.Skipped;
		Play("click playButtonClicked", "click ShowAd");
		Assert.Equal(("500 ", -1), (Text("userCashText"), Pref("UserCash")));
		// Set back to Finished because the field is static and later tests share it; 500 plus 2000
		// then gives the 2500 asserted.
		Advertisement.showResult = ShowResult.Finished;
		Play("click ShowAd");
		Assert.Contains("Advertisement.Show", output.ToString());
		Assert.Equal(("2500 ", 2500), (Text("userCashText"), Pref("UserCash")));
	}

	[Fact]
	public void TheSelectedBusIsTheOneDriven()
	{
		PlayerPrefs.SetInt("SelectedBus", 3);
		Play("load Level1");
		// Only the third of the five Player-tagged buses is expected to stay active.
		Assert.Equal(new[] { "bus3" }, Engine.objects.Where(o => o.activeSelf && o.tag == "Player").Select(o => o.name));
	}

	[Fact]
	public void CheckpointsShowTheNextAndPayInChallengeMode()
	{
		Play("load Level1", "enter checkPoint1");
		Assert.Equal((false, true, -1), (Shown("checkPoint1"), Shown("checkPoint2"), Pref("UserCash")));
		Play("load Challenge Mode");
		int target = ChalllengeModeScript.cashToCollect;
		Play("enter checkPoint1");
		// One checkpoint is expected to take 500 off the remaining target shown in cashText, and
		// the coin to hide again within a second.
		Assert.Equal((target - 500 + "", 700, true), (Text("cashText"), Pref("UserCash"), Shown("coin")));
		Play("wait 1");
		Assert.False(Shown("coin"));
	}

	[Fact]
	public void ChallengeCompletesWhenTheTargetIsReachedInTime()
	{
		Play("load Challenge Mode");
		Assert.Contains(Text("cashText"), new[] { "4000", "5000" });
		// Checkpoints are entered until the static target reaches zero: at 500 each a 4000 target
		// takes 8 and a 5000 target 10, within the ten built for Challenge Mode.
		for (int i = 1; ChalllengeModeScript.cashToCollect > 0; i++) Play("enter checkPoint" + i);
		Assert.Equal((true, false, 0f), (Shown("gameCompleteDialogue"), Shown("gameOverDialogue"), Time.timeScale));
	}

	[Fact]
	public void ChallengeFailsWhenTheTimeRunsOut()
	{
		// With the 120 s limit, 119 s of waiting plus the frames of the earlier commands is
		// expected to leave the game running, and one more second to end it.
		Play("load Challenge Mode", "enter checkPoint1", "wait 119");
		Assert.False(Shown("gameOverDialogue"));
		Play("wait 1");
		Assert.Equal((true, false), (Shown("gameOverDialogue"), Shown("gameCompleteDialogue")));
	}

	[Fact]
	public void ParkingStopsTheCameraAndCompletesTheLevelASecondLater()
	{
		Play("load Level1", "enter FinalPosition");
		// Parking is expected to stop the camera following the bus's velocity at once and show the
		// complete dialog only after a second of frames.
		Assert.False(Get("Camera").GetComponent<EVP.VehicleCameraController>().smoothFollowSettings.followVelocity);
		Assert.False(Shown("gameCompleteDialogue"));
		Play("wait 1");
		// Completing Level1 with totalLevels unset, read as 1, stores 2.
		Assert.Equal((true, 2), (Shown("gameCompleteDialogue"), Pref("totalLevels")));
	}

	[Fact]
	public void OnlyTheLastUnlockedLevelUnlocksTheNextUpToSeven()
	{
		PlayerPrefs.SetInt("totalLevels", 3);
		Play("load Level1", "enter FinalPosition", "wait 1");
		// Level1 is below the unlocked 3, so nothing changes; Level7 is the last, so 7 stays.
		Assert.Equal(3, Pref("totalLevels"));
		PlayerPrefs.SetInt("totalLevels", 7);
		Play("load Level7", "enter FinalPosition", "wait 1");
		Assert.Equal(7, Pref("totalLevels"));
	}

	[Fact]
	public void HittingAnObstacleEndsTheGame()
	{
		Play("load Level1", "enter Obstacle");
		Assert.Equal((false, true, 0f), (Shown("gameButtons"), Shown("gameOverDialogue"), Time.timeScale));
	}

	[Fact]
	public void LevelCompletePaysInCareerAndLeadsHomeNextOrAgain()
	{
		Play("load Level1", "enter FinalPosition", "wait 1");
		// From the unset 500, a Level1 win in Career mode is expected to pay 1500 and store 2000;
		// the second win below makes 3500.
		Assert.Equal(("1500", 2000, false, 0f), (Text("gameCompleteDialogue"), Pref("UserCash"), Music(), Time.timeScale));
		// restart here and Restart on game over differ in case; Click matches the method name
		// exactly.
		Play("click restart");
		Assert.Equal(("Level1", false), (Scene(), Shown("gameCompleteDialogue")));
		Play("enter FinalPosition", "wait 1", "click Next");
		Assert.Equal(("Level2", 3500), (Scene(), Pref("UserCash")));
		Assert.Contains("interstitial shows", output.ToString());
		Play("load Challenge Mode", "enter FinalPosition", "wait 1");
		// A Challenge Mode win is expected to pay nothing and leave the text empty.
		Assert.Equal(("", 3500), (Text("gameCompleteDialogue"), Pref("UserCash")));
		Play("click Home");
		Assert.Equal("MainMenu", Scene());
	}

	[Fact]
	public void GameOverShowsZeroAndAnAdThenRestartsOrGoesHome()
	{
		Play("load Level1", "enter Obstacle");
		Assert.Equal(("0", false), (Text("gameOverDialogue"), Music()));
		Assert.Contains("Advertisement.Show video", output.ToString());
		Play("click Restart");
		// Restart is expected to bring time scale back to 1 after game over paused it.
		Assert.Equal(("Level1", true, 1f), (Scene(), Shown("gameButtons"), Time.timeScale));
		Play("enter Obstacle", "click Home");
		Assert.Equal("MainMenu", Scene());
	}

	[Fact]
	public void RestartPlaysTheChallengeAgainAfterAGameOver()
	{
		Play("load Challenge Mode", "enter Obstacle", "click Restart");
		// After Restart the checkpoints are expected to count from checkPoint1 again and pay until
		// the target is met.
		for (int i = 1; ChalllengeModeScript.cashToCollect > 0; i++) Play("enter checkPoint" + i);
		Assert.True(Shown("gameCompleteDialogue"));
	}
}
