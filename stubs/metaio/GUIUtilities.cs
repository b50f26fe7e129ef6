// A stand-in for the metaio SDK's Unity GUI helpers: sizes scaled to the screen, buttons and text.
using UnityEngine;

public static class GUIUtilities
{
	/// <summary>The screen's height against 768.</summary>
	public static float SizeFactor
	{
		get { return Screen.height / 768f; }
	}

	public static bool ButtonWithText(Rect rect, string text, Texture2D image, GUIStyle style)
	{
		return GUI.Button(rect, text, style);
	}

	public static void Text(Rect rect, string text, GUIStyle style)
	{
		GUI.Label(rect, text, style);
	}

	public static Vector2 getSize(GUIStyle style, GUIContent content)
	{
		return style.CalcSize(content);
	}
}

/// <summary>An item of a scroll view: draws itself and tells its height.</summary>
public abstract class ScrollViewItem
{
	public abstract void renderMe(bool isScrolling);

	public abstract int getHeight();
}
