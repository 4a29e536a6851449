/*
 * Runs the current day on the game scene: reads the saved act and day, shows the text of each step in
 * the StartEnd window, and tells whether the answer typed in the Answer window is the day's answer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainController : MonoBehaviour {

	public static MainController instance;
	public GameObject TestImage;
	public GameObject StartEnd;
	public InputField AnswerField;
	public int Act;
	public float Day;
	public int ProgressInDay;

	void Awake () {
		instance = this;
		Act = PlayerPrefs.GetInt("Act", 1);
		Day = PlayerPrefs.GetFloat("Day", 1f);
	}

	void Start () {
		ProgressInDay = 0;
		NextStep();
	}

	public void NextStep (bool scrollToTop = true) {
		ProgressInDay++;
		StartEndWindow window = StartEnd.GetComponent<StartEndWindow>();
		window.MainText.text = TextsLoader.instance.MainText("_" + ProgressInDay);
		StartEnd.transform.localScale = new Vector3(1f, 1f, 1f);
		if (scrollToTop)
			window.ScrollContent.transform.localPosition = new Vector3(0, 0, 0);
	}

	// A day with no answer in the acts data is all ok; otherwise the typed text must be one of its
	// answers, which ActParser gives in the current language.
	public bool AllOk {
		get {
			Act act = new ActParser().Init("Acts", "act").Find(a => a.id == Act);
			List<Day> days = act == null ? new List<Day>() : act.days.FindAll(d => Mathf.Approximately(d.id, Day));
			return days.Count == 0 || days.Exists(d => d.SplitAnswer(d.answer).Exists(a => string.Equals(a, AnswerField.text, StringComparison.OrdinalIgnoreCase)));
		}
	}
}
