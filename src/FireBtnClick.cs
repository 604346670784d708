/*
 * Drives Player.bPressedFireBtn from the fire button: a press sets it, and a release or click
 * clears it. On press, an empty grenade count or, for non-knife guns, an empty clip and reserve
 * shows the no-bullets message. In the lead tutorial, a click advances only if this button is the
 * current step.
 */
using UnityEngine;

public class FireBtnClick : MonoBehaviour {
    //裸杀 及蒜头王用
    public void OnPress(bool isPressed)
	{
        //按住开火
		if(isPressed) {
            if (GameData.curSelectedGun == (int)GUNS.BOMB)
            {
                if (GameData.GrenadeCP[0, GameData.curSelectedProps[(int)PropsClassify.Grenade]] <= 0)
                {
                    Messenger<string>.Broadcast("showMsg", GameData.noBullets);
                }
            }
            else
            {

                bool bIsknife = false;
                // A gun counts as a knife if its index appears anywhere in QWES.wpKnifeIndex;
                // knives never trigger the message.
                for (int i = 0; i < QWES.wpKnifeIndex.Length;i++ )
                {
                    if (GameData.curSelectedGun == QWES.wpKnifeIndex[i])
                        bIsknife = true;
                }

                if (!bIsknife && GameData.gunsBulletsClip[GameData.curSelectedGun] <= 0 && GameData.gunBullets[GameData.curSelectedGun] <= 0)
                {
                    Messenger<string>.Broadcast("showMsg", GameData.noBullets);
                }
            }
            Player.bPressedFireBtn = true;
		} else {
            //松开开火
			Player.bPressedFireBtn = false;
		}
	}
	//普通开火
	public void OnClick()
	{
        //松开开火
		Player.bPressedFireBtn = false;
		//开火引导
		if(Lead.bLead){
			if(BtnClick.lead == null) {
				BtnClick.lead = GameObject.Find("GameLineFire").GetComponent<Lead>();
			}
			if(BtnClick.lead ){
				if(!gameObject.name.Equals(BtnClick.lead.getCurLead())) {
					return;
				}
				BtnClick.lead.ShowNextLead();
			}
		}
	}
}
