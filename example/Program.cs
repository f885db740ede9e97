// The start: plays the engine's part for the menu scene. It builds the menu with the real scripts,
// runs its frames on the simulated clock and presses the buttons typed as Class.Method [argument].
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the five scripts that Build adds to the menu's objects and the table of named objects;
/// Build fills it, Press calls into the scripts, and State reports what they changed.
/// </summary>
public class Menu
{
	/// <summary>
	/// Build sets all five script fields, and Press only searches these five by their type names.
	/// </summary>
	public MainUtill Util;
	public PanalController Panel;
	public VehicalSelection Vehicles;
	public LevelSelection Missions;
	public setting Settings;

	/// <summary>The menu's panels and overlays by name, as a typed argument names them.</summary>
	public Dictionary<string, GameObject> Objects = new Dictionary<string, GameObject>();

	/// <summary>
	/// Make hides the new object before any script is added, so those scripts get OnEnable only
	/// when Build or a button later shows the object; a second Make with the same name would
	/// replace the earlier entry in Objects.
	/// </summary>
	GameObject Make(string name)
	{
		GameObject made = new GameObject(name);
		made.SetActive(false);
		Objects[name] = made;
		return made;
	}

	/// <summary>
	/// These text objects are not put in Objects, so they never appear in State's list of shown
	/// objects and can't be named as an argument.
	/// </summary>
	static Text MakeText(string text)
	{
		Text made = new GameObject("Text").AddComponent<Text>();
		made.text = text;
		return made;
	}

	/// <summary>Builds the menu as its scene holds it; no frame has run yet.</summary>
	public static Menu Build()
	{
		// Reset drops the scripts and timers of any earlier menu, so building again, as the tests
		// do, doesn't leave the old scripts running beside the new ones.
		Engine.Reset();
		Menu menu = new Menu();
		GameObject black = menu.Make("BlackScreen");
		black.AddComponent<Image>();
		GameObject holder = menu.Make("MainUtill");
		GameObject main = menu.Make("Main");
		GameObject vehicles = menu.Make("Vehicles");
		GameObject missions = menu.Make("Missions");
		GameObject settings = menu.Make("Setting");

		MainUtill util = menu.Util = holder.AddComponent<MainUtill>();
		util.AS = holder.AddComponent<AudioSource>();
		// Clip 0 is the button click and clip 1 the purchase sound, which is what the sound tests
		// count.
		util.ACC = new AudioClip[] { new AudioClip { name = "button" }, new AudioClip { name = "buy" } };
		util.Setting = settings;
		util.Exit = menu.Make("Exit");
		util.BlackScreen = black;

		PanalController panel = menu.Panel = main.AddComponent<PanalController>();
		panel.Current = main;
		panel.Next = vehicles;
		panel.Back = missions;
		panel.BlackScreen = black;
		panel.Setting = settings;

		VehicalSelection picker = menu.Vehicles = vehicles.AddComponent<VehicalSelection>();
		// The six vehicles line up by index with the four stat arrays and the prices; for example
		// Vehicle2 has speed 0.5, power 0.4 and costs 500. Only the first vehicle starts visible.
		picker.Busues = Enumerable.Range(1, 6).Select(i => new GameObject("Vehicle" + i)).ToArray();
		foreach (GameObject bus in picker.Busues.Skip(1))
		{
			bus.SetActive(false);
		}
		picker.SpeedArr = new float[] { 0.4f, 0.5f, 0.6f, 0.7f, 0.8f, 0.9f };
		picker.ACCArr = new float[] { 0.3f, 0.4f, 0.5f, 0.6f, 0.7f, 0.8f };
		picker.HandArr = new float[] { 0.5f, 0.6f, 0.4f, 0.7f, 0.6f, 0.9f };
		picker.PowerArr = new float[] { 0.2f, 0.4f, 0.6f, 0.5f, 0.8f, 1f };
		picker.VehicalPrices = new int[] { 0, 500, 1000, 2000, 3000, 5000 };
		picker.Speed = new GameObject("Speed").AddComponent<Image>();
		picker.Acceleration = new GameObject("Acceleration").AddComponent<Image>();
		picker.Hand = new GameObject("Hand").AddComponent<Image>();
		picker.Power = new GameObject("Power").AddComponent<Image>();
		picker.userCoin = MakeText("0");
		picker.priceTxt = MakeText("0");
		picker.Lock = menu.Make("Lock");
		picker.UnlockBtn = menu.Make("UnlockBtn");
		picker.insufficent = menu.Make("insufficent");
		picker.Current = vehicles;
		picker.Back = main;
		picker.Next = missions;
		picker.BlackScreen = black;

		LevelSelection levels = menu.Missions = missions.AddComponent<LevelSelection>();
		// Each mission button gets its children in a fixed order, Number first and LockIcon
		// second; State and the tests read the lock icon as child 1.
		levels.Buttons = Enumerable.Range(1, 20).Select(i =>
		{
			GameObject button = new GameObject("Mission" + i);
			button.AddComponent<Button>();
			new GameObject("Number").transform.SetParent(button.transform);
			new GameObject("LockIcon").transform.SetParent(button.transform);
			return button;
		}).ToArray();
		// Make hid Panel1, so it is shown again here and the menu opens on the first page of
		// missions.
		levels.Panel1 = menu.Make("Panel1");
		levels.Panel1.SetActive(true);
		levels.Panel2 = menu.Make("Panel2");
		levels.loading = menu.Make("loading");
		levels.userCoin = MakeText("0");
		levels.Current = missions;
		levels.Back = vehicles;
		levels.Next = menu.Make("MissionNext");
		levels.BlackScreen = black;

		setting options = menu.Settings = settings.AddComponent<setting>();
		options.SoundOn = menu.Make("SoundOn");
		options.SoundOf = menu.Make("SoundOf");
		options.OnClickUI = new GameObject("OnClickUI");
		options.OnClickSteering = new GameObject("OnClickSteering");
		options.OnClickTilt = new GameObject("OnClickTilt");
		options.UITick = menu.Make("UITick");
		options.SteeringTick = menu.Make("SteeringTick");
		options.TiltTick = menu.Make("TiltTick");

		// These three are shown only after every field is set, so the OnEnable that showing
		// triggers on MainUtill and then PanalController finds all its references filled; every
		// other panel stays hidden until a button shows it.
		black.SetActive(true);
		holder.SetActive(true);
		main.SetActive(true);
		return menu;
	}

	/// <summary>
	/// Calls the typed public method of the menu's script as a button does; false when the line
	/// matches none.
	/// </summary>
	public bool Press(string line)
	{
		// A count of 2 keeps everything after the first space as one argument; for example
		// "LevelSelection.OnClickPlayMission 19" gives the words
		// "LevelSelection.OnClickPlayMission" and "19", and then the names "LevelSelection" and
		// "OnClickPlayMission".
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string[] names = words.Length == 0 ? new string[0] : words[0].Split('.');
		// A name without exactly one dot matches no script, because the length check runs before
		// the type names are compared.
		Component script = new Component[] { Util, Panel, Vehicles, Missions, Settings }.FirstOrDefault(s => names.Length == 2 && s.GetType().Name == names[0]);
		// DeclaredOnly limits the match to public methods written in the script's own class, so
		// inherited members such as Invoke or GetComponent can't be pressed.
		MethodInfo method = script == null ? null : script.GetType().GetMethod(names[1], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
		ParameterInfo[] parameters = method == null ? null : method.GetParameters();
		object[] arguments;
		// The number of words after the name must equal the method's parameter count; with the
		// split above that means at most one argument.
		if (method == null || parameters.Length != words.Length - 1)
		{
			return false;
		}
		else if (parameters.Length == 0)
		{
			arguments = new object[0];
		}
		else if (parameters[0].ParameterType == typeof(string))
		{
			// A string parameter gets the word exactly as typed, unparsed, so a word like "x"
			// still reaches the method, which decides what to do with it.
			arguments = new object[] { words[1] };
		}
		else if (parameters[0].ParameterType == typeof(GameObject) && Objects.ContainsKey(words[1]))
		{
			arguments = new object[] { Objects[words[1]] };
		}
		else
		{
			return false;
		}
		// If the called method throws, the exception arrives wrapped in TargetInvocationException,
		// which Main catches and prints.
		method.Invoke(script, arguments);
		return true;
	}

	/// <summary>
	/// Each button's x scale is printed with up to two decimals; for example scales of 1 and 0.5
	/// give "1 0.5".
	/// </summary>
	static string Scales(IEnumerable<GameObject> buttons)
	{
		return string.Join(" ", buttons.Select(b => b.transform.localScale.x.ToString("0.##")));
	}

	public string State()
	{
		VehicalSelection v = Vehicles;
		GameObject[] buttons = Missions.Buttons;
		return "Shown: " + string.Join(" ", Objects.Values.Where(o => o.activeSelf).Select(o => o.name))
			+ "\nBlack screen alpha: " + Objects["BlackScreen"].GetComponent<Image>().color.a.ToString("0.##")
			+ "\nCoins: vehicles " + v.userCoin.text + ", missions " + Missions.userCoin.text + "; price: " + v.priceTxt.text
			+ "\nBars: speed " + v.Speed.fillAmount.ToString("0.##") + ", acceleration " + v.Acceleration.fillAmount.ToString("0.##")
			+ ", handling " + v.Hand.fillAmount.ToString("0.##") + ", power " + v.Power.fillAmount.ToString("0.##")
			+ "\nVehicle shown: " + string.Join(" ", v.Busues.Where(b => b.activeSelf).Select(b => b.name))
			+ "; Lock " + (v.Lock.activeSelf ? "shown" : "hidden") + "; UnlockBtn " + (v.UnlockBtn.activeSelf ? "shown" : "hidden")
			+ "\nMission buttons enabled: " + buttons.Count(b => b.GetComponent<Button>().enabled)
			+ "; lock icons shown: " + buttons.Count(b => b.transform.GetChild(1).gameObject.activeSelf)
			+ "\nButton scales: page 1 [" + Scales(buttons.Take(10)) + "], page 2 [" + Scales(buttons.Skip(10)) + "]"
			+ "\nVolume: " + AudioListener.volume + "; steering wheel: " + RCC_Settings.Instance.useSteeringWheelForSteering
			+ "; accelerometer: " + RCC_Settings.Instance.useAccelerometerForSteering
			+ "\nSaved: " + (File.Exists(PlayerPrefs.path) ? string.Join(" ", File.ReadAllLines(PlayerPrefs.path)) : "");
	}

	public static void Main()
	{
		Menu menu = Build();
		// Two simulated seconds are 120 frames, so Start, the first Updates and any timers due
		// within that span run before the first report.
		Engine.Run(2f);
		Console.WriteLine(menu.State());
		for (string line = Console.ReadLine(); line != null; line = Console.ReadLine())
		{
			// Blank lines are skipped without an echo and without advancing the clock.
			if (line.Trim() == "")
			{
				continue;
			}
			Console.WriteLine("> " + line);
			try
			{
				// An unmatched line advances no time and prints no state.
				if (!menu.Press(line))
				{
					Console.WriteLine("Unknown: " + line);
					continue;
				}
				Engine.Run(2f);
			}
			catch (TargetInvocationException e)
			{
				Console.WriteLine("Error: " + e.InnerException.Message);
			}
			Console.WriteLine(menu.State());
		}
	}
}
