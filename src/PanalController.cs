/*
 * Switches between UI panels behind a black fade screen. A click fades the screen in, activates
 * the Next or Back panel and disables the current one 0.1 s later. Enabling a panel with this
 * component fades the screen out and then hides it. Start also requests an interstitial and a
 * banner ad.
 */
using UnityEngine;
using Facebook.Unity;

public class PanalController : MonoBehaviour
{

	public GameObject Current;
	public GameObject Next;
	public GameObject Back;
	public GameObject BlackScreen;
	public GameObject Setting;

	private void OnEnable()
	{
		// Invoke waits in scaled time, so restoring the time scale first lets the 0.25 s hide fire
		// even if a paused scene left the scale at 0.
		Time.timeScale = 1;
		LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 0f, 0.25f);
		Invoke("DisableBlackScreen", 0.25f);
	}

	void DisableBlackScreen()
	{
		BlackScreen.SetActive(false);
	}

	void Start()
	{
		Time.timeScale = 1;
		ConsoliAds.Instance.ShowInterstitial(0);

		ConsoliAds.Instance.ShowBanner(0);

    }

	void Update()
	{

	}




	public void OnClickNext()
	{
		BlackScreen.SetActive(true);

		LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 255f, 0.25f);
		Next.SetActive(true);
		// The current panel is hidden only after the target has been activated under the black
		// screen.
		Invoke("DisableCurrent", 0.1f);
	}
	public void DisableCurrent()
	{
		Current.SetActive(false);

	}
	public void OnClickBack()
	{
		BlackScreen.SetActive(true);

		LeanTween.alpha(BlackScreen.GetComponent<RectTransform>(), 255f, 0.25f);
		Back.SetActive(true);
		Invoke("DisableCurrent", 0.1f);
	}
	public void OnClickExit()
	{
		Application.Quit();
	}
	public void OnSetting()
	{
		Setting.SetActive(true);
	}

	public void OnClickMoreGames()
	{
		Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
	}

	public void OnClickRatesUs()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.real.tractor.farming.simulator.game.free");
	}

}
