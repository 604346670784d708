/*
 * Routes UI button clicks by the current GameData.gameState: OnClick broadcasts the clicked
 * object's name on a state-specific Messenger event, most states also on "QCommonBtnResponse", and
 * then every click broadcasts "buttonClick". States without a case get only "buttonClick".
 */
using UnityEngine;
//这个类是UI上使用的按钮的响应类
public class BtnClick : MonoBehaviour {
    /// <summary>
    /// Shared with FireBtnClick, which fetches it from "GameLineFire" the first time it is needed;
    /// it stays null until then.
    /// </summary>
    public static Lead lead = null;

    private void Start() {
    }

    private void OnClick() {
        Debug.Log(GameData.gameState);
        // Listeners receive gameObject.name, so they tell buttons apart by object name, since one
        // event carries every button of that screen.
        switch (GameData.gameState) {
            case GameState.QMODE:
                Messenger<string>.Broadcast("QModeBtnResponse", gameObject.name);
                Messenger<string>.Broadcast("QCommonBtnResponse", gameObject.name);
                break;
            case GameState.QEQUIPPED:
                Messenger<string>.Broadcast("QEquipedBtnResponse", gameObject.name);
                Messenger<string>.Broadcast("QCommonBtnResponse", gameObject.name);
                break;
            case GameState.QMAP:
                Messenger<string>.Broadcast("QMapBtnResponse", gameObject.name);
                Messenger<string>.Broadcast("QCommonBtnResponse", gameObject.name);
                break;
            case GameState.QZOMBIELEVEL:
                Messenger<string>.Broadcast("QZombieLevelBtnResponse", gameObject.name);
                Messenger<string>.Broadcast("QCommonBtnResponse", gameObject.name);
                break;
            // The weapons, prop and suite screens share one handler, "QWESBtnResponse".
            case GameState.QWEAPONS:
            case GameState.QPROP:
            case GameState.QSUITE:
                Messenger<string>.Broadcast("QWESBtnResponse", gameObject.name);
                Messenger<string>.Broadcast("QCommonBtnResponse", gameObject.name);
                break;
            // GAMEPLAY, QSETTING, QPAUSE, QAICOUNTSETTING, QGAMEOVER and both upgrade states send
            // only their own event, without "QCommonBtnResponse".
            case GameState.GAMEPLAY:
                Messenger<string>.Broadcast("ResponsePlayBtn", gameObject.name);
                break;
            case GameState.QSHOP:
                Messenger<string>.Broadcast("QShopBtnResponse", gameObject.name);
                Messenger<string>.Broadcast("QCommonBtnResponse", gameObject.name);
                break;
            case GameState.QSETTING:
                Messenger<string>.Broadcast("QSettingBtnResponse", gameObject.name);
                break;

            case GameState.QLUCK:
                Messenger<string>.Broadcast("QLuckBtnResponse", gameObject.name);
                Messenger<string>.Broadcast("QCommonBtnResponse", gameObject.name);
                break;
            case GameState.QPAUSE:
                Messenger<string>.Broadcast("QPauseBtnResponse", gameObject.name);
                break;
            case GameState.QAICOUNTSETTING:
                Messenger<string>.Broadcast("ResponseShowQAiCountSettingBtn", gameObject.name);
                break;
            case GameState.QGAMEOVER:
                Messenger<string>.Broadcast("ResponseQOverBtn", gameObject.name);
                break;
            case GameState.QUPGRADE:
                Messenger<string>.Broadcast("QUpgradeBtnResponse", gameObject.name);
                break;
            case GameState.QUPGRADEDEFENSE:
                Messenger<string>.Broadcast("QUpgradeDefenseBtnResponse", gameObject.name);
                break;

        }
        // Sent after the switch for every state, including states with no case, and carries no
        // argument.
        Messenger.Broadcast("buttonClick");
    }
}
