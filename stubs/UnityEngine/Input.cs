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
		// The one pointer is button 0, the only button the game asks about.
		public static bool GetMouseButton(int button) { return s_pressed; }
		public static bool GetMouseButtonDown(int button) { return s_down; }
		public static bool GetMouseButtonUp(int button) { return s_up; }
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
		Escape = 27
	}

	public static class Screen
	{
		public static int width { get; internal set; } = 1280;
		public static int height { get; internal set; } = 720;
	}
}
