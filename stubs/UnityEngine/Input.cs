// Stand-in for UnityEngine's Input, Touch, TouchPhase, KeyCode and DeviceOrientation: no device here, so no input unless the host or a test feeds it (see the driver below).
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Mouse0 = 323, Mouse1, Mouse2
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		// One fed change: a key (or mouse button 0 as KeyCode.Mouse0) going down or up, or the mouse moving.
		struct Change { public int frame; public KeyCode key; public bool pressed; public Vector3? mouse; }

		static readonly Queue<Change> pending = new Queue<Change>();
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly Dictionary<KeyCode, int> downFrame = new Dictionary<KeyCode, int>(), upFrame = new Dictionary<KeyCode, int>();
		static Vector3 mouse;
		static int lastQueued = -1;

		public static bool simulateMouseWithTouches { get; set; } = true;
		public static bool multiTouchEnabled { get; set; } = true;
		public static DeviceOrientation deviceOrientation => DeviceOrientation.Portrait;
		public static int touchCount => 0;
		public static Touch GetTouch(int index) => throw new System.ArgumentException("Index out of bounds.");

		public static Vector3 mousePosition { get { Apply(); return mouse; } }
		public static bool GetMouseButton(int button) => GetKey(MouseKey(button));
		public static bool GetMouseButtonDown(int button) => GetKeyDown(MouseKey(button));
		public static bool GetMouseButtonUp(int button) => GetKeyUp(MouseKey(button));
		public static bool GetKey(KeyCode key) { Apply(); return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { Apply(); return downFrame.TryGetValue(key, out int f) && f == Time.frameCount; }
		public static bool GetKeyUp(KeyCode key) { Apply(); return upFrame.TryGetValue(key, out int f) && f == Time.frameCount; }

		static KeyCode MouseKey(int button) => KeyCode.Mouse0 + button;

		// --- The stand-in's driver, not Unity API: how the host and tests feed input. ---
		// Each fed change shows from the next frame on, one change a frame, so that GetMouseButtonDown/Up
		// and GetKeyDown/Up are true during exactly one frame.

		/// <summary>Moves the mouse (the first finger) to a screen position in pixels and presses or releases its left button.</summary>
		public static void SetMouse(Vector3 position, bool pressed) { Queue(new Change { key = KeyCode.Mouse0, pressed = pressed, mouse = position }); }

		// HeadlessEngine.Reset: frames count from 0 again, so nothing fed before may stay queued or held.
		internal static void Reset()
		{
			pending.Clear(); held.Clear(); downFrame.Clear(); upFrame.Clear();
			mouse = Vector3.zero; lastQueued = -1;
		}

		static void Queue(Change c)
		{
			c.frame = System.Math.Max(Time.frameCount + 1, lastQueued + 1);
			lastQueued = c.frame;
			pending.Enqueue(c);
		}

		static void Apply()
		{
			while (pending.Count > 0 && pending.Peek().frame <= Time.frameCount)
			{
				Change c = pending.Dequeue();
				if (c.mouse.HasValue) mouse = c.mouse.Value;
				if (c.pressed && held.Add(c.key)) downFrame[c.key] = c.frame;
				else if (!c.pressed && held.Remove(c.key)) upFrame[c.key] = c.frame;
			}
		}
	}
}
