/*
 * Shows text sent through the Messenger event "showMsg" on a UILabel for showTime seconds: showMsg
 * stores the text and its start time, and DoShowMsg, run from OnGUI, keeps the label filled until
 * that time passes, then clears it and hides it.
 */
using UnityEngine;

public class ShowMessage : MonoBehaviour {

	public float showTime = 6;
	public string strMsg;
	public bool bShow;
	public float startTime;
	public UILabel guiText;
	// Use this for initialization
	void Awake () {
		Messenger<string>.AddListener("showMsg", new Callback<string>(showMsg));
		guiText.gameObject.SetActiveRecursively(true);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){
		DoShowMsg();
	}
	
	public void showMsg(string msg){
		Debug.Log(msg);
		strMsg = msg;
		bShow = true;
		startTime = Time.time;
		guiText.gameObject.SetActiveRecursively(true);
	}
	
	public void DoShowMsg(){
		if(bShow){
			if((Time.time - startTime) > showTime){
				bShow = false;
				guiText.text = string.Empty;
				guiText.gameObject.SetActiveRecursively(false);
			}else{
				guiText.text = strMsg;
			}
		}
	}
}
