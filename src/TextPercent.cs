/*
 * Shows a slider's value as a rounded percentage in a Text and refreshes it on each change; for
 * example, 0.456 becomes 46%.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TextPercent : MonoBehaviour
{
    [SerializeField] private Text text;
    private Slider Slider;

    IEnumerator Start() {
        // Start runs as a coroutine that checks every frame, so if text is never assigned the
        // listener is never added.
        yield return new WaitWhile(()=>  text == null );
        Slider = GetComponent<Slider>();
        SetCurrentPercent();
        Slider.onValueChanged.AddListener((float v) => {
            SetCurrentPercent();
        });
    }
    public void SetCurrentPercent(){
        if (text != null) {
            text.text = Mathf.RoundToInt(Slider.value * 100) + "%";
        }
    }
}
