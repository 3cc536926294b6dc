// Stand-in for the Unity engine: mouse, touch and key input, set by the host before a frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Ended, Canceled }

	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	public static class Input
	{
		static bool held, down, up;
		static readonly List<Touch> touches = new List<Touch>();
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; set; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		/** Host: the left button goes down at a screen point for the next frame. */
		public static void PressMouse(Vector2 position)
		{
			mousePosition = position;
			down = held = true;
		}

		/** Host: the left button goes up at a screen point in the next frame. */
		public static void ReleaseMouse(Vector2 position)
		{
			mousePosition = position;
			held = false;
			up = true;
		}

		/** Host: one touch for the next frame; deltaPosition is its move since the last frame. */
		public static void AddTouch(int fingerId, TouchPhase phase, Vector2 position, Vector2 deltaPosition)
		{
			touches.Add(new Touch { fingerId = fingerId, phase = phase, position = position, deltaPosition = deltaPosition });
		}

		/** Host: a key held (or let go) from the next frame on. */
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed)
				keys.Add(key);
			else
				keys.Remove(key);
		}

		internal static void EndFrame()
		{
			down = up = false;
			touches.Clear();
		}

		internal static void Clear()
		{
			EndFrame();
			held = false;
			keys.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
