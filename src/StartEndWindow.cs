/*
 * The window that shows the text of each step of the day.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartEndWindow : MonoBehaviour {

	public GameObject ScrollContent;
	public Text MainText;
}
