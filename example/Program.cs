// The start: plays the host's part. It builds a scene as a Unity scene file would hold it and runs frames of
// 1/30 s, feeding the stand-ins the camera, touch, mouse and key input read from standard input.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public const float FrameTime = 1f / 30f;

	public static int Main(string[] args)
	{
		string scene = args.Length > 0 ? args[0] : "cards";
		if (scene == "cards") Scenes.BuildCards();
		else if (scene == "story") Scenes.BuildStory();
		else
		{
			Console.Error.WriteLine("usage: Example [cards|story] < commands");
			return 2;
		}
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null) Run(line);
		return 0;
	}

	/// <summary>Runs one command line; # starts a comment.</summary>
	public static void Run(string line)
	{
		int hash = line.IndexOf('#');
		string[] words = (hash < 0 ? line : line.Substring(0, hash)).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		switch (words[0])
		{
			case "card":
				if (words[2] == "off") metaioSDK.takeCardOutOfView(Int(words[1]));
				else metaioSDK.putCardInView(Int(words[1]), new Vector3(Num(words[2]), Num(words[3]), 0), Quaternion.identity);
				break;
			case "tap":
				Input.AddTouch(new Touch { phase = TouchPhase.Began, position = new Vector2(Num(words[1]), Num(words[2])) });
				break;
			case "drag":
				for (int finger = 0; finger < (words.Length > 3 ? Int(words[3]) : 1); finger++)
					Input.AddTouch(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(Num(words[1]), Num(words[2])) });
				break;
			case "platform":
				Application.platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), words[1], true);
				break;
			case "click":
				Input.Click(new Vector3(Num(words[1]), Screen.height - Num(words[2]), 0));
				break;
			case "mouse":
				Input.HoldMouseButton(Int(words[1]));
				Input.SetAxis("Mouse X", Num(words[2]));
				Input.SetAxis("Mouse Y", Num(words[3]));
				break;
			case "scroll":
				Input.SetAxis("Mouse ScrollWheel", Num(words[1]));
				break;
			case "key":
				if (words[1] == "escape") Input.PressKey(KeyCode.Escape);
				break;
			case "gps":
				metaioSDK.setDeviceLocation(double.Parse(words[1], CultureInfo.InvariantCulture), double.Parse(words[2], CultureInfo.InvariantCulture));
				break;
			case "wait":
				Wait(Num(words[1]));
				break;
			case "show":
				Console.Write(Engine.Describe());
				break;
			default:
				Console.WriteLine("unknown command: " + line.Trim());
				break;
		}
	}

	/// <summary>Runs frames for the given seconds; it stops early on Quit.</summary>
	public static void Wait(float seconds)
	{
		int frames = (int)Math.Round(seconds / FrameTime);
		for (int i = 0; i < frames && !Application.quitRequested; i++) Engine.Tick(FrameTime);
	}

	static float Num(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }
	static int Int(string word) { return int.Parse(word, CultureInfo.InvariantCulture); }
}
