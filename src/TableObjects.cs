/*
 * Handles clicks on the desk items: OnClick picks a case by the object's name and opens panels by
 * scaling them to one. In act 1 the letter items also move the story forward through
 * MainController and choose their texts by Day and ProgressInDay. The letters unlock one another
 * in turn by switching Button.interactable on buttons found by name. Hovering enlarges an item
 * only while it is interactable.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using LocalizeSpace;

public class TableObjects : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	public GameObject Book, Map, StartEnd, Paper, Letter, Quest;
	public MainController MainController;
	/// <summary>
	/// Read once in Start and used as the first segment of every Resources path below, so a later
	/// language change does not reach this instance.
	/// </summary>
	private string lang;

    // Start is called before the first frame update
    void Start()
    {
		lang = Localizator.Instance.CurrentLanguage;
		GetComponent<Button>().onClick.AddListener( OnClick );
	}
	void FixedUpdate(){


	}
	void OnClick(){
		print("TableObjects " + gameObject.name +" OnClick Day - " + MainController.Day + " ProgressInDay - " + MainController.ProgressInDay);
		
		// Read before NextStep runs, so the day checks see the day at the moment of the click,
		// while ProgressInDay is read fresh after the step.
		float currentDay = MainController.Day;

		switch (gameObject.name)
		{
			case "TableBook":
			Book.transform.localScale = new Vector3(1f,1f,1f);
			break;
			case "TableMap":
			Map.transform.localScale = new Vector3(1f,1f,1f);
			break;
			case "TableLetter":
			if(MainController.Act == 1){
				
						MainController.NextStep(false);

				
				// Day is a float, so it is compared with Approximately instead of ==.
				if(Mathf.Approximately(currentDay, 1f)){
					GameObject.Find("TableLetter2").GetComponent<Button>().interactable = true;
					
					StartEnd.transform.localScale = new Vector3(1f,1f,1f);
					// Moves the scroll content back to its origin so the window opens at its
					// start.
					StartEnd.GetComponent<StartEndWindow>().ScrollContent.transform.localPosition = new Vector3(0,0,0);
				}
				
				if(Mathf.Approximately(currentDay, 2f) && MainController.ProgressInDay == 3){
					
					GameObject.Find("TableLetter").GetComponent<Button>().interactable = false;
					GameObject.Find("Paper2").GetComponent<Button>().interactable = true;

					StartEnd.transform.localScale = new Vector3(1f,1f,1f);
					StartEnd.GetComponent<StartEndWindow>().ScrollContent.transform.localPosition = new Vector3(0,0,0);
				}
				
				if(Mathf.Approximately(currentDay, 22f) && MainController.ProgressInDay == 2) {
					GameObject.Find("TableLetter").GetComponent<Button>().interactable = true;
				}
			}
			break;
			case "TableLetter2":
			// TableLetter is disabled on every click of this item, whatever the act or day.
			GameObject.Find("TableLetter").GetComponent<Button>().interactable = false;
			if(MainController.Act == 1){
				// On day 1 at progress 3, this fills the quest and letter windows from TextsLoader
				// and localized words and shows Stick.
				if(Mathf.Approximately(currentDay, 1f) && MainController.ProgressInDay == 3){
					
					Quest.GetComponent<QuestWindow>().MainText.text = TextsLoader.instance.MainText("_letter_2");
					Quest.transform.localScale =  new Vector3(1f,1f,1f);
					Quest.GetComponent<QuestWindow>().Content.transform.localPosition = new Vector3(0,0,0);
					Quest.GetComponent<QuestWindow>().Button1.text = Localizator.Instance.GetWord("gotask");
					Quest.GetComponent<QuestWindow>().Button2.text = Localizator.Instance.GetWord("backtable");

					Letter.GetComponent<LetterWindow>().MainText.text = TextsLoader.instance.MainText("_task_1");	
					Letter.GetComponent<LetterWindow>().TargetText.text = Localizator.Instance.GetWord("SolveCipher");

					GameObject.Find("Stick").transform.localScale = Vector3.one;
				}
				
				// On day 22 at progress 3, this hands the unlock on to TableLetter3 and opens the
				// letter with the second matching task.
				if(Mathf.Approximately(currentDay, 22f) && MainController.ProgressInDay == 3){
					GameObject.Find("TableLetter2").GetComponent<Button>().interactable = false;
					GameObject.Find("TableLetter3").GetComponent<Button>().interactable = true;

					Letter.GetComponent<LetterWindow>().MainText.text = TextsLoader.instance.MainText("_task_2");	
					Letter.GetComponent<LetterWindow>().TargetText.text = Localizator.Instance.GetWord("Match");

					Letter.transform.localScale =  new Vector3(1f,1f,1f);
				}
			}
			break;
			case "TableLetter3":
			GameObject.Find("TableLetter").GetComponent<Button>().interactable = false;
			if(MainController.Act == 1){
				if(Mathf.Approximately(currentDay, 1f) && MainController.ProgressInDay == 4){
					
					// The path is built as lang/Act N/Day D/D_day_letter_3; with Act 1 and Day 1f
					// it reads "<lang>/Act 1/Day 1/1_day_letter_3", because the float 1 prints as
					// "1".
					Quest.GetComponent<QuestWindow>().MainText.text = Resources.Load<TextAsset>(lang + "/Act " + PlayerPrefs.GetInt("Act", 1) + "/Day " + PlayerPrefs.GetFloat("Day", 1f) + "/" + PlayerPrefs.GetFloat("Day", 1f) + "_day_letter_3").text;
					string theText = Quest.GetComponent<QuestWindow>().MainText.text;
                    // The asset holds backslash-n as two literal characters, and this turns them
                    // into real line breaks.
                    theText = theText.Replace(@"\n", "\n");
                    Quest.GetComponent<QuestWindow>().MainText.text = theText;
					
					Quest.transform.localScale =  new Vector3(1f,1f,1f);
					Quest.GetComponent<QuestWindow>().Content.transform.localPosition = new Vector3(0,0,0);

					Letter.GetComponent<LetterWindow>().MainText.text = Resources.Load<TextAsset>(lang + "/Act " + PlayerPrefs.GetInt("Act", 1) + "/Day " + PlayerPrefs.GetFloat("Day", 1f) + "/" + PlayerPrefs.GetFloat("Day", 1f) + "_day_task_2").text;
					theText = Letter.GetComponent<LetterWindow>().MainText.text;
                    theText = theText.Replace(@"\n", "\n");
                    Letter.GetComponent<LetterWindow>().MainText.text = theText;
					Letter.GetComponent<LetterWindow>().TargetText.text = Localizator.Instance.GetWord("SolveCipher");
				}
				
				// On day 22 at progress 4, this closes TableLetter3 for good and opens the letter
				// with task 3.
				if(Mathf.Approximately(currentDay, 22f) && MainController.ProgressInDay == 4){
					
					GameObject.Find("TableLetter3").GetComponent<Button>().interactable = false;

					Letter.GetComponent<LetterWindow>().MainText.text = Resources.Load<TextAsset>(lang + "/Act "+ PlayerPrefs.GetInt("Act", 1) + "/Day " + PlayerPrefs.GetFloat("Day", 1f) + "/" + PlayerPrefs.GetFloat("Day", 1f) + "_day_task_3").text;
					string theText = Letter.GetComponent<LetterWindow>().MainText.text;
                    theText = theText.Replace(@"\n", "\n");
                    Letter.GetComponent<LetterWindow>().MainText.text = theText;

					Letter.GetComponent<LetterWindow>().TargetText.text = Localizator.Instance.GetWord("Match");
					Letter.transform.localScale =  new Vector3(1f,1f,1f);
				}
			}
			break;
			case "Paper2":
					// Only reopens the StartEnd window and resets its scroll, with no act or day
					// check.
					StartEnd.transform.localScale = new Vector3(1f,1f,1f);
					StartEnd.GetComponent<StartEndWindow>().ScrollContent.transform.localPosition = new Vector3(0,0,0);
				break;

		}


    }
	public void OnPointerEnter(PointerEventData eventData)
    {
		if(GetComponent<Button>().interactable){
			LeanTween.scale(this.gameObject, new Vector3(1.1f,1.1f,1.1f),0.2f);
		}

    }

    /// <summary>
    /// The exit handler always scales back, so an item disabled while it was hovered still shrinks.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
		LeanTween.scale(this.gameObject, new Vector3(1f,1f,1f),0.2f);

    }
}
