/*
 * Drives the cards scene from outside, checking it through four channels. Each test starts it with
 * Host.Cards and lets time pass with Host.Wait, while cards, taps, clicks and keys come in through
 * Host. It then checks Engine.Describe's text, lines in Host.Output such as the stubs' "play:",
 * "OpenURL:" and "Quit", which WLControl.scenes entry is active, and the prefs file named by
 * UNITY_PLAYERPREFS. Several steps rely on waits adding up, for example 0.5 plus 4.5 seconds of
 * holding a card before a stage starts.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The cards scene's start, hub, tracking, language and overlay, driven as the example drives them.</summary>
public class CardsTests
{
	/// <summary>
	/// This is a plain substring search, so a name also matches any longer name that contains it:
	/// Shows("_popSelect") is true while "_popSelectedItem[8]" is described.
	/// </summary>
	static bool Shows(string text) { return Engine.Describe().Contains(text); }

	[Fact]
	public void StartFadesInToTheHubWithTheMainMusicOnce()
	{
		Host.Cards();
		Host.Wait(4);
		Assert.True(Shows("_game (-200, 0, 150) _game-1"));
		Assert.True(Shows("bluePlane (0, 0, 100) bluePlane alpha 0"));
		Assert.Equal(1, Host.Times("play: MAIN"));
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
	}

	[Fact]
	public void CardHeldOnGameFillsTheBarThenStartsItsStage()
	{
		WLControl control = Host.Cards();
		Host.Wait(4);
		// The card is placed where the hub's _game object stands, (-200, 0), as the first test's
		// description shows.
		Host.CardAt(1, -200, 0);
		Host.Wait(0.5f);
		// The bar stands 160 right of the card and fills by its texture offset.
		Assert.True(Shows("bar (-40, 0, 5) bar offset (0, 0.5)"));
		// Together with the earlier half second, the card has been held for 5 seconds here.
		Host.Wait(4.5f);
		Assert.True(control.scenes[11].gameObject.active);
		Assert.False(control.scenes[1].gameObject.active);
	}

	[Fact]
	public void CardWhoseIdIsAMultipleOfThreeStartsTheThirdStage()
	{
		WLControl control = Host.Cards();
		Host.Wait(4);
		Host.CardAt(6, -200, 0);
		Host.Wait(5);
		Assert.True(control.scenes[13].gameObject.active);
	}

	[Fact]
	public void CardHeldOnFactsOpensItsBook()
	{
		WLControl control = Host.Cards();
		Host.Wait(4);
		Host.CardAt(5, 200, 0);
		Host.Wait(5);
		Assert.True(control.scenes[2].gameObject.active);
		Assert.True(Shows("5/5-factsTitle"));
	}

	[Fact]
	public void TapsOpenThePickerAndTheMarkerWarning()
	{
		Host.Cards();
		Host.Wait(4);
		Host.TapAt(-200, 0);
		Host.Wait(0.1f);
		// Tapping the _game object opens the warning at the centre of the view, and the next tap
		// at (0, 0) lands on it.
		Assert.True(Shows("_popWarning (0, 0, 140)"));
		Host.TapAt(0, 0);
		Host.Wait(0.1f);
		Assert.Contains("OpenURL: http://service.example/kvs/kvs.php?bid=9001&mid=001", Host.Output.ToString());
		Assert.False(Shows("_popWarning"));

		Host.TapAt(200, 0);
		Host.Wait(0.1f);
		Assert.True(Shows("_popSelectedItem[8]"));
		// Book 4 is the first of the second row.
		Host.TapAt(-250, 0);
		Host.Wait(5);
		Assert.True(Shows("4/4-factsTitle"));
	}

	[Fact]
	public void TapOnNothingClosesEitherPopup()
	{
		WLControl control = Host.Cards();
		Host.Wait(4);
		Host.TapAt(-200, 0);
		Host.Wait(0.1f);
		// (-500, -370) is a point with nothing on it, so the tap only closes the open popup.
		Host.TapAt(-500, -370);
		Host.Wait(0.1f);
		Assert.False(Shows("_popWarning"));
		Assert.True(Shows("_game (-200, 0, 150) _game-1"));

		Host.TapAt(200, 0);
		Host.Wait(0.1f);
		Host.TapAt(-500, -370);
		Host.Wait(0.1f);
		Assert.False(Shows("_popSelect"));
		Assert.True(Shows("_facts (200, 0, 150) _facts-1"));
		Assert.DoesNotContain("OpenURL", Host.Output.ToString());
		// Four more seconds pass with no stage or book started, so the hub, scenes[1], is still
		// the active one.
		Host.Wait(4);
		Assert.True(control.scenes[1].gameObject.active);
	}

	[Fact]
	public void SeenCardStandsMirroredAndLostCardHides()
	{
		Host.Cards();
		metaioSDK.putCardInView(2, new Vector3(100, 50, 0), Quaternion.identity);
		Host.Wait(0.1f);
		Assert.True(Shows("objects[2] (-160, 80, 150)"));
		Host.CardOff(2);
		Host.Wait(0.1f);
		Assert.False(Shows("objects[2]"));
	}

	[Fact]
	public void FrenchLocaleLoadsFrenchTextures()
	{
		// LANG is process-wide and is read by the stub Locale's getCountry, so the old value is
		// restored in finally even when an assert fails; fr_FR.UTF-8 gives FR.
		string lang = Environment.GetEnvironmentVariable("LANG");
		Environment.SetEnvironmentVariable("LANG", "fr_FR.UTF-8");
		try
		{
			Host.Cards();
			Host.Wait(4);
			Assert.True(Shows("_gameWord (-200, -120, 150) L10N/fr/1/000-map Game word-1"));
			Host.TapAt(200, 0);
			Host.Wait(0.1f);
			Host.TapAt(-250, 200);
			Host.Wait(5);
			Assert.True(Shows("L10N/fr/2/1/1-factsTitle"));
		}
		finally
		{
			Environment.SetEnvironmentVariable("LANG", lang);
		}
	}

	[Fact]
	public void OverlayButtonsGoBackToggleTheCameraAndSwitchTheMarker()
	{
		Host.Cards();
		Host.Wait(0.1f);
		// Click takes screen pixels on the default 1024 by 768 screen, unlike TapAt, whose x and y
		// match the positions in the scene's description.
		Host.Click(900, 700);
		Host.Wait(0.1f);
		Assert.Contains("LoadLevel: MainMenu", Host.Output.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("backFromARScene"));

		Host.Click(900, 600);
		Host.Wait(0.1f);
		Assert.False(Shows("cameraPlane"));
		// The same button hides the camera plane on the first click and brings it back on the
		// second.
		Host.Click(900, 600);
		Host.Wait(0.1f);
		Assert.True(Shows("cameraPlane"));

		Host.Click(900, 50);
		Host.Wait(0.1f);
		Assert.True(Shows("button \"Picture\""));
		Assert.Contains("tracking configuration: TrackingData_PictureMarker.xml", Host.Output.ToString());

		// Escape with Back shown goes back; the overlay quits no more, WLUtil's own Escape still does.
		Input.PressKey(KeyCode.Escape);
		Host.Wait(0.1f);
		// The count covers both the Back click above and the Escape key.
		Assert.Equal(2, Host.Times("LoadLevel: MainMenu"));
		Assert.Equal(1, Host.Times("Quit"));
	}

	[Fact]
	public void FadeOutBringsTheMusicDownOverASecondThenStopsIt()
	{
		WLControl control = Host.Cards();
		Host.Wait(4);
		AudioSource bgm = control.wlUtil.sourceBGM;
		float start = bgm.volume;
		control.wlUtil.fadeOutBGM();
		Host.Wait(0.5f);
		// Half a second into the fade, the volume must be between 40 and 60 percent of where it
		// started, with the clip still playing.
		Assert.InRange(bgm.volume, start * 0.4f, start * 0.6f);
		Assert.DoesNotContain("stop: MAIN", Host.Output.ToString());
		Host.Wait(0.6f);
		// After 1.1 seconds in all, the volume is exactly zero and the stop has been logged.
		Assert.Equal(0, bgm.volume);
		Assert.Contains("stop: MAIN", Host.Output.ToString());
	}

	/// <summary>
	/// Card 1 starts stage 1 from the hub and waits in the waves' path until the result shows; the run starts
	/// with the prefs file given, if any.
	/// </summary>
	static WLControl PlayStage1ToTheResult(string prefs = null)
	{
		WLControl control = Host.Cards();
		// The stub PlayerPrefs reads its file only on first use, so the file written here is seen
		// only if no prefs were read before it.
		if (prefs != null) File.WriteAllText(Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS"), prefs);
		Host.Wait(4);
		Host.CardAt(1, -200, 0);
		Host.Wait(4.2f);
		Host.CardAt(1, 0, 0);
		// After 60 seconds of play, the result scene, scenes[3], must be the active one.
		Host.Wait(60);
		Assert.True(control.scenes[3].gameObject.active);
		return control;
	}

	static string Prefs() { return File.ReadAllText(Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS")); }

	[Fact]
	public void ResultSavesARecordThenHomeByCardOrTap()
	{
		WLControl control = PlayStage1ToTheResult();
		Assert.Contains("play: RESULT_HIGH", Host.Output.ToString());
		// The stub stores prefs as key=value lines, so a line such as "Score-1=1234" gives 1234.
		int score = int.Parse(Regex.Match(Prefs(), "Score-1=(\\d+)").Groups[1].Value);
		Assert.True(score > 0);
		Assert.Equal(score, (int)((WLSceneResult)control.scenes[3].GetComponent(typeof(WLSceneResult)))._highScore.score);
		Host.CardAt(1, -200, -200);
		Host.Wait(5);
		Assert.True(control.scenes[1].gameObject.active);

		control = PlayStage1ToTheResult();
		// The card is taken off first, so only the tap at the home position acts.
		Host.CardOff(1);
		Host.TapAt(-200, -200);
		Host.Wait(5);
		Assert.True(control.scenes[1].gameObject.active);
	}

	[Fact]
	public void RestartByCardPlaysTheSameStageAgain()
	{
		WLControl control = PlayStage1ToTheResult();
		// Holding the card at (200, -200) on the result starts stage 1, scenes[11], again.
		Host.CardAt(1, 200, -200);
		Host.Wait(5);
		Assert.True(control.scenes[11].gameObject.active);
	}

	[Fact]
	public void KeptHighScoreIsShownAndATieIsNoRecord()
	{
		PlayStage1ToTheResult();
		string prefs = Prefs();
		// The next run finds the same high score in the prefs file and plays the same round.
		WLControl control = PlayStage1ToTheResult(prefs);
		// For this to hold, Host.Output must no longer contain the first run's RESULT_HIGH line.
		// An equal score is then no record and leaves the file unchanged.
		Assert.DoesNotContain("RESULT_HIGH", Host.Output.ToString());
		Assert.Equal(prefs, Prefs());
		Assert.Equal(PlayerPrefs.GetInt("Score-1"), (int)((WLSceneResult)control.scenes[3].GetComponent(typeof(WLSceneResult)))._highScore.score);
	}
}
