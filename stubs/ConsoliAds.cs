// Stand-in for the ConsoliAds ad service (not rebuilt): shows no ad, only prints what was asked.
using System;

public class ConsoliAds
{
	public static ConsoliAds Instance = new ConsoliAds();

	public void ShowInterstitial(int sceneIndex)
	{
		Console.WriteLine("Ad: interstitial " + sceneIndex);
	}

	public void ShowBanner(int sceneIndex)
	{
		Console.WriteLine("Ad: banner " + sceneIndex);
	}
}
