/*
 * Drives the two answer buttons of a day and tells them apart by GameObject name. Variant1 hides
 * the answer and advances through MainController.NextStep. Variant2 is relabelled with the
 * localized restartDay word and reloads the game scene. Hovering swaps the button sprite and
 * brightens the label.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LocalizeSpace;
public class AnswerButtons : MonoBehaviour,IPointerEnterHandler, IPointerExitHandler {

	public GameObject Child;
	public Sprite Hovered;
	public Sprite Unhovered;
	public GameObject Answer;
	public GameObject Letter;
	public GameObject MainTextObj;
	// Use this for initialization
	void Start () {
		gameObject.GetComponent<Button>().onClick.AddListener(OnClick);
		if (gameObject.name == "Variant2") {
			gameObject.GetComponentInChildren<Text> ().text = Localizator.Instance.GetWord ("restartDay");
		}
	}
	
	void FixedUpdate () {
		
	}
	void OnClick() {
		NTSound.GetSound ("SndTap").Play ();
		print ("AnswerButtons "+gameObject.name);
		switch (gameObject.name) {
		case "Variant1":
			// Scaling to zero hides the answer panel without deactivating it.
			Answer.transform.localScale = new Vector3 (0, 0, 0);
			MainController.instance.NextStep (false);				
			break;
		case "Variant2":
            Answer.transform.localScale = new Vector3 (0, 0, 0);
			Letter.transform.localScale = new Vector3 (0, 0, 0);
			MainTextObj.transform.localScale = new Vector3 (0, 0, 0);
			SceneManager.LoadScene ("game");
			break;
		}
	}

	public void OnPointerEnter(PointerEventData eventData)  {
		Child.transform.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
		GetComponent<Image>().sprite = Hovered;
	}

	public void OnPointerExit(PointerEventData eventData)  {

		// Alpha 120 of 255 dims the label back to about half opacity when the pointer leaves.
		Child.transform.GetComponent<Text>().color = new Color32(255, 255, 255, 120);
		GetComponent<Image>().sprite = Unhovered;
	}
}
