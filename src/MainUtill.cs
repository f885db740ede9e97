/*
 * Seeds default PlayerPrefs values on start and plays sounds through one AudioSource. Other
 * scripts ask for the purchase sound by setting the static PlayBuySound flag, which Update polls
 * each frame. The public methods are button handlers that toggle objects, quit or open store
 * pages.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
  
public class MainUtill : MonoBehaviour
{

	public AudioSource AS;
	public AudioClip[] ACC;

	/// <summary>
	/// Static so any script can raise it without a reference to this component; it is read and
	/// cleared only in Update, so a request plays on this component's next frame.
	/// </summary>
	public static bool PlayBuySound = false;
	public GameObject BlackScreen;

	public GameObject Setting;
	public GameObject Exit;

	void Start()
	{

		// Each key is written only when absent, so saved values survive restarts and a fresh
		// install gets 0 for these keys.
		if (PlayerPrefs.HasKey("Control")) { }
		else
		{
			PlayerPrefs.SetInt("Control", 0);


		}

		if (PlayerPrefs.HasKey("Sound")) { }
		else
		{
			PlayerPrefs.SetInt("Sound", 0);


		}


		if (PlayerPrefs.HasKey("VS")) { }
		else
		{

			PlayerPrefs.SetInt("VS", 0);

		}


		if (PlayerPrefs.HasKey("MS")) { }
		else
		{

			PlayerPrefs.SetInt("MS", 0);

		}


		if (PlayerPrefs.HasKey("ML")) { }
		else
		{

			PlayerPrefs.SetInt("ML", 0);

		}



		// V1L is set to 1 on both branches, so the first vehicle is unlocked on every start
		// whatever was saved.
		if (PlayerPrefs.HasKey("V1L")) { PlayerPrefs.SetInt("V1L", 1); }
		else
		{

			PlayerPrefs.SetInt("V1L", 1);


		}
		if (PlayerPrefs.HasKey("V2L")) { }
		else
		{

			PlayerPrefs.SetInt("V2L", 0);


		}
		if (PlayerPrefs.HasKey("V3L")) { }
		else
		{

			PlayerPrefs.SetInt("V3L", 0);

		}
		if (PlayerPrefs.HasKey("V4L")) { }
		else
		{

			PlayerPrefs.SetInt("V4L", 0);


		}
		if (PlayerPrefs.HasKey("V5L")) { }
		else
		{

			PlayerPrefs.SetInt("V5L", 0);


		}
		if (PlayerPrefs.HasKey("V6L")) { }
		else
		{

			PlayerPrefs.SetInt("V6L", 0);

		}

		if (PlayerPrefs.HasKey("Mission")) { }
		else
		{

			PlayerPrefs.SetInt("Mission", 0);


		}

		if (PlayerPrefs.HasKey("PlayerCoins")) { }
		else
		{

			PlayerPrefs.SetInt("PlayerCoins", 0);

		}

	}

	
	void Update()
	{
		if (PlayBuySound)
		{
			// Cleared before playing, so one request plays the clip once.
			PlayBuySound = false;
			OnBuySound();

		}
	}

	public void DisableGameObject(GameObject Target)
	{
		Target.SetActive(false);
	}

	public void EnableGameObject(GameObject Target)
	{
		Target.SetActive(true);
	}
	public void OnClickExit()
	{
		Application.Quit();
	}

	public void OnClickSetting()
	{
		Setting.SetActive(true);
	}
	public void OnClickMoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}
	public void OnClickRatesUs()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.tractor.real.farming.simulator.farm");
	}
	public void OnClickYes()
	{
		Application.Quit();
	}

	
	public void OnBtnClickSound()
	{
		// ACC needs at least two clips: index 0 here and index 1 for the purchase sound.
		AS.clip = ACC[0];
		AS.Play();
	}

	public void OnBuySound()
	{
		AS.clip = ACC[1];
		AS.Play();
	}
	
}
