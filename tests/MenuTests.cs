/*
 * Drives the menu the way the console loop does, through Menu.Press and Engine.Run, and checks the
 * saved values, the shown objects, the tweened alpha and scale values, and the lines the scripts
 * print. The constructor builds the menu before any frame runs, so a test can store saved values
 * that the scripts' Start will then read. Building the menu again within a test resets the clock
 * and the scripts but keeps the same save file, which is how the tests check that choices are
 * restored.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps one scene and one clock, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty saved store and the menu as the start builds it, and presses its
/// buttons as the start does.
/// </summary>
public class MenuTests : IDisposable
{
	Menu menu;
	StringWriter output = new StringWriter();

	public MenuTests()
	{
		// A new random file for each test keeps saved values from passing between tests.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
		// Capturing the console lets a test count the sounds, ads, scene loads, quits and opened
		// addresses that the scripts print.
		Console.SetOut(output);
		menu = Menu.Build();
	}

	public void Dispose()
	{
		File.Delete(PlayerPrefs.path);
	}

	/// <summary>
	/// The default two seconds let the timers and tweens started by the button finish before the
	/// asserts run.
	/// </summary>
	void Press(string line, float seconds = 2f)
	{
		Assert.True(menu.Press(line));
		Engine.Run(seconds);
	}

	bool Shown(string name)
	{
		return menu.Objects[name].activeSelf;
	}

	/// <summary>
	/// The line counts only when it is a whole output line; the escape makes characters such as
	/// dots literal, so "Sound: buy" doesn't match "Sound: buyer".
	/// </summary>
	int Printed(string line)
	{
		return Regex.Matches(output.ToString(), "^" + Regex.Escape(line) + "$", RegexOptions.Multiline).Count;
	}

	[Fact]
	public void FirstRunWritesDefaultsOnlyWhereAbsentAndUnlocksFirstVehicle()
	{
		// These values are saved before the first frame, so Start finds coins and sound already
		// set and keeps them, while V1L is raised from 0 to 1 anyway.
		PlayerPrefs.SetInt("PlayerCoins", 700);
		PlayerPrefs.SetInt("Sound", 1);
		PlayerPrefs.SetInt("V1L", 0);
		Engine.Run(0.1f);
		Assert.Equal(700, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.Equal(1, PlayerPrefs.GetInt("V1L"));
		foreach (string key in new[] { "Control", "VS", "MS", "ML", "V2L", "V3L", "V4L", "V5L", "V6L", "Mission" })
		{
			Assert.True(PlayerPrefs.HasKey(key), key);
			Assert.Equal(0, PlayerPrefs.GetInt(key));
		}
	}

	[Fact]
	public void ButtonSoundPlaysClipZeroAndRaisedBuySoundPlaysClipOneOnce()
	{
		Press("MainUtill.OnBtnClickSound");
		Assert.Equal(1, Printed("Sound: button"));
		MainUtill.PlayBuySound = true;
		// One frame is enough for the raised flag to play the purchase clip, and the second run
		// shows it plays only once.
		Engine.Run(1 / 60f);
		Assert.Equal(1, Printed("Sound: buy"));
		Engine.Run(1f);
		Assert.Equal(1, Printed("Sound: buy"));
	}

	[Fact]
	public void ExitAndYesQuitAndDialogsShowAndHide()
	{
		Press("MainUtill.OnClickExit");
		Press("MainUtill.OnClickYes");
		// OnClickExit and OnClickYes each quit once; showing and hiding the dialog adds no third
		// quit.
		Assert.Equal(2, Printed("Quit"));
		Press("MainUtill.EnableGameObject Exit");
		Assert.True(Shown("Exit"));
		Press("MainUtill.DisableGameObject Exit");
		Assert.False(Shown("Exit"));
		Assert.Equal(2, Printed("Quit"));
	}

	[Fact]
	public void SettingButtonOpensSettingsPanel()
	{
		Press("MainUtill.OnClickSetting");
		Assert.True(Shown("Setting"));
	}

	[Fact]
	public void StoreLinksOpenTheirAddresses()
	{
		string developer = "Open URL: https://play.google.com/store/apps/developer?id=Example+Studio";
		Press("MainUtill.OnClickMoreGames");
		Press("PanalController.OnClickMoreGames");
		Assert.Equal(2, Printed(developer));
		Press("MainUtill.OnClickRatesUs");
		Assert.Equal(1, Printed("Open URL: https://play.google.com/store/apps/details?id=com.example.tractor.real.farming.simulator.farm"));
		Press("PanalController.OnClickRatesUs");
		Assert.Equal(1, Printed("Open URL: https://play.google.com/store/apps/details?id=com.example.real.tractor.farming.simulator.game.free"));
	}

	[Fact]
	public void MainPanelFadesInFromBlackAndAsksForAds()
	{
		Image black = menu.Objects["BlackScreen"].GetComponent<Image>();
		Engine.Run(0.2f);
		Assert.True(Shown("BlackScreen"));
		// Partway through, at 0.2 s, the alpha is between 0.1 and 0.3; by 0.25 s the fade has
		// reached 0 and the black screen is hidden.
		Assert.InRange(black.color.a, 0.1f, 0.3f);
		Engine.Run(0.05f);
		Assert.False(Shown("BlackScreen"));
		Assert.Equal(0f, black.color.a);
		Assert.Equal(1, Printed("Ad: interstitial 0"));
		Assert.Equal(1, Printed("Ad: banner 0"));
	}

	[Fact]
	public void MainPanelButtonsShowTheirPanelsAndQuit()
	{
		foreach (string[] pair in new[] { new[] { "OnClickNext", "Vehicles" }, new[] { "OnClickBack", "Missions" } })
		{
			// Each pair gets a freshly built menu, and one second waits out the opening fade
			// before the button is pressed.
			menu = Menu.Build();
			Engine.Run(1f);
			// After only 0.05 s the target panel and the black screen are shown while Main is
			// still visible; Main hides within the next 0.05 s.
			Press("PanalController." + pair[0], 0.05f);
			Assert.True(Shown(pair[1]) && Shown("BlackScreen") && Shown("Main"), pair[0]);
			Engine.Run(0.05f);
			Assert.False(Shown("Main"), pair[0]);
		}
		Press("PanalController.OnSetting");
		Assert.True(Shown("Setting"));
		Press("PanalController.OnClickExit");
		Assert.Equal(1, Printed("Quit"));
	}

	[Fact]
	public void VehicleBrowsingFollowsEachVehiclesSavedLock()
	{
		PlayerPrefs.SetInt("V3L", 1);
		VehicalSelection picker = menu.Vehicles;
		Press("PanalController.OnClickNext");
		// Six right presses from index 0 go up to 5 and stay there, and six left presses come back
		// to 0 and stay there, so both ends are tested.
		int[] path = { 1, 2, 3, 4, 5, 5, 4, 3, 2, 1, 0, 0 };
		for (int step = 0; step < path.Length; step++)
		{
			int i = path[step];
			Press(step < 6 ? "VehicalSelection.OnClickRight" : "VehicalSelection.OnClickLeft");
			Assert.Equal(new[] { picker.Busues[i] }, picker.Busues.Where(b => b.activeSelf));
			// Vehicle index i reads the flag V(i+1)L; since V3L was saved as 1, index 2 shows
			// neither the lock nor the unlock button.
			bool locked = PlayerPrefs.GetInt("V" + (i + 1) + "L") == 0;
			Assert.Equal(locked, picker.Lock.activeSelf);
			Assert.Equal(locked, picker.UnlockBtn.activeSelf);
			Assert.Equal(picker.VehicalPrices[i].ToString(), picker.priceTxt.text);
		}
	}

	[Fact]
	public void StatBarsMoveToTheShownVehiclesStats()
	{
		VehicalSelection picker = menu.Vehicles;
		Press("PanalController.OnClickNext");
		for (int i = 0; i < 2; i++)
		{
			Image[] bars = { picker.Speed, picker.Acceleration, picker.Hand, picker.Power };
			float[] stats = { picker.SpeedArr[i], picker.ACCArr[i], picker.HandArr[i], picker.PowerArr[i] };
			for (int b = 0; b < 4; b++)
			{
				// A bar passes if it is at the vehicle's stat, or at most 0.015 above it, or 0.001
				// below it.
				Assert.InRange(bars[b].fillAmount, stats[b] - 0.001f, stats[b] + 0.0151f);
			}
			Press("VehicalSelection.OnClickRight");
		}
	}

	[Fact]
	public void BuyingSpendsSavedCoinsOrShowsInsufficent()
	{
		VehicalSelection picker = menu.Vehicles;
		Press("PanalController.OnClickNext");
		Press("VehicalSelection.OnClickRight");
		// The coins are saved after the screen opens, so the purchase uses the saved value at the
		// time of the click; 500 matches the second vehicle's price and leaves exactly 0.
		PlayerPrefs.SetInt("PlayerCoins", 500);
		Press("VehicalSelection.OnclickBuy");
		Assert.Equal(0, PlayerPrefs.GetInt("PlayerCoins"));
		Assert.Equal("0", picker.userCoin.text);
		Assert.Equal(1, PlayerPrefs.GetInt("V2L"));
		Assert.False(picker.Lock.activeSelf || picker.UnlockBtn.activeSelf);
		Assert.Equal(1, Printed("Sound: buy"));
		Assert.False(Shown("insufficent"));

		// The third vehicle costs 1000 against 0 coins, so it stays locked, shows insufficent and
		// plays no purchase sound; stepping back to the bought vehicle hides the lock.
		Press("VehicalSelection.OnClickRight");
		Press("VehicalSelection.OnclickBuy");
		Assert.True(Shown("insufficent"));
		Assert.Equal(0, PlayerPrefs.GetInt("V3L"));
		Assert.True(picker.Lock.activeSelf);
		Assert.Equal(1, Printed("Sound: buy"));
		Press("VehicalSelection.OnClickLeft");
		Assert.False(picker.Lock.activeSelf);
	}

	[Fact]
	public void VehicleScreenNextSavesChoiceAndBackShowsMainPanel()
	{
		Press("PanalController.OnClickNext");
		Press("VehicalSelection.OnClickBack");
		Assert.True(Shown("Main"));
		Assert.False(Shown("Vehicles"));
		Press("PanalController.OnClickNext");
		Press("VehicalSelection.OnClickRight");
		Press("VehicalSelection.OnClickNext");
		Assert.Equal(1, PlayerPrefs.GetInt("VS"));
		Assert.True(Shown("Missions"));
		Assert.False(Shown("Vehicles"));
	}

	[Fact]
	public void MissionListLocksMissionsPastTheSavedOneAfterAFifthOfASecond()
	{
		PlayerPrefs.SetInt("Mission", 4);
		PlayerPrefs.SetInt("PlayerCoins", 300);
		Engine.Run(1f);
		// After 0.1 s all twenty buttons are still enabled; after another 0.15 s only indexes 0 to
		// 4, up to the saved mission 4, stay enabled and the rest show their lock icons.
		Press("PanalController.OnClickBack", 0.1f);
		Assert.Equal("300", menu.Missions.userCoin.text);
		Assert.All(menu.Missions.Buttons, b => Assert.True(b.GetComponent<Button>().enabled));
		Engine.Run(0.15f);
		for (int i = 0; i < 20; i++)
		{
			Assert.Equal(i <= 4, menu.Missions.Buttons[i].GetComponent<Button>().enabled);
			Assert.Equal(i > 4, menu.Missions.Buttons[i].transform.GetChild(1).gameObject.activeSelf);
		}
	}

	[Fact]
	public void MissionPagesShowTheirTenButtons()
	{
		Press("PanalController.OnClickBack");
		Press("LevelSelection.OnClickRight");
		Assert.True(Shown("Panel2") && !Shown("Panel1"));
		for (int i = 0; i < 20; i++)
		{
			Assert.Equal(i >= 10 ? 1f : 0f, menu.Missions.Buttons[i].transform.localScale.x);
		}
		Press("LevelSelection.OnClickLeft");
		Assert.True(Shown("Panel1") && !Shown("Panel2"));
		for (int i = 0; i < 20; i++)
		{
			Assert.Equal(i < 10 ? 1f : 0f, menu.Missions.Buttons[i].transform.localScale.x);
		}
	}

	[Fact]
	public void PlayMissionSavesItAndLoadsGameplayOnlyForZeroToNineteen()
	{
		Press("PanalController.OnClickBack");
		foreach (string mission in new[] { "20", "-1", "x" })
		{
			Press("LevelSelection.OnClickPlayMission " + mission);
		}
		Assert.False(Shown("loading"));
		Assert.Equal(0, Printed("Load scene: Gameplay"));
		Press("LevelSelection.OnClickPlayMission 19");
		Assert.True(Shown("loading"));
		Assert.Equal(19, PlayerPrefs.GetInt("MS"));
		Assert.Equal(1, Printed("Ad: interstitial 3"));
		Assert.Equal(1, Printed("Load scene: Gameplay"));
	}

	[Fact]
	public void MissionScreenNextAndBackAndBackAsksForAnAd()
	{
		Press("PanalController.OnClickBack");
		Press("LevelSelection.OnClickNext");
		Assert.True(Shown("MissionNext") && !Shown("Missions"));
		// Next asks for no ad; only Back asks for interstitial 1.
		Assert.Equal(0, Printed("Ad: interstitial 1"));
		Press("PanalController.OnClickBack");
		Press("LevelSelection.OnClickBack");
		Assert.True(Shown("Vehicles") && !Shown("Missions"));
		Assert.Equal(1, Printed("Ad: interstitial 1"));
	}

	void AssertSteering(int control, string tick, bool wheel, bool tilt)
	{
		Assert.Equal(control, PlayerPrefs.GetInt("Control"));
		// Exactly one of the three tick marks may be shown, and it must be the one named.
		Assert.Equal(new[] { tick }, new[] { "UITick", "SteeringTick", "TiltTick" }.Where(Shown));
		Assert.Equal(wheel, RCC_Settings.Instance.useSteeringWheelForSteering);
		Assert.Equal(tilt, RCC_Settings.Instance.useAccelerometerForSteering);
	}

	[Fact]
	public void SteeringChoiceIsSavedAndRestored()
	{
		Press("MainUtill.OnClickSetting");
		AssertSteering(0, "UITick", false, false);
		Press("setting.OnClickTiltButton");
		AssertSteering(2, "TiltTick", false, true);
		Press("setting.OnClickUiButton");
		AssertSteering(0, "UITick", false, false);
		Press("setting.OnClickSteeringButton");
		AssertSteering(1, "SteeringTick", true, false);
		// A new settings instance and a rebuilt menu mean the flags can only come back through the
		// saved Control value.
		RCC_Settings.Instance = new RCC_Settings();
		menu = Menu.Build();
		Press("MainUtill.OnClickSetting");
		AssertSteering(1, "SteeringTick", true, false);
	}

	[Fact]
	public void SoundOnAndOffAreSavedAndRestored()
	{
		Press("MainUtill.OnClickSetting");
		Assert.Equal(1f, AudioListener.volume);
		Press("setting.OnClickSoundof");
		Assert.Equal(0f, AudioListener.volume);
		// A saved Sound of 1 stands for sound off here, and 0 for sound on.
		Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
		Assert.True(Shown("SoundOn") && !Shown("SoundOf"));
		Press("setting.OnClickSoundon");
		Assert.Equal(1f, AudioListener.volume);
		Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
		Assert.True(Shown("SoundOf") && !Shown("SoundOn"));
		Press("setting.OnClickSoundof");
		menu = Menu.Build();
		// The volume is reset by hand after the rebuild, so only the saved Sound value can bring
		// it back to 0 when the settings open.
		AudioListener.volume = 1f;
		Press("MainUtill.OnClickSetting");
		Assert.Equal(0f, AudioListener.volume);
	}
}
