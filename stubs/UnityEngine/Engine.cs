// A stand-in for the Unity engine: the host-facing frame loop that runs the behaviours, and a text view of the screen.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Text;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// One frame: Start once, then Update, LateUpdate and OnGUI, in creation order, for enabled behaviours on
		/// objects active in the hierarchy. Those created or activated during the frame start on the next one.
		/// Then destroyed objects go and one-frame input is cleared.
		/// </summary>
		public static void Tick(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			MonoBehaviour[] frame = behaviours.ToArray();
			foreach (MonoBehaviour b in frame)
			{
				if (Runs(b) && !b.started)
				{
					b.started = true;
					Invoke(b, "Start");
				}
			}
			foreach (string phase in new[] { "Update", "LateUpdate", "OnGUI" })
			{
				if (phase == "OnGUI") GUI.drawn.Clear();
				foreach (MonoBehaviour b in frame)
					if (b.started && Runs(b)) Invoke(b, phase);
			}
			foreach (Object obj in destroyQueue.ToArray()) Remove(obj);
			destroyQueue.Clear();
			Input.EndFrame();
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		/// <summary>Calls a parameterless method found by name, any access level, inherited included.</summary>
		internal static bool Invoke(MonoBehaviour target, string methodName)
		{
			Type type = target.GetType();
			MethodInfo method;
			if (!methods.TryGetValue((type, methodName), out method))
			{
				for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				methods[(type, methodName)] = method;
			}
			if (method == null) return false;
			try
			{
				method.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
			return true;
		}

		static void Remove(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				if (!(go.transform.parent is null)) go.transform.parent.children.Remove(go.transform);
				foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
				foreach (Component c in go.components) Remove(c);
				go.destroyed = true;
				objects.Remove(go);
			}
			else
			{
				var component = (Component)obj;
				component.destroyed = true;
				if (component is MonoBehaviour b) behaviours.Remove(b);
			}
		}

		/// <summary>Drops all objects and resets the static state (for tests).</summary>
		public static void Clear()
		{
			objects.Clear();
			behaviours.Clear();
			destroyQueue.Clear();
			GUI.drawn.Clear();
			Input.EndFrame();
			PlayerPrefs.Forget();
			Time.deltaTime = 0;
			Screen.width = 1024;
			Screen.height = 768;
			Screen.sleepTimeout = 0;
			Application.quitRequested = false;
			Application.platform = RuntimePlatform.LinuxPlayer;
		}

		/// <summary>
		/// The screen as text: a line per active object with an enabled Renderer (name,
		/// world position, texture name, texture offset when not zero, alpha below 1), a line per GUI label or button
		/// drawn in the last frame, a line per Light.
		/// </summary>
		public static string Describe()
		{
			var text = new StringBuilder();
			foreach (GameObject obj in objects)
			{
				Renderer r = obj.renderer;
				if (r is null || !r.enabled || !obj.activeInHierarchy) continue;
				Material m = r.material;
				text.Append(obj.name + " " + obj.transform.position);
				if (!(m.mainTexture is null)) text.Append(" " + m.mainTexture.name);
				if (m.mainTextureOffset.x != 0 || m.mainTextureOffset.y != 0)
					text.Append(" offset (" + Mathf.Format(m.mainTextureOffset.x) + ", " + Mathf.Format(m.mainTextureOffset.y) + ")");
				if (m.color.a < 1) text.Append(" alpha " + Mathf.Format(m.color.a));
				text.AppendLine();
			}
			foreach (string line in GUI.drawn) text.AppendLine(line);
			foreach (GameObject obj in objects)
			{
				var light = (Light)obj.GetComponent(typeof(Light));
				if (!(light is null)) text.AppendLine("light " + obj.name + " " + light.color);
			}
			return text.ToString();
		}
	}
}
