/*
 * Runs the main-menu, win, lose, pause and settings buttons; every button carries this script and
 * OnClick picks its action by the GameObject's name. Scene changes go through the "loading" scene,
 * so the target name is written to the "Scene" PlayerPrefs key before the load. The SettingObject
 * and PauseWindow panels are shown and hidden by scaling them to one or zero, so they stay active
 * and GameObject.Find can still reach them. Hovering swaps the sprite and the label's alpha.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class MenuButtons : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	
	/// <summary>
	/// Must hold a Text component, which both hover handlers recolor.
	/// </summary>
	public GameObject Child;
	public Sprite Hovered, Unhovered;

	private static Dictionary<string, int> hm;
	void Start(){
		
		GetComponent<Button>().onClick.AddListener( OnClick );

		// GetInt returns 0 for a missing key, so the continue button stays visible unless the flag
		// is exactly 1.
		if (PlayerPrefs.GetInt("FirstTimeGame") == 1 && gameObject.name == "ContinueButton"){
			
			gameObject.SetActive(false);

		}
	}
	void FixedUpdate(){


	}
	void OnClick(){
		NTSound.GetSound("SndTap").Play();

		
		// Names must match exactly, and a name not listed here does nothing beyond the tap sound.
		switch (gameObject.name)
		{
			case "ContinueButton":
			PlayerPrefs.SetString("Scene", "game");
			SceneManager.LoadScene("loading");
			break;
			// SceneManager.LoadScene finishes on the next frame, so the two NovelSubject calls
			// after it still run in this scene.
			case "NewGameButton":
			PlayerPrefs.SetString("Scene", "game");
			PlayerPrefs.SetInt("Act", 1);
			PlayerPrefs.SetFloat("Day", 1f);
			SceneManager.LoadScene("loading");
			NovelSubject.instance.SetFraction("фракция не выбрана");
            NovelSubject.instance.SetFractionTrunk("ветка не выбрана");
			break;
			case "SettingsButton":
			GameObject.Find("SettingObject").transform.localScale = new Vector3(1f,1f,1f);
			break;
			case "ExitButton":
			Application.Quit();
			break;
			// The Win and Lose cases wipe every PlayerPrefs key first and then write Scene, so the
			// loading scene still receives a target.
			case "WinNewgameButton":
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("Scene", "game");
			SceneManager.LoadScene("loading");
			break;
			case "WinMenuButton":
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("Scene", "menu");
			SceneManager.LoadScene("loading");
			break;
			case "WinExitButton":
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("Scene", "menu");
			Application.Quit();
			break;
			
			case "LoseNewgameButton":
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("Scene", "game");
			SceneManager.LoadScene("loading");
			break;
			case "LoseMenuButton":
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("Scene", "menu");
			SceneManager.LoadScene("loading");
			break;
			case "LoseExitButton":
			PlayerPrefs.DeleteAll();
			PlayerPrefs.SetString("Scene", "menu");
			Application.Quit();
			break;
			// Time.timeScale is global and survives scene loads, so it goes back to 1 here, before
			// leaving the pause window.
			case "PauseMenuButton":
			PlayerPrefs.SetString("Scene", "menu");
			Time.timeScale = 1f;
			SceneManager.LoadScene("loading");
			break;
			case "PauseExitButton":
			PlayerPrefs.SetString("Scene", "menu");
			Time.timeScale = 1f;
			Application.Quit();
			break;
			case "PauseContinueButton":
			GameObject.Find("PauseWindow").transform.localScale = new Vector3(0f, 0f, 0f);
			
			Time.timeScale = 1f;
			break;
			case "PauseSettingsButton":
			GameObject.Find("SettingObject").transform.localScale = new Vector3(1f,1f,1f);
			GameObject.Find("PauseWindow").transform.localScale = new Vector3(0f, 0f, 0f);
			break;
			// Save and Cancel behave the same here: they hide the settings panel and, only in the
			// "game" scene, reopen the pause window that PauseSettingsButton hid.
			case "SaveSettingsButton":
			GameObject.Find("SettingObject").transform.localScale = new Vector3(0f, 0f, 0f);
			if (Application.loadedLevelName == "game"){
				GameObject.Find("PauseWindow").transform.localScale = new Vector3(1f, 1f, 1f);
			}
			break;
			case "CancelSettingsButton":
			GameObject.Find("SettingObject").transform.localScale = new Vector3(0f, 0f, 0f);
			if (Application.loadedLevelName == "game"){
				GameObject.Find("PauseWindow").transform.localScale = new Vector3(1f, 1f, 1f);
			}
			break;

		}


    }

	public void OnPointerEnter(PointerEventData eventData)
    {
        Child.transform.GetComponent<Text>().color = new Color32(255, 255, 255, 255);
		GetComponent<Image>().sprite = Hovered;

    }

    public void OnPointerExit(PointerEventData eventData)
    {
		// An alpha of 120 out of 255 dims the label to about 47 percent opacity until it is
		// hovered again.
		Child.transform.GetComponent<Text>().color = new Color32(255, 255, 255, 120);
        GetComponent<Image>().sprite = Unhovered;
    }

}
