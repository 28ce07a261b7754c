// Plain stand-ins for the ad and analytics services (AdMob, ChartboostSDK's CBExternal and
// CBLocation, LeadBoltWrapper, FlurryAgent): no network, each call prints one line.
using System;

public static class AdMob {
	public static void requestInterstitial() { Console.WriteLine("AdMob.requestInterstitial"); }
	public static void showInterstitial() { Console.WriteLine("AdMob.showInterstitial"); }
}

public static class LeadBoltWrapper {
	public static void LoadAlert() { Console.WriteLine("LeadBoltWrapper.LoadAlert"); }
}

public class FlurryAgent {
	public static readonly FlurryAgent Instance = new FlurryAgent();
	public void onStartSession(string apiKey) { Console.WriteLine("FlurryAgent.onStartSession " + apiKey); }
	public void logEvent(string eventName) { Console.WriteLine("FlurryAgent.logEvent " + eventName); }
	public void onEndSession() { Console.WriteLine("FlurryAgent.onEndSession"); }
}

namespace ChartboostSDK {
	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation();
		public override string ToString() { return "Default"; }
	}

	public static class CBExternal {
		public static void cacheInterstitial(CBLocation location) { Console.WriteLine("CBExternal.cacheInterstitial " + location); }
		public static void showInterstitial(CBLocation location) { Console.WriteLine("CBExternal.showInterstitial " + location); }
	}
}
