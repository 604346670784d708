/*
 * Shows the shop panel, pushing it onto the page stack unless reopened by going back, and parses
 * "coinsBtn" plus a number from button names.
 */
using UnityEngine;

public class QShop : MonoBehaviour {

	public GameObject qShop;
	// Use this for initialization
	void Start () {
		Messenger<string>.AddListener("QShopBtnResponse", QShopBtnResponse);
		Messenger<bool>.AddListener("ShowQShop", ShowQShop);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void QShopBtnResponse(string btnname)
	{
		// A name that does not reduce to an integer makes int.Parse throw; the catch swallows it,
		// so the press does nothing.
		try
		{
			int i=int.Parse(btnname.Replace("coinsBtn", string.Empty));
			Debug.Log("coins"+i);
			switch(i)
			{
				case 0:
				break;
				case 1:
				break;
			}
		}
		catch(System.Exception)
		{
			
		}
	}
	
	
	public void ShowQShop(bool bBack)
	{
		if(!bBack)
		{
			Messenger<GameState, GameObject>.Broadcast("PushPage", GameData.gameState, qShop);
		}
		GameData.gameState=GameState.QSHOP;
		qShop.SetActiveRecursively(true);
	}
}
