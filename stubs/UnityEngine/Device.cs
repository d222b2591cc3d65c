// Stands in for the Unity engine: console log, input, screen, device and Android bridge answers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Mimics Unity's logging, input, screen, handheld, keyboard and Android bridge classes
	/// off-device. Debug writes to standard output and ignores the context object, which Unity uses
	/// to point at the sender.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Console.WriteLine("Exception: " + exception); }
		public static void LogException(Exception exception, Object context) { LogException(exception); }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Mouse0 = 323, Mouse1, Mouse2,
		Menu = 319
	}

	public static class Input
	{
		public static int touchCount { get { return EngineHost.Touches.Count; } }
		public static Touch[] touches { get { return EngineHost.Touches.ToArray(); } }
		public static Touch GetTouch(int index) { return EngineHost.Touches[index]; }
		public static bool GetKeyDown(KeyCode key) { return EngineHost.KeysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return EngineHost.KeysUp.Contains(key); }
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed values, while Unity reports the device's real screen.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static float dpi { get { return 320f; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum AndroidActivityIndicatorStyle
	{
		DontShow = -1,
		Large = 0,
		InversedLarge = 1,
		Small = 2,
		InversedSmall = 3
	}

	public static class Handheld
	{
		/// <summary>
		/// These do nothing, so no indicator appears, unlike Unity on a handheld.
		/// </summary>
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
		public static void StartActivityIndicator() { }
		public static void StopActivityIndicator() { }
	}

	public enum TouchScreenKeyboardType
	{
		Default,
		ASCIICapable,
		NumbersAndPunctuation,
		URL,
		NumberPad,
		PhonePad,
		NamePhonePad,
		EmailAddress
	}

	public class TouchScreenKeyboard
	{
		public string text { get; set; }
		public bool active { get; set; }
		public bool done { get; internal set; }

		/// <summary>
		/// Only the text is kept and the other arguments are ignored. No keyboard appears on
		/// screen.
		/// </summary>
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType = TouchScreenKeyboardType.Default, bool autocorrection = true, bool multiline = false, bool secure = false, bool alert = false, string textPlaceholder = "")
		{
			EngineHost.Keyboard = new TouchScreenKeyboard { text = text, active = true };
			return EngineHost.Keyboard;
		}
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		/// <summary>
		/// No Java is reached: typed calls and field reads return default(T) or an empty
		/// AndroidJavaObject, unlike Unity, which calls into Java.
		/// </summary>
		static T Answer<T>(string memberName) { return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(memberName) : default(T); }

		/// <summary>
		/// A call answers nothing, but a web view's LoadURL opens its page as Application.OpenURL does.
		/// </summary>
		public void Call(string methodName, params object[] args)
		{
			if (methodName == "LoadURL")
				Application.OpenURL((string)args[0]);
		}

		public T Call<T>(string methodName, params object[] args) { return Answer<T>(methodName); }
		public void CallStatic(string methodName, params object[] args) { }
		public T CallStatic<T>(string methodName, params object[] args) { return Answer<T>(methodName); }
		public T Get<T>(string fieldName) { return Answer<T>(fieldName); }
		public T GetStatic<T>(string fieldName) { return Answer<T>(fieldName); }
		public void Set<T>(string fieldName, T value) { }
		public void SetStatic<T>(string fieldName, T value) { }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

}
