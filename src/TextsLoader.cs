/*
 * Reads a text of the saved day from Resources, on the path that TableObjects builds:
 * {lang}/Act {Act}/Day {Day}/{Day}_day{name}, with a written \n turned into a line break; "" where
 * the day has no such text.
 */
using UnityEngine;
using LocalizeSpace;

public class TextsLoader {

	public static readonly TextsLoader instance = new TextsLoader();

	public string MainText (string name) {
		float day = PlayerPrefs.GetFloat("Day", 1f);
		TextAsset text = Resources.Load<TextAsset>(Localizator.Instance.CurrentLanguage + "/Act " + PlayerPrefs.GetInt("Act", 1) + "/Day " + day + "/" + day + "_day" + name);
		return text == null ? "" : text.text.Replace(@"\n", "\n");
	}
}
