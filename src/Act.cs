/*
 * Plain data holder pairing an act number with its ordered list of days.
 */
using System.Collections.Generic;
using UnityEngine;

public class Act {
	public int id;
	public List<Day> days = new List<Day> ();
	public Act() {}
	public Act(int id, List<Day> days) {
		this.id = id;
		this.days = days;
	}
}
