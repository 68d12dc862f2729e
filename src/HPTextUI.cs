/*
 * Sets the label's text and color for one floating health text, which HPTextControl calls right
 * after spawning it.
 */
using UnityEngine;

public class HPTextUI : MonoBehaviour {
	public UILabel label;

	public void InitHDText(string textStr,Color color){
		label.text = textStr;
        label.color = color;
	}
}
