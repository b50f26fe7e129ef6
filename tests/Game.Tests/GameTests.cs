using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The three game stages, reached from the hub by a card held on Game, and the rules they rest on.</summary>
public class GameTests
{
	const float Frame = 1 / 30f;

	/// <summary>Card n held on Game picks stage 11, 12 or 13; the stage runs once the fade is over.</summary>
	static WLControl StartStage(int card)
	{
		WLControl control = Host.Cards();
		Host.Wait(4);
		Host.CardAt(card, -200, 0);
		Host.Wait(4.5f);
		return control;
	}

	static string[] Lines(string start)
	{
		return Engine.Describe().Split('\n').Where(l => l.StartsWith(start)).ToArray();
	}

	static Vector2 Pos(string line)
	{
		int a = line.IndexOf(" (") + 2;
		string[] xy = line.Substring(a, line.IndexOf(')', a) - a).Split(", ");
		return new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
	}

	/// <summary>The four score digits, scoreTrans[0] the ones.</summary>
	static int Score()
	{
		int score = 0;
		for (int i = 3; i >= 0; i--)
		{
			string digit = Lines("scoreTrans[" + i + "]")[0].Split("numImage[")[1];
			score = score * 10 + digit[0] - '0';
		}
		return score;
	}

	static int Count(string part) { return Host.Times("play: " + part); }
	static int EmptyHearts() { return Lines("heartTrans[").Count(l => l.EndsWith("emptyImage")); }

	/// <summary>Runs frames until done, at most the given seconds.</summary>
	static bool Until(Func<bool> done, float seconds)
	{
		for (int i = 0; i < seconds * 30 && !done(); i++) Host.Wait(Frame);
		return done();
	}

	[Fact]
	public void Stage1WavesCrossAndCostAHeartOrScore()
	{
		StartStage(1);
		// The first wave: an enemy along y 0, food along y -250, coming in from the left.
		Assert.Equal(0, Pos(Lines("s3_enemy[0](Clone)")[0]).y);
		Assert.Equal(-250, Pos(Lines("s3_enemy[3](Clone)")[0]).y);
		Host.CardAt(1, -100, 0);
		Assert.True(Until(() => Count("GAME_HURT") == 1, 5));
		Host.Wait(Frame);
		Assert.Equal(1, EmptyHearts());
		Assert.Contains("light sceneLight " + Color.red, Engine.Describe());
		int before = Score();
		Host.CardAt(1, 200, -250);
		Assert.True(Until(() => Count("GAME_SCORE") == 1, 5));
		Host.Wait(Frame);
		Assert.True(Score() >= before + 300);
		Assert.Contains("light sceneLight " + Color.yellow, Engine.Describe());
	}

	[Fact]
	public void Stage2WavesFallOnTheCard()
	{
		StartStage(2);
		Assert.Single(Lines("_food[2](Clone) (-200, "));
		Host.CardAt(2, -200, -100);
		Assert.True(Until(() => Count("GAME_SCORE") == 1, 3));
		Host.Wait(Frame);
		Assert.Equal(300, Score());
		// The wave's enemy falls at x 0, behind two of its food.
		Host.CardAt(2, 0, -100);
		Assert.True(Until(() => Count("GAME_HURT") == 1, 8));
		Host.Wait(Frame);
		Assert.Equal(1, EmptyHearts());
	}

	[Fact]
	public void Stage3RefillsFoodSpeedsItsHazardsAndEndsAtNoHearts()
	{
		WLControl control = StartStage(3);
		var hazard = (BitMoveRepeat)control.scenes[13].GetComponentsInChildren<BitMoveRepeat>()[0];
		float speed = hazard.speedFactor;
		string[] food = Lines("_food[");
		Assert.Equal(2, food.Length);
		// Food grows in for 3 s before it can be eaten.
		Vector2 eaten = Pos(food[0]);
		Host.CardAt(3, eaten.x, eaten.y);
		Assert.True(Until(() => Count("GAME_SCORE") == 1, 4));
		Host.Wait(Frame);
		Assert.Equal(100, Score());
		Host.Wait(2.5f);
		food = Lines("_food[");
		Assert.Equal(2, food.Length);
		Assert.DoesNotContain(food, l => Pos(l).Equals(eaten));
		Assert.True(hazard.speedFactor > speed);
		// Both hazards sweep through (0, -300).
		Host.CardAt(3, 0, -300);
		Assert.True(Until(() => Lines("_restart (").Length == 1, 15));
		Assert.Equal(3, Count("GAME_HURT"));
	}

	[Theory]
	[InlineData(1, 200)]
	[InlineData(2, 0)]
	[InlineData(3, 0)]
	public void OnlyStages2And3KeepTheCardInTheLowerHalf(int card, float y)
	{
		StartStage(card);
		Host.CardAt(card, 100, 200);
		Host.Wait(Frame);
		Assert.Equal(new Vector2(100, y), Pos(Lines("objects[" + card + "]")[0]));
	}

	[Fact]
	public void HurtFlashRefusesASecondHeartUntilItEnds()
	{
		StartStage(3);
		// The card keeps to a hazard, so it is hit at every check, every 0.1 s.
		Func<int, bool> follow = hurts =>
		{
			Vector2 p = Pos(Lines("_enemy[0] ")[0]);
			Host.CardAt(3, p.x, p.y);
			return Count("GAME_HURT") == hurts;
		};
		Assert.True(Until(() => follow(1), 3));
		Assert.False(Until(() => follow(2), 1.5f));
		Assert.Equal(1, EmptyHearts());
		Assert.True(Until(() => follow(2), 1));
	}
}
