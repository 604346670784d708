/*
 * Level-select page for the current map. ShowQZombieLevel activates the page, takes the unlocked
 * level from GameData.mapLv, selects it and opens on the page that holds it. Button names sent to
 * QZombieLevelBtnResponse select a level, turn pages or move on. Levels are shown eight per page,
 * numbered from 1.
 */
using UnityEngine;
using System;
public class QZombieLevel : MonoBehaviour
{
    public GameObject qZombieLevel;
    public UISprite map;
    public UILabel mapName;
    private int curPage;
    private int pageCount;
    private int maxLevel;
    private int onePageLevel = 8;

    public UISprite[] levelBoxs;
    public UILabel[] levels;
    public UILabel task;

    public static int curSelectLevel = 0;

    void Start()
    {
        Messenger<string>.AddListener("QZombieLevelBtnResponse", QZombieLevelBtnResponse);
        Messenger<bool>.AddListener("ShowQZombieLevel", ShowQZombieLevel);
    }

    void Update()
    {
    }

    public void QZombieLevelBtnResponse(string btnname)
    {
        if(btnname.StartsWith("Level"))
        {
            // LevelN buttons are slots 1 to 8 on the page: page 2 with Level3 gives (2 - 1) * 8 +
            // 3 = 11. Levels above maxLevel are ignored, but the page is still redrawn.
            int index = int.Parse(btnname.Replace("Level", string.Empty)) ;
            int key = (curPage - 1) * onePageLevel + index;
            if (key <= maxLevel)
            {
                curSelectLevel = key;
            }
            ShowLevel();
        }
        else if("NextBtn".Equals(btnname))
        {
            if(curPage >=pageCount )
                return;
            curPage++;
            ShowLevel();
        }
        else if ("PreBtn".Equals(btnname))
        {
            if (curPage <= 1)
                return;
            curPage--;
            ShowLevel();
        }
        else if ("NextPageBtn".Equals(btnname))
        {
            Debug.Log(curSelectLevel);
            // Hides this page and opens the equip page; the choice stays in the static
            // curSelectLevel.
            qZombieLevel.SetActiveRecursively(false);
            Messenger<bool>.Broadcast("ShowQEquiped", false);
        }
    }

    private void ShowLevel()
    {
        for (int i = 0; i < onePageLevel; i++)
        {
            // The slot key counts i from 0: page 1 shows 1 to 8 and page 2 shows 9 to 16. Keys
            // above maxLevel show unlocklevel.
            int key = (curPage-1) * onePageLevel + i + 1;
            levelBoxs[i].spriteName = key <= maxLevel ? "star1" : "unlocklevel";


            levels[i].text = string.Empty + key;
            // Levels below the unlocked one show their saved rank as 1 to 3 stars, and any other
            // rank as one star. The selected level then shows curlevel instead.
            if(key < GameData.mapLv[GameData.curMap-1])
            {
                int rank = GameData.getMapRank(GameData.curMap, key);
                switch (rank)
                {
                    case 3:
                        levelBoxs[i].spriteName = "star3";
                        break;
                    case 2:
                        levelBoxs[i].spriteName = "star2";
                        break;
                    case 1:
                        levelBoxs[i].spriteName = "star1";
                        break;
                    default:
                        levelBoxs[i].spriteName = "star1";
                        break;
                }
            }
            if (key == curSelectLevel)
            {
                levelBoxs[i].spriteName = "curlevel";
            }
        }

        // The kill target replaces $ with curSelectLevel * 2 + 1, e.g. level 4 needs 9.
        task.text =  GameData.needKill.Replace("$",string.Empty + (curSelectLevel * 2 + 1));
    }

    public void ShowQZombieLevel(bool bBack)
    {
        if (!bBack)
        {
            // Only a fresh visit pushes the previous state and this page; coming back skips the
            // push.
            Messenger<GameState, GameObject>.Broadcast("PushPage", GameData.gameState, qZombieLevel);
        }
        GameData.gameState = GameState.QZOMBIELEVEL;
        qZombieLevel.SetActiveRecursively(true);
        maxLevel = GameData.mapLv[GameData.curMap - 1];
        curSelectLevel = maxLevel;
        // Opens on the last page using integer division: maxLevel 8 → page 1, 9 → page 2, and 0
        // also gives page 1, since -1 / 8 is 0.
        curPage = pageCount = (maxLevel - 1) / onePageLevel + 1;

        ShowLevel();

        map.spriteName = "map" + GameData.curMap;
        mapName.text = string.Empty + GameData.mapNames[GameData.curMap - 1];

    }
}
