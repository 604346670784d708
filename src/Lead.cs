using UnityEngine;

/// <summary>
/// Ad placement IDs kept as fixed strings.
/// </summary>
public class LeadBolt{
	public static string adInterstitial = "LEADBOLT_INTERSTITIAL_ID";
	public static string adAlert = "LEADBOLT_ALERT_ID";
	public static string adAppWall = "LEADBOLT_APPWALL_ID";
	public static string adAudio = "LEADBOLT_AUDIO_ID";
}

public class Lead : MonoBehaviour {
	
	/// <summary>
	/// These flags are static, so their values carry over between scenes and instances.
	/// </summary>
	public static bool bLead2 = true;
	public static bool bFirstLead2 = true;
	
	public static  bool bLead = true;
	
	public Transform[] leadsObj;
	public Transform[] leads2ModeObj;
	
	public GameObject lObj;
	public Transform lead0;
	public Transform lead1;
	public Transform lead2;
	public Transform lead3;
	
	public static bool bHasLeft;
	public static bool bHasRight;
	
	public int leadIndex = 0;
	/// <summary>
	/// Starts at -1 so the first ShowNextLead2 moves it to index 0.
	/// </summary>
	int leadIndex2 = -1;
	
	
	// Use this for initialization
	void Start () {
		// The listeners are added in Start and never removed here.
		Messenger.AddListener("ShowNextLead",ShowNextLead);
		Messenger.AddListener("ShowNextLead2",ShowNextLead2);
		// Player.MoveGuns reaches the tutorial through BtnClick.lead.
		BtnClick.lead = this;
		
		if(bLead){
			ShowCurLead();	
		}else{
			// When hints are off, the whole hint object is hidden at start.
			lObj.SetActiveRecursively(false);
		}	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ShowNextLead2(){
			// The index is raised before anything is shown, so getCurLead2 already gives the new
			// entry.
			leadIndex2++;
			lead0.gameObject.SetActiveRecursively(false);
			lead1.gameObject.SetActiveRecursively(false);
			lead2.gameObject.SetActiveRecursively(false);
			lead3.gameObject.SetActiveRecursively(false);
			// The four hints are hidden first; the next step runs 0.25 seconds later.
			Invoke("ShowNextLeadEX2",0.25f);
	}
	
	public string getCurLead2(){
		// Fails when leadIndex2 is outside leads2ModeObj, such as -1 before the first
		// ShowNextLead2.
		return leads2ModeObj[leadIndex2].gameObject.name;
	}
	
	private void ShowNextLeadEX2(){
	}
	
	public void ShowNextLead(){
			// The step just done is hidden at once; the next one shows 0.25 seconds later.
			leadsObj[leadIndex].gameObject.SetActiveRecursively(false);
			leadIndex++;
			Invoke("ShowNextLeadEX",0.25f);
	}
	
	private void ShowNextLeadEX(){
		if(leadIndex < leadsObj.Length){
			ShowCurLead();
		}else{
			// After the last step the tutorial is over and the player can be hurt.
			bLead = false;
			lObj.SetActiveRecursively(false);
		}
	}
	
	public void ShowCurLead(){
		for(int i=0;i<leadsObj.Length;i++){
			leadsObj[i].gameObject.SetActiveRecursively(i == leadIndex);
		}
	}
	public string getCurLead(){
		return leadsObj[leadIndex].gameObject.name;
	}
}
