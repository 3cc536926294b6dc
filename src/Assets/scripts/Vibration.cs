/*
 * Triggers device vibration. On Android it calls the system vibrator service, reached through
 * Unity's Java bridge; on other platforms it falls back to Handheld.Vibrate, which ignores
 * duration and pattern. VibrateIfOn only vibrates when the stored "vibrateSetting" preference is
 * 1, its default.
 */
using UnityEngine;

public static class Vibration
{
	public static AndroidJavaClass unityPlayer = Application.platform == RuntimePlatform.Android ? new AndroidJavaClass("com.unity3d.player.UnityPlayer") : null;
	public static AndroidJavaObject currentActivity = unityPlayer == null ? null : unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
	/// <summary>
	/// Static initializers run top to bottom, and each one yields null when the one before it is
	/// null, so off Android all three stay null and only the Android branches use vibrator.
	/// </summary>
	public static AndroidJavaObject vibrator = currentActivity == null ? null : currentActivity.Call<AndroidJavaObject>("getSystemService", "vibrator");

	public static void Vibrate() {
		if (isAndroid())
			Handheld.Vibrate();
		else
			Handheld.Vibrate();
	}
	
	public static void Vibrate(long milliseconds) {
		if (isAndroid())
			vibrator.Call("vibrate", milliseconds);
		else
			Handheld.Vibrate();
	}

	public static void VibrateIfOn(long milliseconds) {
		if (PlayerPrefs.GetInt ("vibrateSetting", 1) == 1) {
			Vibrate (milliseconds);
		}
	}
	
	public static void Vibrate(long[] pattern, int repeat) {
		if (isAndroid())
			vibrator.Call("vibrate", pattern, repeat);
		else
			Handheld.Vibrate();
	}
	
	public static bool HasVibrator() {
		return isAndroid();
	}
	
	public static void Cancel() {
		if (isAndroid ())
			vibrator.Call ("cancel");
	}
	
	private static bool isAndroid() {
		Debug.Log ("android");
		return Application.platform == RuntimePlatform.Android;
	}
}
