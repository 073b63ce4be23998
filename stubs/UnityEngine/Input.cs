// Stand-in for Unity's Input (the engine is not available here): the host sets the mouse and keys.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static Vector3 s_mouse;
		static bool s_pressed, s_down, s_up;
		static HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return s_mouse; } }
		public static bool GetMouseButton(int button) { return button == 0 && s_pressed; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }
		// One finger on the screen while the (only) pointer is pressed.
		public static int touchCount { get { return s_pressed ? 1 : 0; } }
		public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }

		internal static void Set(float x, float y, bool pressed)
		{
			s_mouse = new Vector3(x, y, 0f);
			if (pressed && !s_pressed) s_down = true;
			if (!pressed && s_pressed) s_up = true;
			s_pressed = pressed;
		}
		internal static void Press(KeyCode key) { s_keysDown.Add(key); }
		internal static void EndFrame() { s_down = s_up = false; s_keysDown.Clear(); }
		internal static void Reset() { EndFrame(); s_pressed = false; s_mouse = Vector3.zero; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}
}
