// Stand-in for the UnityEngine engine API (not Unity's code): Time, Screen, Debug, Application,
// Input and the script attributes (SerializeField, HideInInspector).
using System;

namespace UnityEngine
{
	// Fixed frames of 1/30 s; the host advances them (EngineHost.Frame).
	public static class Time
	{
		internal const double Frame = 1.0 / 30;
		internal static double now, unscaledNow;
		internal static float scale = 1f;
		internal static int frames;

		public static float deltaTime { get { return (float)(Frame * scale); } }
		public static float timeScale { get { return scale; } set { scale = value; } }
	}

	public static class Screen
	{
		public static int width { get { return 854; } }
		public static int height { get { return 480; } }
		public static int sleepTimeout { get; set; }
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Print(Text(message)); }
		public static void LogError(object message) { EngineHost.Print("Error: " + Text(message)); }

		static string Text(object message) { return message == null ? "Null" : message.ToString(); }
	}

	public static class Application
	{
		public static void OpenURL(string url) { EngineHost.Print("OpenURL " + url); }
		public static void Quit()
		{
			EngineHost.Print("Quit");
			EngineHost.QuitRequested = true;
		}
	}

	public static class Input
	{
		// The tilt sensor; zero unless the host sets it (EngineHost.SetTilt).
		public static Vector3 acceleration { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }
}
