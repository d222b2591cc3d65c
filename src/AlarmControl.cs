/*
 * Schedules and cancels device notifications by fetching Unity's current Android activity through
 * the UnityPlayer class and calling Java methods named Alarm and cancelNotification on it, so the
 * activity must define both.
 */
using UnityEngine;

public class AlarmControl : MonoBehaviour {

	public static void LocalNotification(int iSecond, string strTitle, string strContent, int iAlarmId) {
		AndroidJavaObject currentActivity;
		// Only the class wrapper is disposed by this using block; the activity reference stays in
		// use after it.
		using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("Alarm", iSecond, strTitle, strContent, iAlarmId);
	}
	
	
	public static void CancelLocalNotification() {
		AndroidJavaObject currentActivity;
		using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("cancelNotification");
	}
}
