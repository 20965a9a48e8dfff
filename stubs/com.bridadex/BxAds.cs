// Stand-in for the Java ad/services plugin com.bridadex.BxAds (ads, share, prompts, remote properties, consent,
// Google Play games). Plain: an interstitial closes at once, a rewarded ad is available and ends watched, a prompt
// and the exit question answer yes, a property is the default asked with, consent is kept in memory, scores are
// recorded, sign-in stays signed out. Answers go back through UnityPlayer.UnitySendMessage.
using System.Collections.Generic;
using com.unity3d.player;
using UnityEngine;

namespace com.bridadex
{
	public static class BxAds
	{
		public static bool AdsEnabled = true;
		public static bool ConsentAccepted = true;
		public static int AdReward;
		public static readonly Dictionary<string, long> Scores = new Dictionary<string, long>();

		public static void Reset()
		{
			AdsEnabled = true;
			ConsentAccepted = true;
			AdReward = 0;
			Scores.Clear();
		}

		static void Log(string what) { Debug.Log("[ads plugin] " + what); }

		public static void EnterInGame() { }
		public static void ExitInGame() { }
		public static bool IsBannerShowing() { return false; }
		public static void SetBannerPosition(int position) { }
		public static void OnCustomEvent() { }
		public static void OnMoreGames() { Log("more games"); }
		public static void SetAdsEnabled(bool enabled) { AdsEnabled = enabled; }

		public static void OnLoaded(bool testMode, string gameObject, string method) { Interstitial("load", gameObject, method); }
		public static void OnWin(int a, int b, string gameObject, string method) { Interstitial("win", gameObject, method); }
		public static void OnDie(int a, int b, string gameObject, string method) { Interstitial("lose", gameObject, method); }

		static void Interstitial(string place, string gameObject, string method)
		{
			if (AdsEnabled)
				Log("interstitial " + place + " shown and closed");
			UnityPlayer.UnitySendMessage(gameObject, method, "true");
		}

		public static bool IsRewardedAdAvailable() { return true; }
		public static void SetAdReward(int reward) { AdReward = reward; }
		public static void ShowRewardedAd(string gameObject, string method)
		{
			Log("rewarded ad watched");
			UnityPlayer.UnitySendMessage(gameObject, method, "true");
		}

		public static void OnapplicationExitCallback(string gameObject, string method)
		{
			Log("exit question: yes");
			UnityPlayer.UnitySendMessage(gameObject, method, "true");
		}

		public static void ShowMsgWithCB(string title, string msg, string gameObject, string method)
		{
			Log("prompt " + title + ": yes");
			UnityPlayer.UnitySendMessage(gameObject, method, "true");
		}

		public static void Share(string title, string msg, string url) { Log("share " + title + ": " + msg + " " + url); }
		public static void ShowGooglePlusOne() { Log("Google+ shown"); }
		public static void HideGooglePlusOne() { Log("Google+ hidden"); }
		public static void InitGooglePlayServices() { Log("sign-in: signed out"); }
		public static bool IsGooglePlayServicesConnected() { return false; }
		public static void ShowLeaderboard(string id) { Log("leaderboard " + id); }
		public static void ShowLeaderboards() { Log("leaderboards shown"); }
		public static void SubmitScore(string id, long score) { Scores[id] = score; Log("score " + id + " " + score); }

		public static int GetIntProperty(string property, int defaultValue) { return defaultValue; }
		public static string GetStringProperty(string property, string defaultValue) { return defaultValue; }

		public static bool IsConsentAccepted() { return ConsentAccepted; }
		public static void SaveConsentAccepted(bool accepted) { ConsentAccepted = accepted; }
	}
}
