// Stand-in for the Unity engine's Application (the host runs as a Linux player), Screen, Time and Debug (log lines go to Engine.Log).
namespace UnityEngine
{
	public static class Application
	{
		internal static string s_LoadedLevelName = "";

		public static bool isPlaying { get { return true; } }
		public static bool isEditor { get { return false; } }
		public static string loadedLevelName { get { return s_LoadedLevelName; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

		public static void LoadLevel(string name) { Engine.QueueLoad(name, false); }
		public static void LoadLevelAdditive(string name) { Engine.QueueLoad(name, true); }
		public static void OpenURL(string url) { Engine.Log.WriteLine("OpenURL: " + url); }
		public static void Quit() { Engine.QuitRequested = true; }
	}

	public enum RuntimePlatform { IPhonePlayer, Android, LinuxPlayer }

	public struct Resolution
	{
		public int width, height, refreshRate;

		public override string ToString() { return width + " x " + height + " @ " + refreshRate + "Hz"; }
	}

	public static class Screen
	{
		public static int width = 960;
		public static int height = 640;
		public static float dpi { get { return 160f; } }
		public static Resolution currentResolution { get { return new Resolution { width = width, height = height, refreshRate = 60 }; } }
	}

	public static class Time
	{
		const float Step = 1f / 30f;
		static float s_Time, s_DeltaTime;
		static int s_FrameCount;
		static float s_TimeScale = 1f;

		public static float deltaTime { get { return s_DeltaTime; } }
		public static float time { get { return s_Time; } }
		public static int frameCount { get { return s_FrameCount; } }
		public static float timeScale { get { return s_TimeScale; } set { s_TimeScale = value; } }

		internal static void Advance()
		{
			s_FrameCount++;
			s_DeltaTime = Step * s_TimeScale;
			s_Time += s_DeltaTime;
		}

		internal static void Reset()
		{
			s_Time = s_DeltaTime = 0f;
			s_FrameCount = 0;
			s_TimeScale = 1f;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log.WriteLine(message); }
		public static void LogWarning(object message) { Engine.Log.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Engine.Log.WriteLine("Error: " + message); }
	}
}
