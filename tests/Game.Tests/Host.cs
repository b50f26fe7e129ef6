using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Plays the host's part in tests as the example does: builds a scene with the example's own builder, feeds
/// the stand-ins input and runs frames. Console output (play:, OpenURL:, ...) is captured.
/// </summary>
static class Host
{
	public static StringWriter Output;

	/// <summary>The cards scene; its scenes are reached through the returned WLControl's scenes[].</summary>
	public static WLControl Cards()
	{
		Reset();
		return Scenes.BuildCards();
	}

	public static void Story()
	{
		Reset();
		Scenes.BuildStory();
	}

	static void Reset()
	{
		Engine.Clear();
		for (int i = 0; i <= 9; i++) metaioSDK.takeCardOutOfView(i);
		string prefs = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
		File.Delete(prefs);
		Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
		Output = new StringWriter();
		Console.SetOut(Output);
	}

	public static void Wait(float seconds) { Program.Wait(seconds); }

	/// <summary>How many times the text was printed.</summary>
	public static int Times(string text) { return Output.ToString().Split(text).Length - 1; }

	/// <summary>Card n seen where it stands at story point (x, y): translation (-x / 1.6, y / 1.6) on the 768-high screen.</summary>
	public static void CardAt(int n, float x, float y)
	{
		metaioSDK.putCardInView(n, new Vector3(-x / 1.6f, y / 1.6f, 0), Quaternion.identity);
	}

	public static void CardOff(int n) { metaioSDK.takeCardOutOfView(n); }

	/// <summary>A touch begins over story point (x, y): screen pixel (512 + x, 384 + y).</summary>
	public static void TapAt(float x, float y)
	{
		Input.AddTouch(new Touch { phase = TouchPhase.Began, position = new Vector2(512 + x, 384 + y) });
	}

	/// <summary>A mouse click at GUI pixel (x, y), origin top left.</summary>
	public static void Click(float x, float y) { Input.Click(new Vector3(x, Screen.height - y, 0)); }

}
