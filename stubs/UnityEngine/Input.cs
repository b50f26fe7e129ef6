// A stand-in for the Unity engine: input set by the host for one frame, and the immediate-mode GUI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began, Moved }

	public enum KeyCode { Escape }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
		public Vector2 deltaPosition;
	}

	/// <summary>The host sets it before a frame; touches, key downs, clicks, buttons and axes last one frame.</summary>
	public static class Input
	{
		static readonly List<Touch> frameTouches = new List<Touch>();
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<int> buttonsHeld = new HashSet<int>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static bool clicked;

		public static int touchCount { get { return frameTouches.Count; } }
		public static Touch[] touches { get { return frameTouches.ToArray(); } }
		public static Touch GetTouch(int index) { return frameTouches[index]; }

		/// <summary>"Mouse X", "Mouse Y" or "Mouse ScrollWheel"; 0 when not set this frame.</summary>
		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}

		public static bool GetMouseButton(int button) { return buttonsHeld.Contains(button); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && clicked; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static Vector3 mousePosition { get; private set; }

		// Host-facing.
		public static void AddTouch(Touch touch) { frameTouches.Add(touch); }
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void HoldMouseButton(int button) { buttonsHeld.Add(button); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

		/// <summary>A left click at a screen pixel (origin bottom left).</summary>
		public static void Click(Vector3 screenPosition)
		{
			mousePosition = screenPosition;
			clicked = true;
		}

		internal static void EndFrame()
		{
			frameTouches.Clear();
			keysDown.Clear();
			buttonsHeld.Clear();
			axes.Clear();
			clicked = false;
		}
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyle
	{
		public int fontSize;

		/// <summary>A plain measure: each character half the font size wide, a line the font size high (12 when unset).</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			int size = fontSize > 0 ? fontSize : 12;
			return new Vector2((content.text ?? "").Length * size / 2f, size);
		}
	}

	/// <summary>GUI space: origin top left. What is drawn in a frame is recorded for Engine.Describe.</summary>
	public static class GUI
	{
		internal static readonly List<string> drawn = new List<string>();

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add("button \"" + text + "\" " + position);
			Vector3 m = Input.mousePosition;
			return Input.GetMouseButtonDown(0) && position.Contains(m.x, Screen.height - m.y);
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			drawn.Add("label \"" + text + "\" " + position);
		}
	}
}
