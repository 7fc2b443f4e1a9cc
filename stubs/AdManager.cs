// Stand-in for the ad service: prints what it would show (`ad: ...`). The interstitial is taken as shown and
// finished at once, so the caller's scene change happens.
using System;

public class AdConfig
{
}

public class AdManager : Belravio.Singleton<AdManager>
{
	private readonly AdConfig config = new AdConfig ();

	public void ShowInterstitialTop (Action<AdConfig> onStart, Action<AdConfig, bool, bool> onFinish)
	{
		Console.WriteLine ("ad: interstitial");
		onStart (config);
		onFinish (config, true, false);
	}

	public void ShowBanner ()
	{
		Console.WriteLine ("ad: banner on");
	}

	public void HideBanner ()
	{
		Console.WriteLine ("ad: banner off");
	}
}
