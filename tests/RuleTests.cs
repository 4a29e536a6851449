/*
 * Checks which day follows a given one. NextDay sets the fraction and its trunk, opens the day at
 * a chosen step, plays Variant1 and reads the Day saved for the next load. The digit after the
 * point marks a branch, so 10.1, 10.2 and 10.3 are versions of day 10 chosen by fraction and
 * trunk.
 */
using UnityEngine;
using Xunit;

public class RuleTests : GameTest {

	// Plays Variant1 on the given step of a day and gives the day saved for after the fade.
	static float NextDay (int act, float day, int step, string fraction = "", string trunk = "") {
		// Both values are set on every call, empty by default, so one case's values cannot carry
		// into the next.
		NovelSubject.instance.SetFraction(fraction);
		NovelSubject.instance.SetFractionTrunk(trunk);
		Day(act, day);
		Main.ProgressInDay = step;
		Play("click Variant1");
		return PlayerPrefs.GetFloat("Day");
	}

	[Fact]
	public void BranchesFollowTheFactionAndItsTrunk () {
		// On day 9, ABACUS with ABACUS_NEGATIVE gives 10.1, ABACUS alone gives 10.2 and MAGISTRAT
		// gives 10.3; day 14 depends only on the trunk.
		Assert.Equal(10.1f, NextDay(1, 9f, 2, NovelSubject.ABACUS, NovelSubject.ABACUS_NEGATIVE));
		Assert.Equal(10.2f, NextDay(1, 9f, 2, NovelSubject.ABACUS));
		Assert.Equal(10.3f, NextDay(1, 9f, 2, NovelSubject.MAGISTRAT));
		Assert.Equal(15.1f, NextDay(1, 14f, 2, "", NovelSubject.ABACUS_NEGATIVE));
		Assert.Equal(15.2f, NextDay(1, 14f, 2));
		Assert.Equal(9.2f, NextDay(2, 8f, 2, NovelSubject.MAGISTRAT));
		Assert.Equal(10.3f, NextDay(3, 9f, 3, NovelSubject.MAGISTRAT, NovelSubject.MAGISTRAT_ALLIANCE));
		Assert.Equal(26.1f, NextDay(3, 25f, 1, NovelSubject.ABACUS, NovelSubject.ABACUS_ENGLAND));
		Assert.Equal(26.2f, NextDay(3, 25f, 1, NovelSubject.MAGISTRAT, NovelSubject.MAGISTRAT_PEACE_DISAGREEMENT));
	}

	[Fact]
	public void ActThreeGoesOnOnEveryPath () {
		Assert.Equal(5.2f, NextDay(3, 4.2f, 1, NovelSubject.MAGISTRAT));
		Assert.Equal(7.2f, NextDay(3, 6.1f, 1, NovelSubject.ABACUS));
		Assert.Equal(11.3f, NextDay(3, 10.3f, 1, NovelSubject.MAGISTRAT, NovelSubject.MAGISTRAT_ALLIANCE));
		// On the alliance path, act 3 jumps from day 12.3 straight to day 25.
		Assert.Equal(25f, NextDay(3, 12.3f, 1, NovelSubject.MAGISTRAT, NovelSubject.MAGISTRAT_ALLIANCE));
		Assert.Equal(16.2f, NextDay(3, 15.2f, 1, NovelSubject.MAGISTRAT));
		Assert.Equal(21.2f, NextDay(3, 20.1f, 1, NovelSubject.ABACUS));
		// Day 19 has another step, so the first click only reaches step 2.
		NextDay(3, 19f, 1, NovelSubject.ABACUS);
		Assert.Equal(2, Main.ProgressInDay);
		Play("click Variant1");
		Assert.Equal(20.1f, PlayerPrefs.GetFloat("Day"));
	}

	[Fact]
	public void TheLastDayOfAnActOpensTheNext () {
		// Day 31 ends acts 1 and 2: Day returns to 1 and Act goes up. On the escape path, day 30
		// of act 3 ends the game and resets to act 1, day 1.
		Assert.Equal(1f, NextDay(1, 31f, 1));
		Assert.Equal(2, PlayerPrefs.GetInt("Act"));
		NextDay(2, 31f, 1);
		Assert.Equal(3, PlayerPrefs.GetInt("Act"));
		Assert.True(Shown("WinWindow"));
		string log = Log(() => NextDay(3, 30f, 1, NovelSubject.ABACUS, NovelSubject.ABACUS_ESCAPE));
		Assert.Equal((1, 1f), (PlayerPrefs.GetInt("Act"), PlayerPrefs.GetFloat("Day")));
		Assert.Contains("NEW_ACHIEVEMENT_1_14", log);
		Assert.Contains("NEW_ACHIEVEMENT_1_16", log);
		Play("wait 0.5");
		Assert.Equal((1, 1f), (Main.Act, Main.Day));
	}

	[Fact]
	public void AnswersAreCheckedOnlyOnDaysThatHaveThem () {
		// Day 5 has no answer, so AllOk holds whatever is typed, while day 3 has one, so AllOk
		// starts out false.
		Day(1, 5f);
		Play("type AnswerField anything");
		Assert.True(Main.AllOk);
		Day(1, 3f);
		Assert.False(Main.AllOk);
		// Two #s in a row leave an empty part, so a##b splits into three.
		Assert.Equal(new[] { "a", "", "b" }, new Day(3f, "").SplitAnswer("a##b"));
	}
}
