/*
 * Drives the game end to end through the GameTest base. Each test sets saved values in
 * PlayerPrefs, opens a scene with Open or Day, issues host commands with Play, and then checks
 * scene names, saved values, visible windows and on-screen text. A window counts as hidden when
 * its x scale is zero, so tests also show or hide windows by setting that scale directly. Tests
 * that change the current language, the culture or a static volume put it back in a finally block,
 * so later tests start from English and the earlier culture.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using LocalizeSpace;
using Steamworks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests : GameTest {

	[Fact]
	public void IntroOpensTheMenuAndLoadingTheSavedScene () {
		// The intro is still up after 0.9 s but has given way to the menu after 1.1 s, so the
		// switch falls between those two times; the menu also records itself as the saved scene.
		Play("wait 0.9");
		Assert.Equal("intro", Application.loadedLevelName);
		Play("wait 0.2");
		Assert.Equal("menu", Application.loadedLevelName);
		Assert.Equal("menu", PlayerPrefs.GetString("Scene"));
		// The loading scene is expected to open whatever scene is stored under Scene after about a
		// second.
		PlayerPrefs.SetString("Scene", "game");
		Open("loading");
		Play("wait 1.1");
		Assert.Equal("game", Application.loadedLevelName);
	}

	[Fact]
	public void NewGameStartsActOneDayOne () {
		// The saved act, day and fraction are set to non-start values first, so the asserts show
		// that New Game resets them rather than merely finding defaults.
		PlayerPrefs.SetInt("Act", 2);
		PlayerPrefs.SetFloat("Day", 7.1f);
		NovelSubject.instance.SetFraction(NovelSubject.ABACUS);
		Open("menu");
		Play("click NewGameButton", "wait 1.1");
		Assert.Equal("game", Application.loadedLevelName);
		Assert.Equal((1, 1f, 1), (Main.Act, Main.Day, Main.ProgressInDay));
		Assert.NotEqual(NovelSubject.ABACUS, NovelSubject.instance.GetFraction());
		Assert.True(Shown("StartEnd"));
		Assert.Equal("Act 1, day 1, step 1.\nPlaceholder text.", Text("StartEnd/ScrollContent/MainText"));
	}

	[Fact]
	public void ContinueOpensTheSavedDayUnlessFirstTime () {
		// Only Day is set, so the act stays at its default and the text reads act 1, day 3.
		PlayerPrefs.SetFloat("Day", 3f);
		Open("menu");
		Play("click ContinueButton", "wait 1.1");
		Assert.Equal("Act 1, day 3, step 1.", Text("StartEnd/ScrollContent/MainText"));
		// With FirstTimeGame set to 1, the menu offers New Game but no Continue button.
		PlayerPrefs.SetInt("FirstTimeGame", 1);
		Open("menu");
		Assert.Null(GameObject.Find("ContinueButton"));
		Assert.NotNull(GameObject.Find("NewGameButton"));
	}

	[Fact]
	public void AudioSettingsChangeCancelAndDefault () {
		Open("menu");
		// Slider values are fractions of one, and the label shows them as a whole percentage: 0.3
		// reads 30%.
		Play("click SettingsButton", "slide SoundSlider 0.3", "slide MusicSlider 0.2");
		Assert.True(Shown("SettingObject"));
		Assert.Equal(0.3f, NTSound.GetSound("SndTap").CustomAudio.volume, 3);
		Assert.Equal(0.2f, NTMusic.Instance.CustomAudio.volume, 3);
		Assert.Equal("30%", Text("SoundSlider/Percent"));
		PlayerPrefs.FilePath = PlayerPrefs.FilePath;
		Assert.Equal((0.3f, 0.2f), (NTSound.Volume, NTMusic.Volume));
		// Cancel hides the window and leaves the volumes at 1 and 0.5 rather than the slider
		// values.
		Play("click CancelSettingsButton");
		Assert.False(Shown("SettingObject"));
		Assert.Equal((1f, 0.5f), (NTSound.Volume, NTMusic.Volume));
		// Default puts the sliders at 0.7 and 0.5, and Save keeps them, so the sound label reads
		// 70%.
		Play("click DefaultSettingsButton", "click SaveSettingsButton");
		Assert.Equal((0.7f, 0.5f), (NTSound.Volume, NTMusic.Volume));
		Assert.Equal("70%", Text("SoundSlider/Percent"));
	}

	[Fact]
	public void ExitQuits () {
		// The handler only counts quitting events and is removed before the assert, so it cannot
		// add to the count in later tests.
		int quits = 0;
		Action quit = () => quits++;
		Application.quitting += quit;
		Open("menu");
		Play("click ExitButton");
		Application.quitting -= quit;
		Assert.Equal(1, quits);
	}

	[Fact]
	public void PauseWindowContinuesAndOpensSettings () {
		Open("game");
		// The pause window is shown by setting its scale to one, and time is stopped directly
		// rather than through input.
		Transform pause = GameObject.Find("PauseWindow").transform;
		pause.localScale = Vector3.one;
		Time.timeScale = 0f;
		Play("click PauseContinueButton");
		Assert.False(Shown("PauseWindow"));
		Assert.Equal(1f, Time.timeScale);
		pause.localScale = Vector3.one;
		// Opening settings from pause hides the pause window, and saving the settings brings it
		// back.
		Play("click PauseSettingsButton");
		Assert.True(Shown("SettingObject"));
		Assert.False(Shown("PauseWindow"));
		Play("click SaveSettingsButton");
		Assert.False(Shown("SettingObject"));
		Assert.True(Shown("PauseWindow"));
	}

	[Fact]
	public void WinAndLoseWipeTheSaveAndLoadOn () {
		// The day is set to 5, so reading 0 afterwards shows that Win's new-game button wiped the
		// saved day; loading then starts day 1.
		PlayerPrefs.SetFloat("Day", 5f);
		Open("game");
		Play("click WinNewgameButton");
		Assert.Equal("loading", Application.loadedLevelName);
		Assert.Equal(0f, PlayerPrefs.GetFloat("Day"));
		Play("wait 1.1");
		Assert.Equal(1f, Main.Day);
		Play("click LoseMenuButton", "wait 1.1");
		Assert.Equal("menu", Application.loadedLevelName);
	}

	[Fact]
	public void DaysGoOnThroughStepsAndAnswers () {
		Open("game");
		// Each Variant1 click moves one step, so two clicks from step 1 show the text of step 3.
		Play("click Variant1", "click Variant1");
		Assert.Equal("Act 1, day 1, step 3.", Text("StartEnd/ScrollContent/MainText"));
		// Answering at the letter ends day 1: the saved Day is already 2 while Main still shows 1
		// until the scene reloads after the fade.
		Play("click TableLetter", "click Variant1");
		Assert.Equal((2f, 1f), (PlayerPrefs.GetFloat("Day"), Main.Day));
		Play("wait 0.5");
		Assert.Equal((2f, 1), (Main.Day, Main.ProgressInDay));

		// Day 3 has an answer, so after two steps the Answer window appears.
		Day(1, 3f);
		Play("click Variant1", "click Variant1");
		Assert.True(Shown("Answer"));
		// A wrong answer closes the window and goes back to the step 3 text without ending the
		// day.
		Play("type AnswerField wrong", "click Answer/Variant1");
		Assert.False(Shown("Answer"));
		Assert.True(Shown("StartEnd"));
		Assert.Equal("Act 1, day 3, step 3.", Text("StartEnd/ScrollContent/MainText"));
		Play("click Variant1");
		Assert.Equal(2, Main.ProgressInDay);
		// SECOND is accepted and day 4 follows, so matching one #-separated part of the answer
		// first#second, in another letter case, is enough.
		Play("click Variant1", "type AnswerField SECOND", "click Answer/Variant1", "click Variant1", "wait 0.5");
		Assert.Equal((4f, 1), (Main.Day, Main.ProgressInDay));
	}

	[Fact]
	public void RestartDayReloadsTheSameDay () {
		Day(1, 3f);
		Play("click Variant1", "click Variant1");
		// The old controller is kept to show that restarting reloads the scene and builds a new
		// one.
		MainController before = Main;
		Assert.Equal("Restart the day", Text("Answer/Variant2/Text"));
		Play("click Answer/Variant2");
		Assert.NotSame(before, Main);
		Assert.Equal((3f, 1), (Main.Day, Main.ProgressInDay));
		Assert.False(Shown("Answer"));
	}

	[Fact]
	public void TableObjectsOpenWindowsAndLetters () {
		Open("game");
		Play("click TableBook", "click TableMap");
		Assert.True(Shown("Book") && Shown("Map"));
		// Variant1 and then the letter bring the day to step 3, where the letters on the table can
		// be opened.
		Play("click Variant1", "click TableLetter");
		Assert.Equal(3, Main.ProgressInDay);
		Play("click TableLetter2");
		Assert.True(Shown("Quest") && Shown("Stick"));
		Assert.Equal("Act 1, day 1, letter_2.", Text("Quest/Content/MainText"));
		Assert.Equal(("To the task", "Back to the table"), (Text("GoTaskButton"), Text("BackTableButton")));
		// Going to the task swaps the Quest window for the Letter window, showing the task text
		// and its target.
		Play("click GoTaskButton");
		Assert.False(Shown("Quest"));
		Assert.True(Shown("Letter"));
		Assert.Equal(("Act 1, day 1, task_1.", "Solve the cipher"), (Text("Letter/MainText"), Text("Letter/TargetText")));
		Play("click TableLetter2", "click BackTableButton");
		Assert.False(Shown("Quest"));

		// Day 1 is reached again through StartEnd/Variant1, and this time letter 3 leads to task
		// 2.
		Day(1, 1f);
		Play("click StartEnd/Variant1", "click StartEnd/Variant1", "click TableLetter", "click TableLetter3");
		Assert.Equal("Act 1, day 1, letter_3.", Text("Quest/Content/MainText"));
		Assert.Equal(("Act 1, day 1, task_2.", "Solve the cipher"), (Text("Letter/MainText"), Text("Letter/TargetText")));

		// On day 22 the target reads Match instead of Solve the cipher, and letter 2 is no longer
		// interactable once it is used.
		Day(1, 22f);
		Play("click TableLetter", "click TableLetter", "click TableLetter2");
		Assert.True(Shown("Letter"));
		Assert.Equal(("Act 1, day 22, task_2.", "Match"), (Text("Letter/MainText"), Text("Letter/TargetText")));
		Assert.False(Find<Button>("TableLetter2").interactable);
		// The day is reloaded so that letter 3 can be opened on its own.
		Day(1, 22f);
		Play("click TableLetter", "click TableLetter", "click TableLetter", "click TableLetter3");
		Assert.Equal("Act 1, day 22, task_3.", Text("Letter/MainText"));
	}

	[Fact]
	public void HoverLightsButtonsAndLiftsTableObjects () {
		Open("menu");
		// Hovering makes the text fully opaque and swaps in the hovered sprite; leaving restores
		// alpha 120 of 255 and the unhovered sprite.
		Play("hover NewGameButton");
		Assert.Equal(1f, Find<Text>("NewGameButton/Text").color.a);
		Assert.Equal("hovered", Find<Image>("NewGameButton").sprite.name);
		Play("leave NewGameButton");
		Assert.Equal(new Color32(255, 255, 255, 120), Find<Text>("NewGameButton/Text").color);
		Assert.Equal("unhovered", Find<Image>("NewGameButton").sprite.name);
		Open("game");
		// Within 0.2 s of hovering, TableBook grows to 1.1 while Paper2 stays at 1, so only some
		// table objects lift.
		Play("hover TableBook", "hover Paper2", "wait 0.2");
		Assert.Equal(1.1f, GameObject.Find("TableBook").transform.localScale.x, 3);
		Assert.Equal(1f, GameObject.Find("Paper2").transform.localScale.x);
		Play("leave TableBook", "wait 0.2");
		Assert.Equal(1f, GameObject.Find("TableBook").transform.localScale.x, 3);
	}

	[Fact]
	public void OneMusicPlaysOnThroughScenesAndFades () {
		// The music object from the start survives scene loads. A second one added in the menu is
		// destroyed on the next load, so NTMusic.Instance remains the first.
		NTMusic music = NTMusic.Instance;
		Assert.NotNull(music.CustomAudio.clip);
		Open("menu");
		GameObject second = new GameObject("Music 2");
		second.AddComponent<NTMusic>().CustomAudio.clip = music.CustomAudio.clip;
		Open("game");
		Assert.False(second);
		Assert.Same(music, NTMusic.Instance);
		NTMusic.Volume = 0.4f;
		Assert.Equal(0.4f, music.CustomAudio.volume, 3);
		// Fading to 0 over 0.5 s stops playback. Fading back to 1 starts it at once and ends at
		// 0.4, so the target is scaled by NTMusic.Volume: 1 × 0.4.
		music.FadeVolume(0f, 0.5f, LeanTweenType.linear);
		Play("wait 0.5");
		Assert.Equal(0f, music.CustomAudio.volume);
		Assert.False(music.CustomAudio.isPlaying);
		music.FadeVolume(1f, 0.5f, LeanTweenType.linear);
		Assert.True(music.CustomAudio.isPlaying);
		Play("wait 0.5");
		Assert.Equal(0.4f, music.CustomAudio.volume, 3);
		// A fade in that starts 0.2 s into a fade out keeps the track playing.
		music.FadeVolume(0f, 0.5f, LeanTweenType.linear);
		Play("wait 0.2");
		music.FadeVolume(1f, 0.5f, LeanTweenType.linear);
		Assert.True(music.CustomAudio.isPlaying);
	}

	[Fact]
	public void SoundsPlayByName () {
		NTSound tap = NTSound.GetSound("SndTap");
		NTSound.PlaySound("SndTap", false);
		Assert.True(NTSound.IsSoundPlaying("SndTap"));
		NTSound.PauseSound("SndTap");
		Assert.False(tap.IsPlaying);
		NTSound.UnPauseSound("SndTap");
		Assert.True(tap.IsPlaying);
		NTSound.StopSound("SndTap");
		Assert.False(tap.IsPlaying);
		// A second SndTap object, destroyed on the next frame, does not replace the sound that is
		// already found by that name.
		UnityEngine.Object.Destroy(new GameObject("SndTap").AddComponent<NTSound>().gameObject);
		Engine.Frame();
		Assert.Same(tap, NTSound.GetSound("SndTap"));
		// A loop plays at kLoopVolume × Volume × LocalVolume: 0.5 × 0.8 gives 0.4, and a local
		// volume of 0.5 halves it to 0.2. The static is reset in finally.
		NTSound.kLoopVolume = 0.5f;
		try {
			NTSound.PlayLoop("SndTap");
			NTSound.Volume = 0.8f;
			Assert.Equal(0.4f, tap.CustomAudio.volume, 3);
			tap.LocalVolume = 0.5f;
			Assert.Equal(0.2f, tap.CustomAudio.volume, 3);
		} finally {
			NTSound.kLoopVolume = 1f;
		}
		// An unknown name gives null and not-playing, and writes an error naming it.
		string log = Log(() => {
			Assert.Null(NTSound.GetSound("Nope"));
			Assert.False(NTSound.IsSoundPlaying("Nope"));
		});
		Assert.Contains("NTSound Nope not found in scene!", log);
	}

	[Fact]
	public void ActParserTakesTheAnswerInTheCurrentLanguage () {
		// Parses the Acts file and gives the answers of one day of act 1.
		Func<float, IEnumerable<string>> answers = day => new ActParser().Init("Acts", "act").Single(a => a.id == 1).days.Where(d => d.id == day).Select(d => d.answer);
		Assert.Equal(new[] { "first#second" }, answers(3f));
		try {
			// The answer changes with the language: RU has its own word for day 4, and DE gives
			// fourth.
			Localizator.Instance.CurrentLanguage = "RU";
			Assert.Equal(new[] { "четвёртый" }, answers(4f));
			Localizator.Instance.CurrentLanguage = "DE";
			Assert.Equal(new[] { "fourth" }, answers(4f));
		} finally {
			Localizator.Instance.CurrentLanguage = "EN";
		}
		// A day number with a fraction reads the same where the decimal separator is a comma.
		string file = Path.Combine(Application.dataPath, "ActsWithFraction");
		// A copy of the invariant culture with a comma decimal separator shows that the 4.1 in the
		// file still reads as 4.1 under such a culture.
		CultureInfo culture = (CultureInfo)CultureInfo.InvariantCulture.Clone(), current = CultureInfo.CurrentCulture;
		culture.NumberFormat.NumberDecimalSeparator = ",";
		culture.NumberFormat.NumberGroupSeparator = ".";
		try {
			// A one-act file is written into the data path for the parser and deleted in finally.
			File.WriteAllText(file, "<acts><act actId=\"3\"><daydata day=\"4.1\"><answer>a</answer></daydata></act></acts>");
			CultureInfo.CurrentCulture = culture;
			Assert.Equal(4.1f, new ActParser().Init("ActsWithFraction", "act")[0].days[0].id);
		} finally {
			CultureInfo.CurrentCulture = current;
			File.Delete(file);
		}
	}

	[Fact]
	public void LocalizatorFallsBackToEnglish () {
		try {
			Localizator.Instance.CurrentLanguage = "RU";
			// RU has its own text for restartDay, but gotask comes back in English.
			Assert.Equal("Начать день заново", Localizator.Instance.GetWord("restartDay"));
			Assert.Equal("To the task", Localizator.Instance.GetWord("gotask"));
		} finally {
			Localizator.Instance.CurrentLanguage = "EN";
		}
	}

	/// <summary>
	/// Puts day 1 at step 4, so one Variant1 click ends it, and returns what was logged meanwhile.
	/// </summary>
	static string EndDayOne () {
		Day(1, 1f);
		Main.ProgressInDay = 4;
		return Log(() => Play("click Variant1"));
	}

	[Fact]
	public void DayOneUnlocksItsAchievementOnceWhenSteamIsUp () {
		// With SteamManager destroyed, ending the day leaves the achievement locked.
		UnityEngine.Object.Destroy(GameObject.Find("SteamManager"));
		Engine.Frame();
		EndDayOne();
		SteamUserStats.GetAchievement("NEW_ACHIEVEMENT_1_11", out bool achieved);
		Assert.False(achieved);
		// SteamManager is added again. The first end of the day logs the unlock, and the second
		// logs nothing because the achievement is already held.
		GameObject steam = new GameObject("SteamManager");
		steam.AddComponent<SteamManager>();
		steam.AddComponent<DontDestroyObject>();
		Engine.Frame();
		Assert.Contains("Unlockig Achievement NEW_ACHIEVEMENT_1_11", EndDayOne());
		Assert.DoesNotContain("Unlockig", EndDayOne());
		SteamUserStats.GetAchievement("NEW_ACHIEVEMENT_1_11", out achieved);
		Assert.True(achieved);
	}

	[Fact]
	public void CandleFlickersAndSpinnerTurnsByQuarters () {
		Open("loading");
		Image candle = Find<Image>("Candle");
		// Two runs of 0.08 s show different sprites, each taken from CandleSprites.
		Engine.Run(0.08f);
		Sprite first = candle.sprite;
		Engine.Run(0.08f);
		Assert.NotSame(first, candle.sprite);
		Assert.Contains(candle.sprite, Find<CandleAnimation>("Candle").CandleSprites);
		Transform spinner = GameObject.Find("Spinner").transform;
		// The spinner turns in steps of 90 degrees: it is at -90 after 0.02 s and at -180 after
		// 0.22 s more.
		Engine.Run(0.02f);
		Assert.Equal(-90f, spinner.eulerAngles.z, 0);
		Engine.Run(0.22f);
		Assert.Equal(-180f, spinner.eulerAngles.z, 0);
	}
}
