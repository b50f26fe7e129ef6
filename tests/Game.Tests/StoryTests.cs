using System;
using System.Globalization;
using UnityEngine;
using Xunit;

/// <summary>The story scene and ImageBuilder, played through the example's scene.</summary>
public class StoryTests
{
	/// <summary>Card n seen at translation (x, y): in the story it stands at (x, y, 150).</summary>
	static void Card(int n, float x, float y, float turn = 0)
	{
		// Unlike Host.CardAt, the translation is passed unscaled, and the turn is about the z
		// axis.
		metaioSDK.putCardInView(n, new Vector3(x, y, 0), Quaternion.Euler(0, 0, turn));
	}

	/// <summary>Where show puts the named object (rounded as shown), null when it isn't shown.</summary>
	static float[] At(string name)
	{
		// Matching name plus " (" keeps a name from matching a longer one such as objects[20]; the
		// first match wins.
		foreach (string line in Engine.Describe().Split('\n'))
			if (line.StartsWith(name + " ("))
				return Array.ConvertAll(line.Substring(name.Length + 2, line.IndexOf(')') - name.Length - 2).Split(", "),
					s => float.Parse(s, CultureInfo.InvariantCulture));
		return null;
	}

	static void ToStage2()
	{
		// Two seven-second stops at these points carry stage 0 and then stage 1 to their ends, as
		// the first test asserts.
		Card(3, 200, 100);
		Host.Wait(7);
		Card(3, 300, -100);
		Host.Wait(7);
	}

	static void Orbit(int button, float dy, string axis = "Mouse Y")
	{
		// The button stays held and the axis stays set, so the second of frames applies them on
		// every frame.
		Input.HoldMouseButton(button);
		Input.SetAxis(axis, dy);
		Host.Wait(1);
	}

	[Fact]
	public void Card3WalksTheStagesAndALostCardPausesThem()
	{
		Host.Story();
		Card(3, 200, 100);
		Host.Wait(7);
		Assert.Null(At("s0_camara"));
		Assert.Equal(new[] { 300f, -100f, 150f }, At("s1_obj"));
		Card(3, 300, -100);
		Host.Wait(7);
		Assert.Null(At("s1_obj"));
		Card(3, 100, -250);
		Host.Wait(0.1f);
		Host.CardOff(3);
		Host.Wait(2);
		Assert.Null(At("s2_rotateObj[0]"));
		Assert.NotNull(At("s2_rotateObj[1]"));
		Card(3, 250, -250);
		Host.Wait(0.1f);
		Card(3, 400, -250);
		Host.Wait(7);
		Assert.Null(At("s2_rotateObj[2]"));
		Assert.Equal(new[] { 200f, 100f, 150f }, At("s0_camara"));
	}

	[Fact]
	public void AnObjectSlidesRightWhileItsCardIsSeenAndBackWhenLostAndAllSway()
	{
		Host.Story();
		Card(2, 0, 300);
		// Index 0 is unused; the others start at the resting depth of 150.
		float[] low = { 0, 150, 150, 150, 150 }, high = (float[])low.Clone();
		for (int t = 0; t < 60; t++)
		{
			Host.Wait(0.1f);
			for (int i = 1; i <= 4; i++)
			{
				low[i] = Math.Min(low[i], At("sway[" + i + "]")[2]);
				high[i] = Math.Max(high[i], At("sway[" + i + "]")[2]);
			}
		}
		Assert.InRange(At("moveObjs[2]")[0], -35, -34);
		Assert.Equal(-130, At("moveObjs[1]")[0]);
		// Over six seconds every sway object must swing past both 145 and 160 in depth.
		for (int i = 1; i <= 4; i++) Assert.True(low[i] < 145 && high[i] > 160);
		Host.CardOff(2);
		Host.Wait(6);
		Assert.InRange(At("moveObjs[2]")[0], -131, -130);
	}

	[Fact]
	public void TheOverlayTunesTheTrackerTogglesTheBackgroundSwitchesMarkersAndGoesBack()
	{
		Host.Story();
		Card(2, 100, 50);
		Host.Click(900, 50);
		Host.Wait(0.1f);
		Host.Click(900, 200);
		Host.Wait(0.1f);
		// One click on each factor button steps it from 1 to 1.1, so the card's (100, 50) shows as
		// (110, 55).
		Assert.Equal(new[] { 110f, 55f, 150f }, At("objects[2]"));
		Host.Click(900, 600);
		Host.Wait(0.1f);
		Assert.Null(At("cameraPlane"));
		// The button at 500 switches to picture markers, and the one at 700 goes back to MainMenu.
		Host.Click(900, 500);
		Host.Wait(0.1f);
		Host.Click(900, 700);
		Host.Wait(0.1f);
		Assert.Contains("tracking configuration: TrackingData_PictureMarker.xml", Host.Output.ToString());
		Assert.Contains("LoadLevel: MainMenu", Host.Output.ToString());
		// Escape with Back shown goes back too, and does not quit.
		Input.PressKey(KeyCode.Escape);
		Host.Wait(0.1f);
		Assert.Equal(2, Host.Times("LoadLevel: MainMenu"));
		Assert.False(Application.quitRequested);
	}

	[Fact]
	public void TheGeoObjectStandsAtCard1sPoseShiftedByItsOffset()
	{
		Host.Story();
		metaioSDK.setDeviceLocation(60, 10);
		// Turned a quarter: the 111.19 m east and north offset is turned with the card.
		Card(1, 100, 50, 90);
		Host.Wait(0.1f);
		// The card's (100, 50) plus the offset turned a quarter: 100 - 111.19 and 50 + 111.19.
		Assert.Equal(new[] { -11.19f, 161.19f, 0f }, At("geo"));
	}

	[Fact]
	public void TheMouseAndTouchesOrbitTheCameraAroundStage0AndZoomSmoothlyWithinLimits()
	{
		Host.Story();
		Orbit(1, -100);
		// cameraPlane stands at (0, d sin pitch, -d cos pitch): distance 5 at pitch 80° gives 4.92
		// and -0.87.
		Assert.Equal(new[] { 0f, 4.92f, -0.87f }, At("cameraPlane"));
		Input.SetAxis("Mouse ScrollWheel", 1);
		Host.Wait(1 / 30f);
		// Zoom eases in, so after one frame the height is between the old and the new distance.
		Assert.InRange(At("cameraPlane")[1], 3f, 4.9f);
		Host.Wait(1);
		Assert.Equal(new[] { 0f, 2.95f, -0.52f }, At("cameraPlane"));
		Orbit(2, -2);
		// Pitch is still 80°, so distance 10 gives 9.85 and -1.74.
		Assert.Equal(new[] { 0f, 9.85f, -1.74f }, At("cameraPlane"));
		// As a phone: one finger orbits (pitch 80 - 0.3 x 100 = 50), two fingers zoom (10 - 0.15 x 40 = 4).
		Program.Run("platform android");
		Program.Run("drag 0 100");
		Host.Wait(1);
		// Distance 10 at pitch 50° gives 7.66 and -6.43; at 578, distance 4 gives 3.06 and -2.57.
		Assert.Equal(new[] { 0f, 7.66f, -6.43f }, At("cameraPlane"));
		Program.Run("drag 0 40 2");
		Host.Wait(1);
		Assert.Equal(new[] { 0f, 3.06f, -2.57f }, At("cameraPlane"));
	}

	[Fact]
	public void ImageBuilderAddsACopyScaledFromTheTextureEvery100Frames()
	{
		Host.Story();
		Host.Wait(99 / 30f);
		// The first copy appears on the 100th frame, not before.
		Assert.DoesNotContain("refObj(Clone)", Engine.Describe());
		Host.Wait(1 / 30f);
		Assert.Contains("refObj(Clone) (350, 300, 150) textureList[0]", Engine.Describe());
		RaycastHit hit;
		// The ray starts 30 in front of the copy at depth 150 and reaches 100 across all layers,
		// so the copy must carry a collider.
		Assert.True(Physics.Raycast(new Ray(new Vector3(350, 300, 120), Vector3.forward), out hit, 100, -1));
		Assert.Equal(new Vector3(51.2f, 1, 25.6f), hit.transform.localScale);
		Host.Wait(100 / 30f);
		Assert.Equal(2, Engine.Describe().Split("refObj(Clone)").Length - 1);
	}

	[Theory]
	[InlineData(-82, 60)]   // 420 wraps to 60
	[InlineData(80, -30)]   // -390 wraps to -30
	[InlineData(-20, 80)]   // 110 stops at 80
	[InlineData(20, -40)]   // -90 stops at -40
	public void ThePitchWrapsIntoAFullTurnThenStopsAtItsLimits(float mouseY, float pitch)
	{
		Host.Story();
		Orbit(1, mouseY);
		// Distance stays 5, so the height is 5 sin pitch to within 0.02.
		Assert.InRange(At("cameraPlane")[1] - 5 * Math.Sin(pitch * Math.PI / 180), -0.02, 0.02);
	}

	[Fact]
	public void Stage2NeedsEveryObjectTouched()
	{
		Host.Story();
		ToStage2();
		// Touching objects 0 and 2 but not 1 leaves stage 2 running.
		Card(3, 100, -250);
		Host.Wait(0.1f);
		Card(3, 400, -250);
		Host.Wait(7);
		Assert.Null(At("s0_camara"));
		Assert.NotNull(At("s2_rotateObj[1]"));
	}

	[Theory]
	[InlineData(50, 0)]
	[InlineData(200, 1)]
	public void AFactorStepsUpTo3AndWrapsTo1(float buttonY, int axis)
	{
		Host.Story();
		Card(2, 100, 100);
		for (int i = 0; i < 20; i++)
		{
			Host.Click(900, buttonY);
			Host.Wait(0.1f);
		}
		// Twenty clicks step the factor from 1 to 3 in steps of 0.1, so 100 becomes 300; one more
		// click wraps it back to 1.
		Assert.Equal(300, At("objects[2]")[axis]);
		Host.Click(900, buttonY);
		Host.Wait(0.1f);
		Assert.Equal(100, At("objects[2]")[axis]);
	}
}
