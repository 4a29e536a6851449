/*
 * Handles clicks on a story choice button. Each click plays a tap sound. For the object named
 * Variant1, the click reads MainController's Act, Day and ProgressInDay and does one of three
 * things: calls MainController.NextStep, reveals the Answer window, or writes the next Act and Day
 * into PlayerPrefs and reloads the game scene through the Faded coroutine. Days are floats whose
 * fractional part, such as 10.1 or 10.2, marks a story branch. Branches are picked from
 * NovelSubject's fraction and fraction trunk and are often gated on MainController.AllOk. When the
 * gate fails, the saved Day is left as it was before the reload. Pointer enter and exit swap the
 * button sprite and fade the label.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using System.Collections;

/// <summary>
/// Gets clicks through a Button and pointer hover through the EventSystem interfaces. The same
/// GameObject needs both a Button and an Image, because Start and the hover handlers fetch them
/// with GetComponent.
/// </summary>
public class MainTextButtons : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
	/// <summary>
	/// Label object whose Text colour is changed on hover. It must carry a Text component, or the
	/// colour assignments in OnPointerEnter and OnPointerExit fail.
	/// </summary>
	public GameObject Child;
	/// <summary>
	/// Sprite put on this object's Image while the pointer is over the button.
	/// </summary>
	public Sprite Hovered;
	/// <summary>
	/// Sprite restored on this object's Image when the pointer leaves.
	/// </summary>
	public Sprite Unhovered;
	/// <summary>
	/// Window collapsed to zero scale at the start of every Variant1 click, before any story branch
	/// runs.
	/// </summary>
	public GameObject StartEndWindow;
	/// <summary>
	/// Assigned in the inspector and never null-checked. It supplies Act, Day, ProgressInDay,
	/// AllOk, NextStep and TestImage, all of which OnClick and Faded read.
	/// </summary>
	public MainController MainController;
	/// <summary>
	/// Cached once in Start so ShowAnswerWindow does not have to search the scene on each click.
	/// </summary>
	private Transform AnswerWindowTransform;

	/// <summary>
	/// Registers the click listener and caches the Answer transform. If Start runs more than once
	/// on the same object, OnClick is registered again, but Unity calls Start only once per
	/// component instance.
	/// </summary>
	void Start () 
	{
		// Subscribes through code rather than the inspector, so every Button carrying this script
		// routes to OnClick.
		GetComponent<Button>().onClick.AddListener(OnClick);
		// GameObject.Find returns only active objects, so an object named Answer must exist and be
		// active when this runs, otherwise accessing .transform fails. The window is made visible
		// through its scale rather than by activating it, which keeps it findable.
		AnswerWindowTransform = GameObject.Find("Answer").transform;
	}

	void FixedUpdate()
	{

	}

	/// <summary>
	/// Makes the Answer window visible by scaling it to 1 on every axis. Some branches below do the
	/// same through a fresh GameObject.Find("Answer") call instead of this cached transform.
	/// </summary>
	private void ShowAnswerWindow()
	{
		AnswerWindowTransform.localScale = new Vector3(1f, 1f, 1f);
	}

	/// <summary>
	/// The whole story flow for a choice button. The outer test is the button's name, then the act,
	/// then the day, then the step within the day. At each matching step it either advances
	/// dialogue, opens the Answer window, or saves the next Act and Day and starts the
	/// fade-and-reload.
	/// </summary>
	private void OnClick()
	{
		// The sound plays before any branching, so even buttons with names other than Variant1, or
		// steps with no matching branch, still give audible feedback.
		NTSound.GetSound("SndTap").Play();

		// Debug trace of which button fired and the state that decides the branch. For example, it
		// prints Day 1 and ProgressInDay 2 when the first day's second step is clicked.
		print("MainTextButtons " + gameObject.name + " OnClick Day - " + MainController.Day + " ProgressInDay - " + MainController.ProgressInDay);

		// Dispatches on the GameObject's name. Only Variant1 has a case, so any other name gets
		// nothing beyond the sound and the log line.
		switch(gameObject.name)
		{
			case "Variant1":
				{
					// Hides the start or end window on every Variant1 click, whatever the act or
					// day, even when no later branch matches.
					StartEndWindow.transform.localScale = new Vector3(0f, 0f, 0f);

					#region act 1
					// Act 1 runs Day 1 through 31. The common shape per day is: early steps call
					// NextStep, a middle step may open the Answer window, and the final step saves
					// the next Day (often only if AllOk) and reloads the scene. A step value with
					// no branch, such as Day 1 step 3, leaves the click with no story effect.
					if(MainController.Act == 1)
					{
						// Mathf.Approximately compares with a small tolerance rather than ==, so
						// stored float days match their literals, including fractional branch days
						// such as 7.1 or 10.3.
						if(Mathf.Approximately(MainController.Day, 1f))
						{
							// Steps 1 and 2 both just hand control to MainController.NextStep.
							// This file does not decide what appears next.
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 4)
							{
								// The next day is saved only when AllOk is true. The achievement
								// unlock and the reload run either way, so a failed day reloads
								// with the saved Day still at 1.
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 2f);

								// The identifier is passed to SteamAchievement.UnlockAchievement
								// as it stands. It fires every time this step is reached, not only
								// on the first pass.
								SteamAchievement.UnlockAchievement("NEW_ACHIEVEMENT_1_11");
								StartCoroutine(Faded());
							}
						}

						// Each day is tested in its own if rather than an else-if chain, so every
						// later day test reads MainController.Day again within the same click.
						if(Mathf.Approximately(MainController.Day, 2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 4)
							{
								// Unlike most final steps, this one saves Day 3 with no AllOk
								// check, so Day 2 always moves on.
								PlayerPrefs.SetFloat("Day", 3f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 3f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								// Step 2 of this day opens the Answer window instead of calling
								// NextStep. The next click at step 3 then checks AllOk.
								ShowAnswerWindow();
							}
							else if(MainController.ProgressInDay == 3)
							{
								// On success it saves Day 4 and reloads the scene. On failure it
								// rewinds the step counter instead of reloading, so the day
								// continues in place.
								if(MainController.AllOk)
								{
									PlayerPrefs.SetFloat("Day", 4f);
									StartCoroutine(Faded());
								}
								else
								{
									// Rewinds two steps before advancing. From step 3 this sets
									// ProgressInDay to 1 and then calls NextStep, which re-enters
									// the day's earlier steps rather than reloading the scene.
									MainController.ProgressInDay-=2;
									MainController.NextStep();
								}
							}
						}

						if(Mathf.Approximately(MainController.Day, 4f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								// On Day 4 the Answer window opens at step 3, and the result is
								// checked at step 5. Step 4 has no branch here.
								ShowAnswerWindow();
							}
							else if(MainController.ProgressInDay == 5)
							{
								if(MainController.AllOk)
								{
									PlayerPrefs.SetFloat("Day", 5f);
									StartCoroutine(Faded());
								}
								else
								{
									// Same retry rewind as Day 3 but from a later step: 5 becomes
									// 3 before NextStep runs.
									MainController.ProgressInDay-=2;
									MainController.NextStep();
								}
							}
						}

						if(Mathf.Approximately(MainController.Day, 5f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								// Day 5 skips step 2. Only step 1 advances, and step 3 saves Day 6
								// when AllOk holds, then reloads either way.
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 6f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 6f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// Day 6 opens the Answer window at its very first step, with no
								// NextStep before it.
								ShowAnswerWindow();
							}
							else if(MainController.ProgressInDay == 2)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 7f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 7f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								// Whole days step to fractional ones here: 7 leads to 7.1, and 7.1
								// leads to 8. The fractional value works as an extra day slot
								// between two whole days.
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 7.1f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 7.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 8f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 8f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								ShowAnswerWindow();
							}
							else if(MainController.ProgressInDay == 4)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 9f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 9f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								// Three outcomes from NovelSubject. Fraction ABACUS with trunk
								// ABACUS_NEGATIVE saves 10.1. Fraction ABACUS with any other trunk
								// saves 10.2. Fraction MAGISTRAT saves 10.3.
								if(NovelSubject.instance.GetFraction() == NovelSubject.ABACUS && NovelSubject.instance.GetFractionTrunk() == NovelSubject.ABACUS_NEGATIVE)
									PlayerPrefs.SetFloat("Day", 10.1f);
								else if(NovelSubject.instance.GetFraction() == NovelSubject.ABACUS)
									PlayerPrefs.SetFloat("Day", 10.2f);

								// A separate if, tested after the ABACUS chain. If the fraction
								// matches neither ABACUS nor MAGISTRAT, no Day is written and the
								// reload replays Day 9.
								if(NovelSubject.instance.GetFraction() == NovelSubject.MAGISTRAT)
									PlayerPrefs.SetFloat("Day", 10.3f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 10.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 11f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 10.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 11f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 10.3f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								ShowAnswerWindow();

								// Besides the Answer window, this step reveals the cipher image by
								// scale. GameObject.Find needs an active object named
								// ImgCipher_10.3, or the .transform access fails.
								GameObject.Find("ImgCipher_10.3").transform.localScale = new Vector3(1f, 1f, 1f);
							}
							else if(MainController.ProgressInDay == 3)
							{
								// All three branch days 10.1, 10.2 and 10.3 merge back into Day 11
								// when AllOk holds.
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 11f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 11f))
						{
							// Days 11 to 13 have only a step 2 branch. Step 1 clicks on these days
							// do nothing beyond hiding StartEndWindow.
							if(MainController.ProgressInDay == 2)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 12f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 12f))
						{
							if(MainController.ProgressInDay == 2)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 13f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 13f))
						{
							if(MainController.ProgressInDay == 2)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 14f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 14f))
						{
							if(MainController.ProgressInDay == 2)
							{
								if(MainController.AllOk)
								{
									// The trunk decides the split, and only when AllOk holds.
									// ABACUS_NEGATIVE leads to 15.1, and any other trunk leads to
									// 15.2.
									if(NovelSubject.instance.GetFractionTrunk() == NovelSubject.ABACUS_NEGATIVE)
										PlayerPrefs.SetFloat("Day", 15.1f);
									else
										PlayerPrefs.SetFloat("Day", 15.2f);
								}

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 15.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
								{
									// Both tests run independently. A fraction that is neither
									// ABACUS nor MAGISTRAT writes nothing, so the reload returns
									// to 15.1.
									if(NovelSubject.instance.GetFraction() == NovelSubject.ABACUS)
										PlayerPrefs.SetFloat("Day", 16.1f);

									if(NovelSubject.instance.GetFraction() == NovelSubject.MAGISTRAT)
										PlayerPrefs.SetFloat("Day", 16.2f);
								}

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 15.2f))
						{
							if(MainController.ProgressInDay == 2)
							{
								// The 15.2 branch has its final check at step 2 and always targets
								// 16.2, so both 15.x paths can reach 16.2.
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 16.2f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 16.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								// Opens the Answer window through a fresh scene search. This does
								// the same as ShowAnswerWindow but repeats the Find on every
								// click.
								GameObject.Find("Answer").transform.localScale = new Vector3(1f, 1f, 1f);
							}
							else if(MainController.ProgressInDay == 4)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 17.1f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 16.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								GameObject.Find("Answer").transform.localScale = new Vector3(1f, 1f, 1f);
							}
							else if(MainController.ProgressInDay == 4)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 17.2f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 17.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								// 17.1 goes straight to 19.1, and 17.2 to 19.2. No Day 18 is
								// written in act 1.
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 19.1f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 17.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								GameObject.Find("Answer").transform.localScale = new Vector3(1f, 1f, 1f);
							}
							else if(MainController.ProgressInDay == 4)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 19.2f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 19.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 8)
							{
								// Days 19.1 and 19.2 finish at step 8 and save Day 20 with no
								// AllOk gate, so both branches join at 20 unconditionally.
								PlayerPrefs.SetFloat("Day", 20f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 19.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 8)
							{
								PlayerPrefs.SetFloat("Day", 20f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 20f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								// Day 20 always moves on at step 2. Days 21 to 29 then return to
								// the AllOk-gated final step.
								PlayerPrefs.SetFloat("Day", 21f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 21f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 22f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 22f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 23f);

								StartCoroutine(Faded());
							}
						}
						if(Mathf.Approximately(MainController.Day, 23f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 4)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 24f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 24f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 25f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 25f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 26f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 26f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								// Day 26 calls NextStep at steps 1 and 3 but has no step 2 branch.
								// The final check waits for step 4.
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 4)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 27f);
								
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 27f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 28f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 28f))
						{
							if(MainController.ProgressInDay == 2)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 29f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 29f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 30f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 30f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								// Day 30 always saves Day 31 at step 2, regardless of AllOk.
								PlayerPrefs.SetFloat("Day", 31f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 31f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// Act rollover. Writing Act 2 together with Day 1 means the
								// reloaded scene starts the second act's first day.
								PlayerPrefs.SetInt("Act", 2);
								PlayerPrefs.SetFloat("Day", 1f);

								print("next act = 2");
							}

							// The reload sits outside the step test. Any click on Day 31 reloads
							// the scene, but only step 1 writes the new act.
							StartCoroutine(Faded());
						}
					}
				    #endregion

				    #region act 2
				    // Act 2 follows the same per-day shape as act 1. It branches by fraction at
				    // Day 8, merges the branches again at Day 13, and ends at Day 31 by moving to
				    // act 3.
				    if(MainController.Act == 2)
					{
						if(Mathf.Approximately(MainController.Day, 1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 4)
							{
								// Day 1 of act 2 runs three NextStep calls, opens the Answer
								// window at step 4, and checks AllOk at step 5.
								GameObject.Find("Answer").transform.localScale = new Vector3(1f, 1f, 1f);
							}
							else if(MainController.ProgressInDay == 5)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 2f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 3f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 3f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								// Day 3 opens the Answer window at step 2, and the click at step 3
								// then saves Day 4 if AllOk.
								GameObject.Find("Answer").transform.localScale = new Vector3(1f, 1f, 1f);
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 4f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 4f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 5f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 5f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								// Day 5 saves Day 6 at step 2 with no AllOk gate.
								PlayerPrefs.SetFloat("Day", 6f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 6f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 7f);
								
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 7f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 8f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 8f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								// The fraction alone picks the branch: ABACUS leads to 9.1 and
								// MAGISTRAT leads to 9.2. Any other value writes nothing, and the
								// reload replays Day 8.
								if(NovelSubject.instance.GetFraction() == NovelSubject.ABACUS)
									PlayerPrefs.SetFloat("Day", 9.1f);

								if(NovelSubject.instance.GetFraction() == NovelSubject.MAGISTRAT)
									PlayerPrefs.SetFloat("Day", 9.2f);

								StartCoroutine(Faded());
							}
						}
						
						if(Mathf.Approximately(MainController.Day, 9.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 5)
							{
								// Both 9.x branches take three NextStep calls, have no step 4
								// branch, and check AllOk at step 5. Each keeps its own branch:
								// 9.1 goes to 10.1 and 9.2 goes to 10.2.
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 10.1f);
								
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 9.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 5)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 10.2f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 10.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// Days 10.x and 11.x are single-click days. Step 1 saves the next
								// day on the same branch and reloads, with no AllOk gate.
								PlayerPrefs.SetFloat("Day", 11.1f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 10.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 11.2f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 11.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 12.1f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 11.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 12.2f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 12.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								// Both 12.x branches merge into Day 13 at step 2 without an AllOk
								// check.
								PlayerPrefs.SetFloat("Day", 13f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 12.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								PlayerPrefs.SetFloat("Day", 13f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 13f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 14f);
								
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 14f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 15f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 15f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 16f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 16f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 17f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 17f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 18f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 18f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// Day 18 opens the Answer window at step 1. Step 2 then checks
								// AllOk before saving Day 19.
								GameObject.Find("Answer").transform.localScale = new Vector3(1f, 1f, 1f);
							}
							else if(MainController.ProgressInDay == 2)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 19f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 19f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// Days 19 and 20 move on at their first click with no gate.
								PlayerPrefs.SetFloat("Day", 20f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 20f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 21f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 21f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 22f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 22f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 23f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 23f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 24f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 24f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 25f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 25f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 26f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 26f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 27f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 27f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 28f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 28f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 29f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 29f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 30f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 30f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// Day 30 of act 2 is a single-click day that always saves Day 31.
								PlayerPrefs.SetFloat("Day", 31f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 31f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// Moves to act 3, Day 1, in the saved state before the scene
								// reloads.
								PlayerPrefs.SetInt("Act", 3);
								PlayerPrefs.SetFloat("Day", 1f);

								// Shows the WinWindow by scaling it up just before the fade
								// starts. A GameObject named WinWindow must be active in the scene
								// for the Find to succeed.
								GameObject.Find("WinWindow").transform.localScale = new Vector3(1f, 1f, 1f);

								StartCoroutine(Faded());
							}
						}
					}
					#endregion

					#region act 3
				    // Act 3 branches most heavily. The fraction and fraction trunk from
				    // NovelSubject choose between parallel .1, .2 and .3 day lines, which rejoin
				    // at Days 8, 13, 18, 22, 24, 25 and 30. Many days here move on without an
				    // AllOk check.
				    if(MainController.Act == 3)
					{
						if(Mathf.Approximately(MainController.Day, 1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// Day 1 of act 3 is a single click that always saves Day 2.
								PlayerPrefs.SetFloat("Day", 2f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 3f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 3f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
								{
									// Only when AllOk holds: fraction ABACUS leads to 4.1,
									// MAGISTRAT leads to 4.2. Otherwise nothing is written, and
									// the reload replays Day 3.
									if(NovelSubject.instance.GetFraction() == NovelSubject.ABACUS)
										PlayerPrefs.SetFloat("Day", 4.1f);

									if(NovelSubject.instance.GetFraction() == NovelSubject.MAGISTRAT)
										PlayerPrefs.SetFloat("Day", 4.2f);
								}

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 4.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							// This test is a plain if, not else-if, so ProgressInDay is read again
							// after NextStep runs in the step 1 branch just above. At step 3 it
							// saves 5.1 with no AllOk gate.
							if(MainController.ProgressInDay == 3)
							{
								PlayerPrefs.SetFloat("Day", 5.1f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 4.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 5.2f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 5.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 6.1f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 5.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 6.2f);
								StartCoroutine(Faded());
							}
						}

						// Day 5.3 joins the 5.2 line by saving 6.2 at step 1.
						if(Mathf.Approximately(MainController.Day, 5.3f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 6.2f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 6.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// The ABACUS side crosses over here: 6.1 saves 7.2, the same day
								// the 5.2 line reaches through 6.2's AllOk path only as 7.3.
								PlayerPrefs.SetFloat("Day", 7.2f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 6.2f))
						{
							if(MainController.ProgressInDay == 2)
							{
								// 6.2 finishes at step 2 and needs AllOk to reach 7.3. On failure
								// the reload replays 6.2.
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 7.3f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 7.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// Day 7.1 jumps straight to 29.1, skipping the middle of the act
								// in one reload.
								PlayerPrefs.SetFloat("Day", 29.1f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 7.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								// 7.2 reaches Day 8 without a gate, while 7.3 below needs AllOk.
								// Both lines rejoin at 8.
								PlayerPrefs.SetFloat("Day", 8f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 7.3f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 8f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 8f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 9f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 9f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 2)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
								{
									// Three-way branch when AllOk holds. ABACUS leads to 10.1.
									// MAGISTRAT with trunk MAGISTRAT_PEACE leads to 10.2, and
									// MAGISTRAT with trunk MAGISTRAT_ALLIANCE leads to 10.3. A
									// MAGISTRAT fraction with any other trunk writes nothing.
									if(NovelSubject.instance.GetFraction() == NovelSubject.ABACUS)
										PlayerPrefs.SetFloat("Day", 10.1f);
									else if(NovelSubject.instance.GetFraction() == NovelSubject.MAGISTRAT)
									{
										if(NovelSubject.instance.GetFractionTrunk() == NovelSubject.MAGISTRAT_PEACE)
											PlayerPrefs.SetFloat("Day", 10.2f);

										if(NovelSubject.instance.GetFractionTrunk() == NovelSubject.MAGISTRAT_ALLIANCE)
											PlayerPrefs.SetFloat("Day", 10.3f);
									}
								}

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 10.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// 10.1 and 10.3 pass through in a single click each, while 10.2
								// has a NextStep and an AllOk-gated final step before reaching
								// 11.2.
								PlayerPrefs.SetFloat("Day", 11.1f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 10.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 11.2f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 10.3f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 11.3f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 11.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// Each 11.x day carries its branch suffix forward into the
								// matching 12.x day at the first click.
								PlayerPrefs.SetFloat("Day", 12.1f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 11.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 12.2f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 11.3f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 12.3f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 12.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								// 12.1 and 12.2 both rejoin at Day 13 after an AllOk check at step
								// 3.
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 13f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 12.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 13f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 12.3f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// The 12.3 line skips ahead to Day 25 unconditionally, bypassing
								// Days 13 through 24.
								PlayerPrefs.SetFloat("Day", 25f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 13f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								// The fraction splits Day 13 again, this time without an AllOk
								// gate: ABACUS leads to 14.1 and MAGISTRAT leads to 14.2.
								if(NovelSubject.instance.GetFraction() == NovelSubject.ABACUS)
									PlayerPrefs.SetFloat("Day", 14.1f);

								if(NovelSubject.instance.GetFraction() == NovelSubject.MAGISTRAT)
									PlayerPrefs.SetFloat("Day", 14.2f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 14.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// 14.1 passes straight to 15.1, while 14.2 needs a NextStep and
								// then step 3 before saving 15.2.
								PlayerPrefs.SetFloat("Day", 15.1f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 14.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								PlayerPrefs.SetFloat("Day", 15.2f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 15.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								PlayerPrefs.SetFloat("Day", 16.1f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 15.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 16.2f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 16.1f))
						{
							if(MainController.ProgressInDay == 2)
							{
								// 16.1 finishes at step 2, unlike 16.2 and 16.3, which finish at
								// step 1. All three join at Day 18.
								PlayerPrefs.SetFloat("Day", 18f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 16.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 18f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 16.3f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 18f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 18f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								// Day 18 always saves Day 19 at step 3 with no AllOk check.
								PlayerPrefs.SetFloat("Day", 19f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 19f))
						{
							// On Day 19 the fraction is checked before the step, so the two
							// factions run different step sequences on the same day. ABACUS takes
							// two clicks, and MAGISTRAT takes one.
							if(NovelSubject.instance.GetFraction() == NovelSubject.ABACUS)
							{
								if(MainController.ProgressInDay == 1)
								{
									MainController.NextStep();
								}
								else if(MainController.ProgressInDay == 2)
								{
									// The ABACUS path needs AllOk at step 2 to reach 20.1.
									if(MainController.AllOk)
										PlayerPrefs.SetFloat("Day", 20.1f);

									StartCoroutine(Faded());
								}
							}
							else if(NovelSubject.instance.GetFraction() == NovelSubject.MAGISTRAT)
							{
								if(MainController.ProgressInDay == 1)
								{
									// The MAGISTRAT path picks by trunk: MAGISTRAT_PEACE_AGREEMENT
									// leads to 20.2 and MAGISTRAT_PEACE_DISAGREEMENT leads to
									// 20.3. Any other trunk writes nothing, and the reload replays
									// Day 19.
									if(NovelSubject.instance.GetFractionTrunk() == NovelSubject.MAGISTRAT_PEACE_AGREEMENT)
										PlayerPrefs.SetFloat("Day", 20.2f);

									if(NovelSubject.instance.GetFractionTrunk() == NovelSubject.MAGISTRAT_PEACE_DISAGREEMENT)
										PlayerPrefs.SetFloat("Day", 20.3f);

									StartCoroutine(Faded());
								}
							}
						}

						if(Mathf.Approximately(MainController.Day, 20.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// Each 20.x day shifts to the next 21.x slot, so 20.1 becomes
								// 21.2, 20.2 becomes 21.3 and 20.3 becomes 21.4.
								PlayerPrefs.SetFloat("Day", 21.2f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 20.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 21.3f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 20.3f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 21.4f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 21.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// Day 21.1 jumps to Day 25 at its first click.
								PlayerPrefs.SetFloat("Day", 25f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 21.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								// 21.2, 21.3 and 21.4 all rejoin at Day 22. The 21.3 line does it
								// at step 1, and the other two at step 3.
								PlayerPrefs.SetFloat("Day", 22f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 21.3f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 22f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 21.4f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								PlayerPrefs.SetFloat("Day", 22f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 22f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								// The fraction splits Day 22 without an AllOk gate: ABACUS leads
								// to 23.1 and MAGISTRAT leads to 23.2.
								if(NovelSubject.instance.GetFraction() == NovelSubject.ABACUS)
									PlayerPrefs.SetFloat("Day", 23.1f);
								else if(NovelSubject.instance.GetFraction() == NovelSubject.MAGISTRAT)
									PlayerPrefs.SetFloat("Day", 23.2f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 23.1f))
						{
							if(MainController.ProgressInDay == 2)
							{
								// 23.1 needs AllOk at step 2, while 23.2 always passes at step 1.
								// Both lead to Day 24.
								if(MainController.AllOk)
									PlayerPrefs.SetFloat("Day", 24f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 23.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 24f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 24f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								// Day 24 always saves Day 25 at step 3.
								PlayerPrefs.SetFloat("Day", 25f);

								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 25f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// For ABACUS, the trunk ABACUS_ALBIOM leads to 26.2 and
								// ABACUS_ENGLAND leads to 26.1. Any other ABACUS trunk writes
								// nothing.
								if(NovelSubject.instance.GetFraction() == NovelSubject.ABACUS)
								{
									if(NovelSubject.instance.GetFractionTrunk() == NovelSubject.ABACUS_ALBIOM)
										PlayerPrefs.SetFloat("Day", 26.2f);
									
									if(NovelSubject.instance.GetFractionTrunk() == NovelSubject.ABACUS_ENGLAND)
										PlayerPrefs.SetFloat("Day", 26.1f);
								}
								if(NovelSubject.instance.GetFraction() == NovelSubject.MAGISTRAT)
								{
									// Every MAGISTRAT trunk tested here leads to the same 26.2, so
									// for this faction the three checks differ only in which
									// trunks they accept.
									if(NovelSubject.instance.GetFractionTrunk() == NovelSubject.MAGISTRAT_ALLIANCE)
										PlayerPrefs.SetFloat("Day", 26.2f);
									if(NovelSubject.instance.GetFractionTrunk() == NovelSubject.MAGISTRAT_PEACE_AGREEMENT)
										PlayerPrefs.SetFloat("Day", 26.2f);
									if(NovelSubject.instance.GetFractionTrunk() == NovelSubject.MAGISTRAT_PEACE_DISAGREEMENT)
										PlayerPrefs.SetFloat("Day", 26.2f);
								}
								// The reload runs whether or not a Day was written, so an
								// unmatched fraction or trunk replays Day 25.
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 26.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								// 26.1 leads to 27.1 and 26.2 leads to 27.2, each after a NextStep
								// and a step 3 click.
								PlayerPrefs.SetFloat("Day", 27.1f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 26.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								PlayerPrefs.SetFloat("Day", 27.2f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 27.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// 27.1 and 27.2 both lead to 28.1, and 27.3 leads to 28.2. The
								// 28.x days then map to 29.1 and 29.2.
								PlayerPrefs.SetFloat("Day", 28.1f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 27.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								PlayerPrefs.SetFloat("Day", 28.1f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 27.3f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								PlayerPrefs.SetFloat("Day", 28.2f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 28.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								PlayerPrefs.SetFloat("Day", 29.1f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 28.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								PlayerPrefs.SetFloat("Day", 29.2f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 29.1f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// Both 29.x days reach Day 30. 29.1 does it at its first click,
								// and 29.2 after a NextStep and step 3.
								PlayerPrefs.SetFloat("Day", 30f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 29.2f))
						{
							if(MainController.ProgressInDay == 1)
							{
								MainController.NextStep();
							}
							else if(MainController.ProgressInDay == 3)
							{
								PlayerPrefs.SetFloat("Day", 30f);
								StartCoroutine(Faded());
							}
						}

						if(Mathf.Approximately(MainController.Day, 30f))
						{
							if(MainController.ProgressInDay == 1)
							{
								// Game completion: saves Day 1 of Act 1, so the scene reloaded by
								// Faded starts the story from the beginning.
								PlayerPrefs.SetFloat("Day", 1f);
								PlayerPrefs.SetInt("Act", 1);

								// This identifier is unlocked on every completion. The trunk
								// checks below add at most one more, because GetFractionTrunk is
								// compared against different constants.
								SteamAchievement.UnlockAchievement("NEW_ACHIEVEMENT_1_14");

								// Each ending trunk maps to its own identifier: ABACUS_ESCAPE,
								// ABACUS_ALBIOM, ABACUS_ENGLAND, MAGISTRAT_PEACE_AGREEMENT and
								// MAGISTRAT_PEACE_DISAGREEMENT. A trunk outside this set unlocks
								// none of them.
								if(NovelSubject.instance.GetFractionTrunk() == NovelSubject.ABACUS_ESCAPE)
									SteamAchievement.UnlockAchievement("NEW_ACHIEVEMENT_1_16");

								if(NovelSubject.instance.GetFractionTrunk() == NovelSubject.ABACUS_ALBIOM)
									SteamAchievement.UnlockAchievement("NEW_ACHIEVEMENT_1_15");

								if(NovelSubject.instance.GetFractionTrunk() == NovelSubject.ABACUS_ENGLAND)
									SteamAchievement.UnlockAchievement("NEW_ACHIEVEMENT_1_18");

								if(NovelSubject.instance.GetFractionTrunk() == NovelSubject.MAGISTRAT_PEACE_AGREEMENT)
									SteamAchievement.UnlockAchievement("NEW_ACHIEVEMENT_1_17");

								if(NovelSubject.instance.GetFractionTrunk() == NovelSubject.MAGISTRAT_PEACE_DISAGREEMENT)
									SteamAchievement.UnlockAchievement("NEW_ACHIEVEMENT_1_19");

								StartCoroutine(Faded());
							}
						}
					}
					#endregion

					// Ends the Variant1 case after all act blocks have been tested, so at most the
					// branches matching the current Act, Day and step have run.
					break;
				}
		}
	}

	/// <summary>
	/// Coroutine that fades the screen to black and then reloads. Callers write PlayerPrefs before
	/// starting it, so the new Act and Day are already stored when the scene loads.
	/// </summary>
	private IEnumerator Faded()
	{
		// LeanTween drives a float from 0 to 1 over 0.5 seconds. Each update rebuilds a black
		// colour with that alpha on TestImage's Image, so the overlay goes from transparent to
		// opaque.
		LeanTween.value(MainController.TestImage, value => { MainController.TestImage.GetComponent<Image>().color = new Color(0f, 0f, 0f, value);}, 0f, 1f, 0.5f);
		// Waits for the same 0.5 seconds the tween uses, so the screen is fully black when the
		// load starts.
		yield return new WaitForSeconds(0.5f);
		// Reloads the scene named game by name. The build settings must contain a scene with
		// exactly that name.
		SceneManager.LoadScene("game");
	}



	/// <summary>
	/// Hover highlight: sets the label to full opacity and swaps in the Hovered sprite.
	/// </summary>
	public void OnPointerEnter(PointerEventData eventData)
	{
		// Color32 255 for every channel means opaque white.
		Child.transform.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
		GetComponent<Image>().sprite = Hovered;
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		// An alpha of 120 out of 255 leaves the label at about 47 percent opacity, dimmed while
		// the pointer is away. The sprite is also switched back to Unhovered.
		Child.transform.GetComponent<Text>().color = new Color32(255, 255, 255, 120);
		GetComponent<Image>().sprite = Unhovered;
	}
}
