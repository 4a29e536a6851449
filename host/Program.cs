/*
 * Starts the game without the Unity editor: builds the scenes through Scenes, runs the engine
 * stand-in's frame loop, and lets a player act through commands typed one a line (see README.md).
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Reads commands from standard input, one a line, until input ends or Application.quitting fires.
/// Each line goes to Do, which finds the named object by its path, acts on it as a player would,
/// then runs three frames so the effects settle. An exception thrown by a command is logged, and
/// the loop goes on to the next line. The look command walks Engine.objects through Shown, Path and
/// Looks, so its lines name objects in the same path form that Find accepts.
/// </summary>
public static class Program {

	static void Main () {
		bool quit = false;
		// The flag is checked before each line is read, so a quit raised inside a command ends the
		// loop once that command returns.
		Application.quitting += () => quit = true;
		Scenes.Start();
		// Scenes.Start only asks for the intro, and this frame builds it and awakes and starts its
		// behaviours; without it, a first look would list nothing.
		Engine.Frame();
		string line;
		while (!quit && (line = Console.ReadLine()) != null) {
			try {
				Do(line);
			} catch (Exception e) {
				Debug.LogError(e);
			}
		}
		Console.WriteLine(quit ? "The game has quit." : "End of input: the game is closed.");
	}

	// Carries out one command as a player would, then lets a few frames run.
	public static void Do (string line) {
		// Splitting into at most three parts keeps the spaces in a typed TEXT: "type AnswerField
		// two words" gives "type", "AnswerField", "two words".
		string[] word = line.Trim().Split(' ', 3);
		// Find matches active objects only, by a name or a slash path, so an object in a window
		// hidden at scale 0 can still be the target.
		GameObject target = word.Length > 1 ? GameObject.Find(word[1]) : null;
		switch (word[0]) {
			case "look":
			Console.WriteLine("Scene " + Application.loadedLevelName + ":");
			foreach (GameObject go in Engine.objects.Where(Shown)) {
				Text text = go.GetComponent<Text>();
				Button button = go.GetComponent<Button>();
				Console.WriteLine("  " + Path(go.transform) + (button != null && !button.interactable ? " (disabled)" : "") + (text != null ? ": " + text.text : "") + Looks(go));
			}
			break;
			case "wait":
			// SECONDS is read with the invariant culture, so it takes 1.5 and not 1,5. A missing
			// number throws, and Main logs the error.
			Engine.Run(float.Parse(word[1], CultureInfo.InvariantCulture));
			break;
			// With no target, a guarded case does not match and control falls to default, which
			// reports the unknown name.
			case "click" when target != null:
			Button pressed = target.GetComponent<Button>();
			// A disabled button takes the click silently, as a player's click on it would do
			// nothing.
			if (pressed != null && pressed.interactable)
				pressed.onClick.Invoke();
			break;
			case "hover" when target != null:
			target.GetComponent<IPointerEnterHandler>()?.OnPointerEnter(new PointerEventData());
			break;
			case "leave" when target != null:
			target.GetComponent<IPointerExitHandler>()?.OnPointerExit(new PointerEventData());
			break;
			case "slide" when target != null:
			// The value is read in the invariant culture, so 0.5 and not 0,5.
			target.GetComponent<Slider>().value = float.Parse(word[2], CultureInfo.InvariantCulture);
			break;
			case "type" when target != null:
			target.GetComponent<InputField>().text = word.Length > 2 ? word[2] : "";
			break;
			default:
			Console.WriteLine(word.Length > 1 && target == null ? "Nothing here is called " + word[1] : "Commands: look | wait SECONDS | click NAME | hover NAME | leave NAME | slide NAME VALUE | type NAME TEXT (NAME as look shows it)");
			break;
		}
		// Engine.step is 0.02, so this runs 0.06 seconds, which is three frames.
		Engine.Run(3 * Engine.step);
	}

	/// <summary>
	/// Windows are hidden by scaling them to 0 rather than deactivating them, so an object counts
	/// as shown only if it and every ancestor are active and have a nonzero x scale.
	/// </summary>
	static bool Shown (GameObject go) {
		Transform t = go.transform;
		return go.activeInHierarchy && t.localScale.x != 0f && (t.parent == null || Shown(t.parent.gameObject));
	}

	// What a player sees or hears of an object beside its name and text, where it differs from the default.
	static string Looks (GameObject go) {
		List<string> looks = new List<string>();
		Image image = go.GetComponent<Image>();
		if (image != null && image.sprite != null)
			looks.Add("sprite " + image.sprite.name);
		Graphic graphic = go.GetComponent<Graphic>();
		if (graphic != null && graphic.color.a != 1f)
			looks.Add("alpha " + Number(graphic.color.a));
		if (go.transform.localScale.x != 1f)
			looks.Add("scale " + Number(go.transform.localScale.x));
		// This puts any angle in the range 0 to 360 before the default check: -90 gives 270, and
		// 720 gives 0.
		float turn = (go.transform.eulerAngles.z % 360f + 360f) % 360f;
		if (turn != 0f)
			looks.Add("turned " + Number(turn));
		AudioSource audio = go.GetComponent<AudioSource>();
		if (audio != null && audio.clip != null)
			looks.Add((audio.isPlaying ? "plays " : "silent, holds ") + audio.clip.name + " at volume " + Number(audio.volume));
		// A default button's label gives " [alpha 0.47]", because its alpha of 120/255 is about
		// 0.4706.
		return looks.Count == 0 ? "" : " [" + string.Join(", ", looks) + "]";
	}

	static string Number (float value) {
		// The output has at most two decimals and no trailing zeros: 0.4706 gives "0.47", and 1
		// gives "1".
		return value.ToString("0.##", CultureInfo.InvariantCulture);
	}

	static string Path (Transform t) {
		// Names are joined root first, such as "Answer/Variant1", which is the path form that
		// GameObject.Find splits on slashes.
		return t.parent == null ? t.name : Path(t.parent) + "/" + t.name;
	}
}
