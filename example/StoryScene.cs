// The host's part for the story scene (to be built).
using UnityEngine;

public static partial class Scenes
{
	public static void BuildStory()
	{
	}
}
