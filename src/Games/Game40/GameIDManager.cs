/*
 * Base class for a game page's panel. Every hook is an empty virtual method for subclasses to
 * override, except two room-type setters and two matching methods that fill the country, player-id
 * and time labels. curRoomType is the only state it keeps.
 */
using UnityEngine;
using UnityEngine.UI;


public class GameIDManager : MonoBehaviour
{
    /// <summary>
    /// Not editable in the Inspector. setRoomType and changeTag write it.
    /// </summary>
    [HideInInspector]
    public int curRoomType;

    public Text ctry;

    public Text pId;

    public Text dTimee;

    public virtual void ShowLoginInfo() { }
    public virtual void clickAgain() { }
    public virtual void AddCtry() { }
    public virtual void CheckCtry() { }
    public virtual void CheckInfo() { }
    public virtual void SendBet(int a) { }
    public virtual void rspchange(LotteryProto.oneRoom data) { }
    public virtual void rankprizesshow(int a) { }
    public virtual void backhome() { }
    public virtual void endShowT() { }
    public virtual void sendcountnum(int a) { }
    public virtual void show40Panel() { }
    public virtual void setRoomType(int a)
    {
        curRoomType = a;
    }
    public virtual void pdk_getallroomsinfo(LotteryProto.oneRoom a) { }
    public virtual void backhomes() { }
    public virtual void clickDeleteImg(int a) { }
    /// <summary>
    /// The numeric ctry is passed through WriteAllCoinData.TurnType before display, while playerId
    /// and dTime are shown as given.
    /// </summary>
    public virtual void initCtry(int ctry, string playerId, string dTime)
    {
        this.ctry.text = WriteAllCoinData.TurnType(ctry);
        pId.text = playerId;
        dTimee.text = dTime;

        // Moves the time label 50 units left of its anchor on every call, replacing whatever
        // position the layout gave it.
        dTimee.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50, 0);
    }
    public virtual void showparent(int a) { }
    public virtual void sendbet(bool a) { }
    public virtual void sendbets(bool a) { }
    public virtual void sendtopcontent(int a) { }
    public virtual void setreconnectImgTrue(int a) { }
    /// <summary>
    /// Does the same as setRoomType by default. Overriding one of them leaves the other unchanged.
    /// </summary>
    public virtual void changeTag(int a)
    {
        curRoomType = a;
    }
    public virtual void intoGame() { }
    public virtual void checkStatus() { }
    public virtual void reconnection() { }
    public virtual void tagONclick(int id) { }
    public virtual void showLosDataPlane() { }
    /// <summary>
    /// Identical to initCtry, including the label shift. Changing one leaves the other unchanged.
    /// </summary>
    public virtual void initCtrys(int ctry, string playerId, string dTime)
    {
        this.ctry.text = WriteAllCoinData.TurnType(ctry);
        pId.text = playerId;
        dTimee.text = dTime;
        dTimee.GetComponent<RectTransform>().anchoredPosition = new Vector2(-50, 0);
    }
    public virtual void reconnectshowid() { }

    // A game page's part that the table and its keypad call: its room's odds, the keypad's digits (number or stake,
    // as UIGame40Root.btnData says), choosing, the mask, double, random, clearing, confirming.
    public virtual void SetRoomListInfo(LotteryProto.oneRoom room) { }
    public virtual void OnClickNum(int index) { }
    public virtual void OnClickChip(int index) { }
    public virtual void OnSelectType(int index) { }
    public virtual void OnShowPage(bool isShow) { }
    public virtual void OnChangeSpeace(int index) { }
    public virtual void SetDoubleBet(bool isDouble) { }
    public virtual void RandomSelectNumber(int num) { }
    public virtual void CloseKeysEvent() { }
    public virtual void ShowKeysEvent() { }
    public virtual void OnCancelBet() { }
    public virtual void OnConfirmBet() { }
    public virtual void OnResetPage() { }
    public virtual void ClearPage() { }
}
