// Stand-in for the Unity engine: time, input, screen, application, log and the line test, whose state the host sets.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static readonly float deltaTime = 0.02f;
	}

	// Keys and buttons under Unity's names ("space", "f", "escape", "mouse 0", "mouse 1").
	public static class Input {
		static HashSet<string> held = new HashSet<string>(), before = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static void Hold(string key, bool down) { if (down) held.Add(key); else held.Remove(key); }
		public static void SetAxis(string axis, float value) { axes[axis] = value; }
		internal static void EndFrame() { before = new HashSet<string>(held); }

		public static bool GetKey(string key) => held.Contains(key);
		public static bool GetKeyDown(string key) => held.Contains(key) && !before.Contains(key);
		public static bool GetMouseButton(int button) => GetKey("mouse " + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown("mouse " + button);
		public static bool GetMouseButtonUp(int button) => !held.Contains("mouse " + button) && before.Contains("mouse " + button);
		public static float GetAxis(string axis) => axes.TryGetValue(axis, out var value) ? value : 0;
	}

	public static class Screen {
		public static bool lockCursor;
	}

	public static class Application {
		public static int loadedLevel;
		public static bool quit;
		internal static int? next;
		// Takes effect at the end of the frame.
		public static void LoadLevel(int level) { next = level; }
		public static void Quit() { quit = true; }
	}

	public static class Debug {
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	public static class Physics {
		// The first collider that the segment enters; one that holds the start is passed over.
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit) {
			hit = default;
			float nearest = 2;
			foreach (var c in Host.Colliders()) {
				Vector3 low = c.transform.position - c.size * 0.5f, high = c.transform.position + c.size * 0.5f;
				float enter = 0, leave = 1;
				bool inside = true;
				for (int i = 0; i < 3; i++) {
					float s = start[i], d = end[i] - start[i];
					inside &= s > low[i] && s < high[i];
					if (d == 0) {
						if (s < low[i] || s > high[i]) leave = -1;
						continue;
					}
					float a = (low[i] - s) / d, b = (high[i] - s) / d;
					enter = Math.Max(enter, Math.Min(a, b));
					leave = Math.Min(leave, Math.Max(a, b));
				}
				if (!inside && enter <= leave && enter < nearest) {
					nearest = enter;
					hit.collider = c;
				}
			}
			return hit.collider != null;
		}
	}
}
