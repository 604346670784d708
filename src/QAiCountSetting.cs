/*
 * Runs the panel where the player picks an AI difficulty and an enemy count for the current game
 * mode. Start subscribes both handlers to Messenger. ShowQAiCountSetting loads the saved values
 * for GameData.curMode, opens the panel and highlights the matching difficulty. Button names then
 * arrive at ResponseShowQAiCountSettingBtn, which changes the local values. OKBtn saves the
 * values, copies them into GameData, closes the panel and broadcasts ShowQMap.
 */
using UnityEngine;

public class QAiCountSetting : MonoBehaviour {
	public GameObject qAiCountSetting;
	public UILabel countLabel;
	
	/// <summary>
	/// hardLevel is a float compared with the int loop index, so a button is highlighted only when
	/// its value is a whole number from 0 to 3.
	/// </summary>
	float hardLevel;
	/// <summary>
	/// The count starts at 6 until ShowQAiCountSetting loads the saved count for the current mode.
	/// </summary>
	int count = 6;
	//btnbgs=2*hardleve,2*hardlevel+1
	public GameObject[] btnBgs;//=2n
	
	// Use this for initialization
	void Start () {
		Messenger<string>.AddListener("ResponseShowQAiCountSettingBtn",ResponseShowQAiCountSettingBtn);
		Messenger.AddListener("ShowQAiCountSetting",ShowQAiCountSetting);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void ResponseShowQAiCountSettingBtn(string btnname){
		if(btnname.StartsWith("HardLevel")){
			// The button name gives the level, counting from one. For example, "HardLevel3" gives
			// hardLevel 2, which turns btnBgs[4] on and btnBgs[5] off.
			int level = int.Parse(btnname.Replace("HardLevel",string.Empty));
			hardLevel = level - 1; 
			// For each of the four levels, btnBgs[2i] is the background shown when level i is
			// selected, and btnBgs[2i+1] is shown otherwise. The array therefore needs eight
			// entries.
			for(int i = 0 ; i < 4 ; i ++)
			{
				if(i == hardLevel){
					btnBgs[2*i].SetActiveRecursively(true);
					btnBgs[2*i+1].SetActiveRecursively(false);
				}else{
					btnBgs[2*i].SetActiveRecursively(false);
					btnBgs[2*i+1].SetActiveRecursively(true);
				}
			}
			
		}else if("OKBtn".Equals(btnname)){
			
			// Only the three listed modes save their values and update the terrorist settings. For
			// any other mode, OK still changes the game state and closes the panel.
			switch(GameData.curMode){
				case GameMode.CompetitiveMode:
					GameData.saveCompetitiveModeAI(hardLevel);
					GameData.saveCompetitiveModeGCount(count);
					
					GameData.terroristsIntelligent = hardLevel;
					GameData.terroristsCount = count;
					break;
				case GameMode.SniperMode:
					GameData.saveSniperModeAI(hardLevel);
					GameData.saveSniperModeGCount(count);
					
					GameData.terroristsIntelligent = hardLevel;
					GameData.terroristsCount = count;
					break;
				case GameMode.KnifeMode:
					GameData.saveKnifeModeAI(hardLevel);
					GameData.saveKnifeModeGCount(count);
					
					GameData.terroristsIntelligent = hardLevel;
					GameData.terroristsCount = count;
					break;
			}
			
			
			GameData.gameState = GameState.QMODE;
			qAiCountSetting.SetActiveRecursively(false);
			
			Messenger<bool>.Broadcast("ShowQMap",false);
			
		}else if("AddBtn".Equals(btnname)){
			// The count has no upper limit here; Reduce stops at one enemy.
			countLabel.text = string.Empty + (++count);
		}else if("ReduceBtn".Equals(btnname) && count > 1){
			countLabel.text = string.Empty + (--count);
		}
	}
	
	/// <summary>
	/// The values are loaded before the highlight loop runs, so the selected difficulty matches the
	/// saved one.
	/// </summary>
	public void ShowQAiCountSetting(){
		GameData.gameState = GameState.QAICOUNTSETTING;
		qAiCountSetting.SetActiveRecursively(true);
		
		switch(GameData.curMode){
			case GameMode.CompetitiveMode:
					count = GameData.competitiveModeGCount;
					countLabel.text = string.Empty+count;
					hardLevel = GameData.competitiveModeAI;
				break;
			case GameMode.SniperMode:
					count = GameData.sniperModeGCount;
					countLabel.text = string.Empty+count;
					hardLevel = GameData.sniperModeAI;
				break;
			case GameMode.KnifeMode:
					count = GameData.knifeModeGCount;
					countLabel.text = string.Empty+count;
					hardLevel = GameData.knifeModeAI;
				break;
		}
		
		for(int i = 0 ; i < 4 ; i ++)
		{
				if( i == hardLevel ){
					btnBgs[2*i].SetActiveRecursively(true);
					btnBgs[2*i+1].SetActiveRecursively(false);
				}else{
					btnBgs[2*i].SetActiveRecursively(false);
					btnBgs[2*i+1].SetActiveRecursively(true);
				}
		}
	}
}
