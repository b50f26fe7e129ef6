using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>The helper parts on their own objects, run by the engine loop: headline item, SoundTool, decorations.</summary>
public class PartsTests
{
	static void Ticks(int n, float dt)
	{
		for (int i = 0; i < n; i++) Engine.Tick(dt);
	}

	static Texture2D Tex(string name)
	{
		return new Texture2D(64, 64) { name = name };
	}

	[Fact]
	public void HeadlineIsDrawnAndMeasuredBySizeFactor()
	{
		Engine.Clear();
		// A 1536-high screen, not the 768 of the scenes, sets the size factor behind the expected
		// rectangle and the extra 100 of height.
		Screen.height = 1536;
		var item = new HeadlineScrollItem("Rain in the forest", new GUIStyle { fontSize = 20 });

		item.renderMe(false);

		Assert.Contains("label \"Rain in the forest\" [20, 60, 1024, 20]", Engine.Describe());
		Assert.Equal(20 + 100, item.getHeight());
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void BgmPlaysAtScaledVolumeWithTheLoopGiven(bool loop)
	{
		Engine.Clear();
		var output = new StringWriter();
		Console.SetOut(output);
		SoundTool.sourceBGM = new GameObject("bgm").AddComponent<AudioSource>();
		// The source starts with the opposite loop flag, so the assertion only passes if
		// PlaySoundBGM sets it.
		SoundTool.sourceBGM.loop = !loop;
		SoundTool.soundVolume = 0.5f;

		AudioSource played = SoundTool.PlaySoundBGM(new AudioClip { name = "BGM_MAIN" }, 4, 1.5f, loop);

		Assert.Same(SoundTool.sourceBGM, played);
		// Volume 4 times soundVolume 0.5, divided by 10, gives 0.2.
		Assert.Equal(0.2f, played.volume, 4);
		Assert.Equal(1.5f, played.pitch);
		Assert.Equal(loop, played.loop);
		Assert.Contains("play: BGM_MAIN", output.ToString());
	}

	[Theory]
	[InlineData(0.019f, false)]
	[InlineData(0.03f, true)]
	public void QuietSoundEffectIsSkipped(float volume, bool plays)
	{
		Engine.Clear();
		var output = new StringWriter();
		Console.SetOut(output);
		SoundTool.sourceSE = new GameObject("se").AddComponent<AudioSource>();
		SoundTool.soundVolume = 0.5f;

		// 0.019 scales to 0.00095 and is dropped with a null source; 0.03 scales to 0.0015 and
		// plays.
		AudioSource played = SoundTool.PlaySoundSE(new AudioClip { name = "SE_HIT" }, volume, 1, true);

		Assert.Equal(plays, played != null);
		Assert.Equal(plays, output.ToString().Contains("play: SE_HIT"));
		if (plays) Assert.Equal(volume * 0.5f / 10, played.volume, 6);
	}

	[Fact]
	public void MoveRepeatTurnsBackPastItsEnds()
	{
		Engine.Clear();
		var obj = new GameObject("hazard");
		obj.AddComponent<BitMoveRepeat>().moveDelta = new Vector3(100, 0, 0);

		// Steps of 0.125: t reaches 1.125 (past 1, not 1.2), turns at 1.25, and is 0.875 three frames later.
		Ticks(13, 0.125f);
		// The object starts at 0, so its x is t times moveDelta.x: t 0.875 shows as 87.5.
		Assert.Equal(87.5f, obj.transform.position.x, 3);
		// Down to -0.25 (past -0.2) at frame 22, then back up to 0.125 at frame 25.
		Ticks(12, 0.125f);
		// t 0.125 on the way up gives 12.5.
		Assert.Equal(12.5f, obj.transform.position.x, 3);
	}

	[Fact]
	public void ImageRepeatWrapsToTheFirstImage()
	{
		Engine.Clear();
		var obj = new GameObject("decorationImages");
		Renderer renderer = obj.AddComponent<Renderer>();
		BitImageRepeat images = obj.AddComponent<BitImageRepeat>();
		images._images = new[] { Tex("a"), Tex("b"), Tex("c") };
		images._freq = 0.4f;

		// Each 0.5 s tick outlasts the 0.4 s period, and two ticks show the third image; one more
		// wraps back to the first.
		Ticks(2, 0.5f);
		Assert.Equal("c", renderer.material.mainTexture.name);
		Engine.Tick(0.5f);
		Assert.Equal("a", renderer.material.mainTexture.name);
	}

	[Theory]
	[InlineData(-0.5f, 0f)]
	[InlineData(0.4f, 0.4f)]
	[InlineData(1.5f, 1f)]
	public void CoolDownClampsTheOffset(float progress, float offset)
	{
		Engine.Clear();
		var bar = new GameObject("coolDownBar");
		bar.AddComponent<Renderer>();
		BitCoolDown coolDown = new GameObject("coolDown").AddComponent<BitCoolDown>();
		coolDown.bar = bar;
		// One frame runs before setProgress, so the component has been through the engine loop
		// when it is called.
		Engine.Tick(1 / 30f);

		coolDown.setProgress(progress);

		// Progress below 0 gives 0 and above 1 gives 1; only the y offset moves.
		Assert.Equal(offset, bar.renderer.material.mainTextureOffset.y);
		Assert.Equal(0f, bar.renderer.material.mainTextureOffset.x);
	}

	[Fact]
	public void MoveJumpsBackToItsStart()
	{
		Engine.Clear();
		var obj = new GameObject("decorationMove");
		obj.transform.position = new Vector3(5, 0, 0);
		BitMove move = obj.AddComponent<BitMove>();
		move.moveDelta = new Vector3(0, 40, 0);
		move.speedFactor = 2;

		// At speed 2, four 0.125 ticks make t 1, the full 40 up; the two ticks after that leave it
		// a quarter of the way, 10, having jumped back to the start.
		Ticks(4, 0.125f);
		Assert.Equal(new Vector3(5, 40, 0).ToString(), obj.transform.position.ToString());
		Ticks(2, 0.125f);
		Assert.Equal(new Vector3(5, 10, 0).ToString(), obj.transform.position.ToString());
	}
}
