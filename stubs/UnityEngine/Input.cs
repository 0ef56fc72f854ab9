// Stand-in for the Unity engine's Input and KeyCode: keys, mouse buttons and mouse position set by the host; Down/Up edges seen in the next frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
	}

	public static class Input
	{
		static HashSet<KeyCode> s_Held = new HashSet<KeyCode>(), s_Now = new HashSet<KeyCode>(), s_Before = new HashSet<KeyCode>();
		static Vector3 s_MousePosition;

		public static void SetKey(KeyCode k, bool down) { if (down) s_Held.Add(k); else s_Held.Remove(k); }
		public static void SetMouseButton(int b, bool down) { SetKey(KeyCode.Mouse0 + b, down); }
		public static void SetMousePosition(Vector3 p) { s_MousePosition = p; }

		internal static void Advance()
		{
			s_Before = s_Now;
			s_Now = new HashSet<KeyCode>(s_Held);
		}

		internal static void Reset()
		{
			s_Held.Clear();
			s_Now.Clear();
			s_Before.Clear();
			s_MousePosition = Vector3.zero;
		}

		public static bool GetKey(KeyCode key) { return s_Now.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Now.Contains(key) && !s_Before.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return !s_Now.Contains(key) && s_Before.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static Vector3 mousePosition { get { return s_MousePosition; } }
	}
}
