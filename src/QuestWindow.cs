/*
 * The window that shows a letter. Its first button goes on to the task in the Letter window, its
 * second goes back to the table; Button1 and Button2 are the texts on those buttons.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestWindow : MonoBehaviour {

	public Text MainText;
	public GameObject Content;
	public Text Button1;
	public Text Button2;
	public GameObject Letter;

	void Start () {
		Button1.GetComponent<Button>().onClick.AddListener(GoTask);
		Button2.GetComponent<Button>().onClick.AddListener(BackTable);
	}

	void GoTask () {
		transform.localScale = new Vector3(0f, 0f, 0f);
		Letter.transform.localScale = new Vector3(1f, 1f, 1f);
	}

	void BackTable () {
		transform.localScale = new Vector3(0f, 0f, 0f);
	}
}
