// Stand-in for the Unity player's Java class com.unity3d.player.UnityPlayer: the activity placeholder and
// UnitySendMessage, which delivers a call to a GameObject's scripts at the start of the next frame.
using UnityEngine;

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");

		public static void UnitySendMessage(string gameObject, string method, string text)
		{
			Engine.messages.Add(new[] { gameObject, method, text });
		}
	}
}
