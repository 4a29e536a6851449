/*
 * Holds one day's number, a float, and its answer text.
 */
using System.Collections.Generic;
using UnityEngine;

public class Day {
	public float id;
	public string answer;
	public Day() {}
	public Day(float id, string answer) {
		this.id = id;
		this.answer = answer;
	}

	public List<string> SplitAnswer(string answer) {
		List <string> _answer = new List<string> ();
		char[] separator = {'#'};
		// Split keeps empty parts, so "a##b" yields "a", "", "b".
		string[] MyArray = answer.Split (separator);
		for (int i = 0; i < MyArray.Length;i++) {
			_answer.Add (MyArray [i]);
		}
		return _answer;
	}

}
