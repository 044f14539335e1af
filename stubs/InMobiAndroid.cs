// Stand-in for the InMobi ad plug-in (InMobiAndroid), not the ad service: no ads are shown. It keeps
// whether its banner is up and prints one line a call.
using System;

public enum InMobiAdPosition { BottomCenter }

public enum InMobiAdSize { IAB_LEADER }

public static class InMobiAndroid
{
	static bool bannerUp;

	public static void createBanner(InMobiAdPosition position, string appId, InMobiAdSize size, int refreshSeconds)
	{
		Console.WriteLine("InMobi: banner " + size + " " + (bannerUp ? "already up" : "up") + " at " + position + " for " + appId);
		bannerUp = true;
	}

	public static void removeBanner()
	{
		Console.WriteLine(bannerUp ? "InMobi: banner removed" : "InMobi: no banner to remove");
		bannerUp = false;
	}
}
