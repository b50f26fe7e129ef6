using UnityEngine;
using Xunit;

/// <summary>The facts scene: two facts pages and three quiz pages of a book, turned by card or tap.</summary>
public class FactsTests
{
	static bool Shows(string text) { return Engine.Describe().Contains(text); }
	static bool Heard(string clip) { return Host.Output.ToString().Contains("play: " + clip); }

	/// <summary>A card kept on a point past buttonCoolDown, then taken away.</summary>
	static void Dwell(int card, float x, float y)
	{
		Host.CardAt(card, x, y);
		Host.Wait(1.2f);
		Host.CardOff(card);
	}

	[Fact]
	public void PagesTurnAndQuizAnswersByCardAndTap()
	{
		Host.Cards();
		Host.Wait(4);
		Dwell(2, 200, 0);
		Host.Wait(4);
		Assert.True(Shows("_objFactsContent (100, 0, 150) L10N/en/2/2/2-factsWord1"));
		Dwell(2, 420, -300);
		Host.Wait(2.5f);
		Assert.True(Heard("LEARN_TURN"));
		Assert.True(Shows("_objFactsContent (100, 0, 150) L10N/en/2/2/2-factsWord2"));
		Host.TapAt(420, -300);
		Host.Wait(1.5f);
		Assert.True(Shows("_objQAQuestion (0, 120, 150) L10N/en/2/2/2-Q1"));
		// Book 2's first question is answered by A: B is wrong.
		Host.TapAt(0, -50);
		Host.Wait(0.1f);
		Assert.True(Heard("LEARN_WRONG"));
		Assert.True(Shows("_objQAOptionB (0, -50, 150) L10N/en/2/2/2-Q1_2e"));
		Assert.True(Shows("_objQAResult[1] (0, 30, 140) L10N/en/2/_qa/error"));
		Assert.False(Shows("_objQAAnswer"));
		Dwell(2, -250, -50);
		Assert.True(Heard("LEARN_CORRECT"));
		Assert.True(Shows("_objQAAnswer (0, -180, 150) L10N/en/2/2/2-Q1_Answer"));
		Assert.True(Shows("_objQAResult[0] (-250, 30, 140) L10N/en/2/_qa/correct"));
		Dwell(2, -420, 300);
		Host.Wait(4);
		Assert.True(Shows("_game (-200, 0, 150)"));
		Assert.Equal(1, Host.Times("onClick Home button"));
	}

	[Fact]
	public void PrevIsHiddenOnTheFirstPageAndNextOnTheLast()
	{
		Host.Cards();
		Host.Wait(4);
		// Facts by tap opens the picker; its third book stands top right.
		Host.TapAt(200, 0);
		Host.Wait(0.5f);
		Host.TapAt(250, 200);
		Host.Wait(4);
		Assert.True(Shows("3/3-factsTitle"));
		Assert.False(Shows("_objPrev ("));
		Assert.True(Shows("_objNext ("));
		for (int page = 2; page <= 5; page++)
		{
			Host.TapAt(420, -300);
			Host.Wait(2.5f);
		}
		Assert.True(Shows("L10N/en/2/3/3-Q3"));
		Assert.False(Shows("_objNext ("));
		Host.TapAt(-420, -300);
		Host.Wait(2.5f);
		Assert.True(Shows("L10N/en/2/3/3-Q2"));
		Assert.True(Shows("_objNext ("));
		// One Home tap is handled once, and leaves no tap behind for the next visit.
		Host.TapAt(-420, 300);
		Host.Wait(6);
		int selects = Host.Times("play: SELECT");
		Host.TapAt(200, 0);
		Host.Wait(0.5f);
		Host.TapAt(250, 200);
		Host.Wait(4);
		Assert.Equal(1, Host.Times("onClick Home button"));
		Assert.Equal(selects + 2, Host.Times("play: SELECT"));
	}
}
