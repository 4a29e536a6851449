/*
 * The window that shows a letter's task and what the player is to do with it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LetterWindow : MonoBehaviour {

	public Text MainText;
	public Text TargetText;
}
