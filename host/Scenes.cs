/*
 * The game's scenes, built in code when the engine stand-in loads them, since the editor's scene files
 * are not part of the scripts: each object carries the game's own components, with the fields that
 * the editor sets. Art is blank: sprites and clips carry only a name. Windows start hidden (scale 0).
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code. Start registers Build as SceneManager's builder and asks for the
/// intro; from then on, each loaded scene's name comes back to Build. Build makes that scene's
/// objects through Make, Window, Button and Label, and fills the references between them. Set
/// writes fields through reflection, whether they are public or private. Build runs inside a frame,
/// before that frame's Awake and Start calls, so every field is in place before any of the game's
/// scripts reads it.
/// </summary>
public static class Scenes {

	public static void Start () {
		// The builder must be set before the next frame processes the pending load, which calls
		// it.
		SceneManager.builder = Build;
		SceneManager.LoadScene("intro");
	}

	// The intro, the first scene, also holds the objects that live on through every scene.
	static void Intro () {
		// No AudioSource is named here, so it must come through the listed types; AddComponent
		// adds the types that their RequireComponent attributes name.
		Make("SndTap", null, typeof(NTSound), typeof(DontDestroyObject)).GetComponent<AudioSource>().clip = new AudioClip { name = "tap" };
		GameObject music = Make("Music", null, typeof(NTMusic), typeof(MusicChanger));
		// clips and music are set by name through reflection, so they may be private fields that
		// the editor serializes.
		Set(music.GetComponent<MusicChanger>(), "clips", new[] { new AudioClip { name = "music 1" }, new AudioClip { name = "music 2" } });
		Set(music.GetComponent<MusicChanger>(), "music", music.GetComponent<NTMusic>());
		Make("SteamManager", null, typeof(SteamManager), typeof(DontDestroyObject));
		Make("LoadingLevel", null, typeof(LoadingLevel));
	}

	static void Build (string scene) {
		// This prints a marker to standard output, so a run's transcript shows each scene change.
		Debug.Log("[scene " + scene + "]");
		switch (scene) {
			case "intro":
			Intro();
			break;
			case "loading":
			Make("LoadingLevel", null, typeof(LoadingLevel));
			Make("Spinner", null, typeof(ObjectRotation));
			Make("Candle", null, typeof(Image), typeof(CandleAnimation)).GetComponent<CandleAnimation>().CandleSprites = new[] { new Sprite { name = "candle 1" }, new Sprite { name = "candle 2" }, new Sprite { name = "candle 3" } };
			break;
			case "menu":
			// A null parent makes these root objects, so each is found by its bare name, such as
			// "ContinueButton".
			Buttons(null, "ContinueButton", "NewGameButton", "SettingsButton", "ExitButton");
			Settings();
			break;
			case "game":
			Game();
			break;
		}
	}

	static void Game () {
		// MainController's Start shows step 1 through StartEnd's StartEndWindow.MainText, so
		// StartEnd and its MainText must be wired in this build.
		MainController main = Make("MainController", null, typeof(MainController)).GetComponent<MainController>();
		main.StartEnd = Make("StartEnd", null, typeof(StartEndWindow));
		StartEndWindow startEnd = main.StartEnd.GetComponent<StartEndWindow>();
		startEnd.ScrollContent = Make("ScrollContent", main.StartEnd);
		startEnd.MainText = Label(startEnd.ScrollContent, "MainText");
		// Answer also has a Variant1. The bare name "Variant1" finds this one, because Find
		// returns the first match in creation order. Use "Answer/Variant1" to reach the other.
		MainTextButtons next = Button("Variant1", main.StartEnd, typeof(MainTextButtons)).GetComponent<MainTextButtons>();
		next.StartEndWindow = main.StartEnd;
		next.MainController = main;

		GameObject letter = Window("Letter", typeof(LetterWindow));
		letter.GetComponent<LetterWindow>().MainText = Label(letter, "MainText");
		letter.GetComponent<LetterWindow>().TargetText = Label(letter, "TargetText");
		GameObject quest = Window("Quest", typeof(QuestWindow));
		QuestWindow questWindow = quest.GetComponent<QuestWindow>();
		questWindow.Content = Make("Content", quest);
		questWindow.MainText = Label(questWindow.Content, "MainText");
		// Button1 and Button2 are the Text components that sit on the button objects; QuestWindow
		// finds each Button from its Text.
		questWindow.Button1 = Make("GoTaskButton", quest, typeof(Button), typeof(Text)).GetComponent<Text>();
		questWindow.Button2 = Make("BackTableButton", quest, typeof(Button), typeof(Text)).GetComponent<Text>();
		questWindow.Letter = letter;

		// Answer has no script of its own, only the field and the two answer buttons as children.
		GameObject answer = Window("Answer");
		main.AnswerField = Make("AnswerField", answer, typeof(InputField)).GetComponent<InputField>();
		foreach (string name in new[] { "Variant1", "Variant2" }) {
			AnswerButtons buttons = Button(name, answer, typeof(AnswerButtons)).GetComponent<AnswerButtons>();
			buttons.Answer = answer;
			buttons.Letter = letter;
			buttons.MainTextObj = main.StartEnd;
		}

		GameObject book = Window("Book"), map = Window("Map"), paper = Window("Paper");
		foreach (string name in new[] { "TableBook", "TableMap", "TableLetter", "TableLetter2", "TableLetter3", "Paper2" }) {
			TableObjects table = Make(name, null, typeof(Button), typeof(Image), typeof(TableObjects)).GetComponent<TableObjects>();
			table.Book = book;
			table.Map = map;
			table.StartEnd = main.StartEnd;
			table.Paper = paper;
			table.Letter = letter;
			table.Quest = quest;
			table.MainController = main;
			// Paper2 starts disabled, so a click on it does nothing until a script makes it
			// interactable.
			table.GetComponent<Button>().interactable = name != "Paper2";
		}
		Window("Stick");
		Window("ImgCipher_10.3");
		Buttons(Window("WinWindow"), "WinNewgameButton", "WinMenuButton", "WinExitButton");
		Buttons(Window("LoseWindow"), "LoseNewgameButton", "LoseMenuButton", "LoseExitButton");
		Buttons(Window("PauseWindow"), "PauseContinueButton", "PauseSettingsButton", "PauseMenuButton", "PauseExitButton");
		Settings();
		main.TestImage = Make("TestImage", null, typeof(Image));
		// The color is fully transparent, so look shows TestImage with "alpha 0".
		main.TestImage.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
	}

	static void Settings () {
		AudioSettings audio = Window("SettingObject", typeof(AudioSettings)).GetComponent<AudioSettings>();
		Set(audio, "soundSlider", Slider("SoundSlider", audio.gameObject));
		Set(audio, "musicSlider", Slider("MusicSlider", audio.gameObject));
		Button("SaveSettingsButton", audio.gameObject, typeof(MenuButtons));
		Button("CancelSettingsButton", audio.gameObject, typeof(MenuButtons)).GetComponent<Button>().onClick.AddListener(audio.ResetToLastSettings);
		// Unlike the other two buttons, this one has no MenuButtons script and so no label or
		// hover sprites; its only behaviour is this listener.
		Make("DefaultSettingsButton", audio.gameObject, typeof(Button)).GetComponent<Button>().onClick.AddListener(audio.ResetToDefaultSettings);
	}

	static Slider Slider (string name, GameObject parent) {
		GameObject slider = Make(name, parent, typeof(Slider), typeof(TextPercent));
		// Each slider gets a child label named Percent, which is written into the TextPercent
		// field named text.
		Set(slider.GetComponent<TextPercent>(), "text", Label(slider, "Percent"));
		return slider.GetComponent<Slider>();
	}

	static void Buttons (GameObject parent, params string[] names) {
		foreach (string name in names)
			Button(name, parent, typeof(MenuButtons));
	}

	// A button with the script that tells it by name, its label dimmed and its sprites swapped on hover.
	static GameObject Button (string name, GameObject parent, Type script) {
		GameObject button = Make(name, parent, typeof(Button), typeof(Image), script);
		Text label = Label(button, "Text");
		label.text = name;
		// An alpha of 120 out of 255 is about 0.47, which is how look reports an unhovered label.
		label.color = new Color32(255, 255, 255, 120);
		Component handler = button.GetComponent(script);
		// Every script passed to Button needs fields named Child, Hovered and Unhovered. If one is
		// missing, GetField gives null and Set throws.
		Set(handler, "Child", label.gameObject);
		Set(handler, "Hovered", new Sprite { name = "hovered" });
		// The assignment gives the Image and the script the same sprite, so the button starts out
		// looking unhovered.
		Set(handler, "Unhovered", button.GetComponent<Image>().sprite = new Sprite { name = "unhovered" });
		return button;
	}

	static Text Label (GameObject parent, string name) {
		return Make(name, parent, typeof(Text)).GetComponent<Text>();
	}

	static GameObject Window (string name, params Type[] components) {
		GameObject window = Make(name, null, components);
		// Scaling to 0 keeps the window active, so its behaviours still awake and run each frame
		// and Find still reaches it. Only look's Shown treats it as hidden.
		window.transform.localScale = new Vector3(0f, 0f, 0f);
		return window;
	}

	static GameObject Make (string name, GameObject parent, params Type[] components) {
		GameObject go = new GameObject(name);
		// The Transform.parent setter also adds the object to the parent's children, which Path,
		// DestroyNow and GetComponentInChildren walk.
		if (parent != null)
			go.transform.parent = parent.transform;
		// Types are added in the order given, and a type that a RequireComponent names is added
		// first if it is not already there.
		foreach (Type type in components)
			go.AddComponent(type);
		return go;
	}

	// Sets a field as the editor's serializer does, private or not.
	static void Set (object target, string field, object value) {
		// A field name that the type lacks gives null here, and SetValue then throws.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}
}
