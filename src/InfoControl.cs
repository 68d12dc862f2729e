/*
 * Registers in Start for "AddInfo" messages and adds each broadcast string as a line of the text
 * list.
 */
using UnityEngine;

public class InfoControl : MonoBehaviour {
    public UITextList textL;
	float disableTime;

	// Use this for initialization
	void Start () {
		Messenger.AddListener<string> ("AddInfo",AddInfo);
	}

	public void AddInfo(string str){
        
        textL.Add (str);
		Debug.Log ("ADD");
	}
}
