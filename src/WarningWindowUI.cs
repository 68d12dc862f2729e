/*
 * Shows a titled message by placing the window at its local origin; hides it by moving it 10000
 * units along x.
 */
using UnityEngine;
public class WarningWindowUI : MonoBehaviour {
	public UILabel Title;
	public UILabel Content;

	public void ShowWindow(string title , string content)
	{
		Title.text = title;
		Content.text = content;
		gameObject.transform.localPosition = new Vector3 (0f, 0f, 0f);
	}

	public void  HideWindow()
	{
		gameObject.transform.localPosition = new Vector3 (10000f, 0f, 0f);
	}
}
