// Plain stand-in for the publisher SDK's services (start-up, analytics, banner ads, leaderboard
// events): nothing is sent anywhere; each call is reported with Debug.Log, and startSDK answers
// at once that it has finished.
using System;
using SDK.Common;
using UnityEngine;

namespace SDK.Api
{
	public class LBListenerEventAgr : EventArgs { }

	public class SDKControl : SDKClient, ISDKListener
	{
		public event EventHandler<EventArgs> SDKFinishedListener;
		public event EventHandler<EventArgs> SDKFinishedExcuteListener;
		public event EventHandler<EventArgs> SDKErrorListener;

		public void startSDK()
		{
			Debug.Log("SDK startSDK");
			OnFinishedListener();
			OnFinishedExcuteListener();
		}
		public void exitApp() { Debug.Log("SDK exitApp"); Application.Quit(); }
		public void showTest(String str) { Debug.Log("SDK " + str); }
		public void onResumeDA() { OnResume(); }
		public void OnFinishedListener() { if (SDKFinishedListener != null) SDKFinishedListener(this, EventArgs.Empty); }
		public void OnFinishedExcuteListener() { if (SDKFinishedExcuteListener != null) SDKFinishedExcuteListener(this, EventArgs.Empty); }
		public void OnErrorListener() { if (SDKErrorListener != null) SDKErrorListener(this, EventArgs.Empty); }
		public void OnResume() { Debug.Log("SDK resume"); }
	}

	public class GAControl : GAClient
	{
		public void trackAppView() { Debug.Log("SDK trackAppView"); }
		public void trackScreenView(String screenName) { Debug.Log("SDK trackScreenView " + screenName); }
		public void trackEvent(String screenName, String category, String action, String label) { Debug.Log("SDK trackEvent " + category + " " + action); }
		public String getPackageName() { return "stand-in"; }
	}

	public class BannerAdControl : BannerAdClient
	{
		public void setBannerAdListener() { Debug.Log("SDK banner listener"); }
		public void loadBannerAd() { Debug.Log("SDK banner load"); }
		public void showBannerAd() { Debug.Log("SDK banner show"); }
		public void destroyBannerAd() { Debug.Log("SDK banner destroy"); }
		public void hideBannerAd() { Debug.Log("SDK banner hide"); }
		public void showTest(String str) { Debug.Log("SDK " + str); }
	}
}
