/*
 * Drives the domino table scene's main UI. Each frame it handles the Escape key, asks the lobby
 * for the jackpot every 10 seconds and updates the check-card countdown from the timing fields
 * that SetHiddenCardChip fills. Server messages for pre-selection and card comparison stop
 * betting, close the operation bar and start the result coroutine. The rest builds move-history
 * lines, chooses which bet buttons the local player sees, animates chip and pot values, and opens
 * the history, chat and back windows. Much of this shares state through mGamePlayerList, indexed
 * by the chair number that LobbyManager.GetMeChr returns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;

using DominoProto;
using DG.Tweening;
using IxlaRio;

public partial class RootForIxlaRio : MonoBehaviour {
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (mEscapeMessageBox == null)
            {
                EscaapeGameMessageBox();
            }
        }
        // Objects whose name ends in "v" (any case) never query the jackpot; for the rest, the
        // next query time is pushed 10 seconds ahead before the query is sent, so it fires at most
        // once per 10 seconds.
        if (Time.time > mNextQueryJeackPotTime && !gameObject.name.ToLower().EndsWith("v"))
        {
            mNextQueryJeackPotTime = Time.time + 10f;
            LobbyManager.GetInstance().QueryJeackPot();
        }
        if (mCheckCardEndTime > 0f)
        {
            // The countdown shows only while the end time is still ahead and the time left, minus
            // mCountSubTime, is within mCountAllTime. Example: mCountTableTime 10 and 11.5 s left
            // gives blank text until 10 s remain, then 10, 9, and so on, rounded up.
            if (mCheckCardEndTime > Time.realtimeSinceStartup && mCheckCardEndTime - Time.realtimeSinceStartup - mCountSubTime <= mCountAllTime)
            {
                string text = (LocManager.GetInstance().GetText(LocKey.KEY_GAME5_CHECK_CARD_TIME));
                mCheckCardTimeText.text = (text.Replace(RootForIxlaRio.CHECK_CARD_KEY_TIME, Mathf.Ceil(mCheckCardEndTime - Time.realtimeSinceStartup) + ""));
            }
            else
            {
                // Once the end time has passed, the text is blanked every frame until
                // mCheckCardEndTime is set to a non-positive value, as SetHiddenCardChip does for
                // all-in.
                mCheckCardTimeText.text = (string.Empty);
            }
        }
    }

    static void OnSwitchSeatAnimationFinished()
    {
        print("-----------D切换位置动画播放完毕-----------");
    }

    private void _OnSC_SUBS_PRE_SELECTION(DominoProto.SC_SUBS_PRE_SELECTION proctol)
    {
        Debug.Log("==== ProcessPreSelection ====");
        if (this.mUserBar != null)
        {
            this.mUserBar.OnShowUI(proctol);
        }
    }

    /// <summary>
    /// 根据子游戏结算数据显示筹码
    /// </summary>
    /// <param name="playerlist"></param>
    public void SetResultFinalJetton(CmpPlayer[] playerlist)
    {
        if (playerlist != null)
        {
            UIPointPlayer player = null;
            for (int i = 0; i < playerlist.Length; i++)
            {
                // Players are matched by id, not by array position; entries with no matching seat
                // are skipped.
                player = GetGamePlayerInfo(playerlist[i].playerid);
                if (player != null)
                {
                    // The coin label and the 3D chip stack are both set at once to the final
                    // total, with no wait for players.
                    player.RefreshCoin(playerlist[i].totalJetton);
                    //直接显示不等待玩家
                    m_3DController.SetPlayerChips(player.GetChairID(), playerlist[i].totalJetton);
                }
            }
        }
    }

    /// <summary>
    /// 点击历史记录按钮 显示历史记录
    /// </summary>
    private void OnButtton_BtnHistory()
    {
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        if (mHisdtoryAnimator != null)
        {
            mHisdtoryAnimator.Play("ui_quan", 0, 0);
        }
        print("history page open start time : " + Time.realtimeSinceStartup);
        Debug.Log("openhistory:" + Time.realtimeSinceStartup);
        // The counter makes GA.Domino5ResultImageStartLoad run only on the first open in this
        // object's lifetime.
        if (this.mOpenHistoryPageTimes == 0)
        {
            GA.Domino5ResultImageStartLoad();
        }
        this.mOpenHistoryPageTimes++;
        GameObject page = UGUIHelper.AttachWindow(LMMonoSingleton<UGUIHelper>.GetInstance().IxlaRioHistoryPagePrefab);
        // Opening the page clears the new-history flag whether or not the window attaches.
        GamePrefs.SetBoolValue(GamePrefs.HaveNewHistory, false);
        if (page != null)
        {
            UIPointHistoryPage script = page.GetComponent<UIPointHistoryPage>();
            if (script != null)
            {

                script.SendHistoryPage();
            }
        }
    }

    public void SetChatPageInitChat(bool isChat)
    {
        mChatPageIsChat = isChat;
    }

    private void NeetCheckCardMessageBox()
    {
        // GetMeChr is used directly as an index into mGamePlayerList, so a negative value (not
        // seated) leaves the bar unchanged.
        int index = LobbyManager.GetInstance().GetMeChr();
        if (index < 0)
        {
            return;
        }
        long maxvalue = 0;
        // Finds the highest current-round stake among other players still playing; the local
        // player's own stake is excluded.
        for (int i = 0; i < mGamePlayerList.Count; i++)
        {
            if (mGamePlayerList[i].IsPlaying() && i != index)
            {
                if (mGamePlayerList[i].GetTurnChip() > maxvalue)
                    maxvalue = mGamePlayerList[i].GetTurnChip();
            }
        }
        // With no coins left, the operation bar is closed instead of offered.
        if (mGamePlayerList[index].GetMyAllCoin() > 0)
        {
            if (this.mUserBar != null)
            {
                //require check cards to continue ...
                if (mGamePlayerList[index].GetMyAllCoin() + mGamePlayerList[index].GetTurnChip() <= maxvalue)
                {//all-in 跟注
                    mUserBar.OpenOperate(2);
                }
                else if (mGamePlayerList[index].GetTurnChip() < maxvalue)
                {//跟注
                    mUserBar.OpenOperate(1);
                }
                else
                {//过牌
                    mUserBar.OpenOperate(0);
                }
            }
        }
        else
        {
            if (this.mUserBar != null)
            {
                this.mUserBar.CloseOperate();
            }
        }
    }

    /// <summary>
    /// 收集筹码
    /// </summary>
    /// <param name="a_iNum"></param>
    /// <param name="m_GameJackpotNum"></param>
    public void OnOtherBet(long a_iNum, UnityEngine.UI.Text m_GameJackpotNum)
    {
        var camm_GameJackpotNum = m_GameJackpotNum;
        var cams_iNum = a_iNum;
        // The running pot total grows by every bet and feeds the table jackpot text below.
        this.mAllGameChip += a_iNum;
        m_GameJackpotNum.transform.parent.GetComponent<Animator>().enabled = true;
        m_GameJackpotNum.transform.parent.GetComponent<RectTransform>().DOScaleY(1f, 0.4f);
        JettonChipBeginShowChangeBar(a_iNum, m_GameJackpotNum.transform.parent.gameObject, true, 0.1f, false);
        // The bet sound plays from the completion callback of the seat text change, using the text
        // and amount captured when the bet arrived.
        JettonChipTextBeginChange(a_iNum, m_GameJackpotNum, false, true, (text) => {
            BetChipSound(camm_GameJackpotNum, cams_iNum);
        }, 0.5f);
        // The table pot text is driven to the running total, not to this single bet.
        JettonChipTextBeginChange(mAllGameChip, mTableJackPotText, true, false, null, 0.5f);
    }

    public void SetPreSelectIndex(int index)
    {
        this.mPreSelectIndex = index;
    }

    private void OnButtton_BtnBack()
    {
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        if (mBackAnimator != null)
        {
            mBackAnimator.Play("ui_quan", 0, 0);
        }
        GameObject page = UGUIHelper.AttachWindow(LMMonoSingleton<UGUIHelper>.GetInstance().IxlaRioConfirmPagePrefab);
        if (page != null)
        {
            UIPointBackPage script = page.GetComponent<UIPointBackPage>();
            if (script != null)
            {
                script.SendBackPage();
            }
        }
    }

    private void StopResultPlay()
    {
        // Stopping the chip-text coroutine or the PK coroutine partway also calls
        // SetDestoryChip(0) so chips left on the table are dealt with.
        if (this.mChipTextChangeCor != null)
        {
            StopCoroutine(this.mChipTextChangeCor);
            this.mChipTextChangeCor = null;
            this.SetDestoryChip(0);
        }
        if (this.mPkGoTweener != null)
        {
            // Kill(true) completes the DOTween tweens before killing them, so their end state is
            // applied. The text tweener is killed only when the PK object tweener exists.
            this.mPkGoTweener.Kill(true);
            this.mPkTxtTweener.Kill(true);
        }
        if (this.pkCoroutine != null)
        {
            StopCoroutine(this.pkCoroutine);
            this.pkCoroutine = null;
            this.SetDestoryChip(0);
        }
        this.mGameResultControl.Stop();
    }
    private static void OnEmptyCallback()
    {
    }

    internal Texture GetPlayerHead(string pHeadID)
    {
        // An empty or non-numeric id falls back to 0, since TryParse writes 0 on failure, so those
        // players get the first texture.
        int id = 0;
        if (!string.IsNullOrEmpty(pHeadID))
        {
            int.TryParse(pHeadID, out id);
        }
        if (this.m_HeadTextureAry == null)
        {
            return null;
        }
        // An id past the end of the array gives null instead of an exception.
        if (this.m_HeadTextureAry.Length <= id)
        {
            return null;
        }
        return this.m_HeadTextureAry[id];
    }


    private void OnButtton_BtnContectMe()
    {
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        if (mChatAnimator != null)
        {
            mChatAnimator.Play("ui_quan", 0, 0);
        }
        GameObject page = UGUIHelper.AttachWindow(LMMonoSingleton<UGUIHelper>.GetInstance().IxlaRioChatPagePrefab);
        if (page != null)
        {
            UIPointChatPage script = page.GetComponentInChildren<UIPointChatPage>();
            if (script != null)
            {
                // The chat page receives the move-history data and the chat/other mode flag last
                // set through SetChatPageInitChat.
                script.CreatePage(moveHistory, mChatPageIsChat);
            }
        }
    }

    private void MoveHistoryPlayerResult(string playerName, int[] pokerCards, int winType)
    {
        string showText = string.Empty;
        if (pokerCards == null)
        {
            return;
        }

        // For winType 1 the line shows two digit totals. Each card value contributes its units
        // digit plus its tens digit. The first two cards are summed mod 10 and the remaining cards
        // are summed mod 10.
        if (winType == 1)
        {
            int num = 0;
            int num2 = 0;
            if (pokerCards.Length >= 2)
            {
                // Example: cards {23, 45, 61}: (3+2+5+4)%10 = 4 and (1+6)%10 = 7, so the line ends
                // "4/7". With fewer than two cards both stay 0 and it reads "0/0".
                num = (pokerCards[0] % 10 + pokerCards[0] / 10 % 10 + pokerCards[1] % 10 + pokerCards[1] / 10 % 10) % 10;
                for (int i = 2; i < pokerCards.Length; i++)
                {
                    num2 += pokerCards[i] % 10 + pokerCards[i] / 10 % 10;
                }
                num2 = num2 % 10;
            }
            showText = "<color=#ffffff>  " + playerName + " : </color>" + num + "/" + num2;
            SetHistoryText(showText);
        }
        else
        {
            showText = "<color=#ffffff>  " + playerName + " : </color>";

            switch (winType)
            {
                case (int)DominoProto.EN_PlayerLootCardsType.DOMINO_BIG_GROUP:
                    {
                        showText += LocManager.GetInstance().GetText(LocKey.KEY_GAME5_WIN_TYPE_BIG_SERIES);
                        break;
                    }
                case (int)DominoProto.EN_PlayerLootCardsType.DOMINO_TIAN_GONG:
                    {
                        showText += LocManager.GetInstance().GetText(LocKey.KEY_GAME5_WIN_TYPE_SIX_GOD);
                        break;
                    }
                case (int)DominoProto.EN_PlayerLootCardsType.DOMINO_SMALL_GROUP:
                    {
                        showText += LocManager.GetInstance().GetText(LocKey.KEY_GAME5_WIN_TYPE_SMALL_SERIES);
                        break;
                    }
                case (int)DominoProto.EN_PlayerLootCardsType.DOMINO_SHUANG_TIAN:
                    {
                        showText += LocManager.GetInstance().GetText(LocKey.KEY_GAME5_WIN_TYPE_TWIN_SERIES);
                        break;
                    }
                // A winType not listed here still produces a line with only the player name,
                // unless it is DOMINO_NONE.
                default:
                    {
                        break;
                    }
            }
            // DOMINO_NONE adds nothing to the history.
            if (winType != (int)EN_PlayerLootCardsType.DOMINO_NONE)
            {
                SetHistoryText(showText);
            }
        }
    }
    private void ShowMoveHistoryGameStart(int index)
    {
        string text = LocManager.GetInstance().GetText(LocKey.KEY_GAME5_MOVEHISTORY_GAME_START);
        // The localized template's game-number placeholder is replaced, and a newline is added to
        // separate this game's block.
        text = text.Replace(RootForIxlaRio.MOVEHIS_KEY_GAMENUM, index + "");
        text = text + "\n";
        SetHistoryText(text);
    }

    private void EscaapeGameLeaveMessageBoxCB(MessageButtonType buttonState)
    {
        // Preferences are saved whichever button was pressed. Only OK leaves the game.
        GamePrefs.SaveData(GamePrefs.GetCurrentData());
        if (MessageButtonType.OK == buttonState)
        {
            GameManager.GetInstance().CloseFuncPage(EN_FUNC_TYPE.enFunc_DominoPage);
            GameManager.GetInstance().LeaveGame(mGameID);
            GamePrefs.SetBoolValue(GamePrefs.InGame, false);

            // The current game state is recorded as the JSON of a back-to-lobby command, cmd 32,
            // with false passed alongside it.
            string info = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY()
            {
                cmd = 32,
            });
            GA.SetCurrentGameState(info, false);
        }
    }

    public Sprite GetSpriteByCoin(int _iCoin)
    {
        // Values above 5 are clamped to 5, so 7 selects mChipsImage[4]. Callers must pass at least
        // 1. A null slot falls back to the first sprite.
        _iCoin = _iCoin > 5 ? 5 : _iCoin;
        return this.mChipsImage[_iCoin - 1] ?? this.mChipsImage[0];
    }

    private void UpdateGameState()
    {
        // Runs the same three per-frame checks as Update: Escape, jackpot query and check-card
        // countdown.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (mEscapeMessageBox == null)
            {
                EscaapeGameMessageBox();
            }
        }
        if (Time.time > mNextQueryJeackPotTime && !gameObject.name.ToLower().EndsWith("v"))
        {
            mNextQueryJeackPotTime = Time.time + 10f;
            LobbyManager.GetInstance().QueryJeackPot();
        }
        if (mCheckCardEndTime > 0f)
        {
            if (mCheckCardEndTime > Time.realtimeSinceStartup && mCheckCardEndTime - Time.realtimeSinceStartup - mCountSubTime <= mCountAllTime)
            {
                string text = (LocManager.GetInstance().GetText(LocKey.KEY_GAME5_CHECK_CARD_TIME));
                mCheckCardTimeText.text = (text.Replace(RootForIxlaRio.CHECK_CARD_KEY_TIME, Mathf.Ceil(mCheckCardEndTime - Time.realtimeSinceStartup) + ""));
            }
            else
            {
                mCheckCardTimeText.text = (string.Empty);
            }
        }
    }

    internal Texture GetHeadTexture(string pHeadID)
    {
        // Same lookup as GetPlayerHead: empty or unparseable ids map to texture 0, and
        // out-of-range ids give null.
        int id = 0;
        if (!string.IsNullOrEmpty(pHeadID))
        {
            int.TryParse(pHeadID, out id);
        }
        if (this.m_HeadTextureAry == null)
        {
            return null;
        }
        if (this.m_HeadTextureAry.Length <= id)
        {
            return null;
        }
        return this.m_HeadTextureAry[id];
    }
    public void ResizeBg(Text text)
    {
        //0-6个字 长:105 单位:8
        if (text.text.Length > 6)
        {
            text.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(105 + 8 * (text.text.Length - 6), text.transform.parent.GetComponent<RectTransform>().sizeDelta.y);
        }
        else
        {
            text.transform.parent.GetComponent<RectTransform>().sizeDelta = new Vector2(105, text.transform.parent.GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void SetSitDown(bool bSitDown)
    {
        mIsSitDown = bSitDown;
    }
    private string CalculateOtherMoveBetTips(DominoProto.SC_SUBS_NOTICE_BET proctol)
    {
        // Later checks overwrite earlier ones, so the all-in tip wins over the call tip, which
        // wins over the check tip. With none set, the result is an empty string.
        bool bShowCheck = proctol.bShowCheck;
        bool bShowBet = proctol.bShowBet;
        long callValue = proctol.callValue;
        long allinVal = proctol.iAllInVal;
        string displayInfo = string.Empty;
        if (bShowCheck)
        {
            displayInfo = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_TIPS_NOTE_2);
        }
        if (callValue > 0)
        {
            displayInfo = (string.Format((LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_TIPS_NOTE_1)), callValue));
        }
        if (allinVal > 0)
        {
            displayInfo = (string.Format((LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_TIPS_NOTE_0)), allinVal));
        }
        return displayInfo;
    }

    public Sprite GetChipSpriteByCoin(int _iCoin)
    {
        _iCoin = _iCoin > 5 ? 5 : _iCoin;
        return this.mChipsImage[_iCoin - 1] ?? this.mChipsImage[0];
    }

    private void SetHiddenCardChip(int[] bet, int index, bool isAllin)
    {
        // 设定底牌筹码的数量，用于统一收集底牌筹码
        int everyCardChipNum = index / 250;
        // Seats are collected starting after the dealer chair (mZhuangJiaChair) and wrapping round
        // to it, so the dealer is last. Only active players who have not folded count.
        List<int> deskIndex = new List<int>();
        for (int i = this.mZhuangJiaChair + 1; i < this.mGamePlayerList.Count; i++)
        {
            if (this.mGamePlayerList[i].IsActivePlaying() && !this.mGamePlayerList[i].IsFold())
            {
                deskIndex.Add(this.mGamePlayerList[i].GetChairID());
            }
        }
        for (int i = 0; i < this.mZhuangJiaChair + 1; i++)
        {
            if (this.mGamePlayerList[i].IsActivePlaying() && !this.mGamePlayerList[i].IsFold())
            {
                deskIndex.Add(this.mGamePlayerList[i].GetChairID());
            }
        }

        int playerTotalCount = 0;
        int cardLocalIndex = 0;
        int cardPerCount = 3;
        // A normal deal gives each player one card at local slot 3 and arms the countdown with
        // mCountTableTime. All-in deals three cards per player from slot 0, so the total is
        // players × 3.
        if (!isAllin)
        {
            playerTotalCount = deskIndex.Count;
            cardLocalIndex = 3;
            cardPerCount = 1;
            this.mCountAllTime = this.mCountTableTime;
            this.mCountSubTime = 0;
        }
        else
        {
            playerTotalCount = deskIndex.Count * 3;
            cardLocalIndex = 0;
            cardPerCount = 3;
            this.mCountAllTime = 0;
            this.mCountSubTime = 0;
        }

        // The end time allows a quarter second per chip unit from index/250 (integer division),
        // plus 0.5 s, plus the table's check time. Example: index 1000, table time 10: 4/4 + 0.5 +
        // 10 = 11.5 s from now. Update shows the countdown only for the final 10 s.
        this.mCheckCardEndTime = ((float)everyCardChipNum / 4.0f) + 0.5f + this.mCountTableTime + Time.realtimeSinceStartup;
        if (isAllin)
        {
            // For all-in the end time is set negative, so Update skips the countdown entirely.
            mCheckCardEndTime = -1f;
        }

        // Example: 3 players all-in gives 9 cards; with index 1000 (4 units) this passes 9 − 4 =
        // 5.
        int newWeChips = playerTotalCount - everyCardChipNum;

        m_3DController.DealCards(deskIndex.ToArray(), bet, cardLocalIndex, cardPerCount, newWeChips, isAllin);
    }

    public Text GetAllinChipRoot(bool isCapture = false)
    {
        for (int i = 0; i < this.mGame5AllinChipsRoot.Length; i++)
        {
            // The first inactive root marks how many all-in pots are in use.
            if (!this.mGame5AllinChipsRoot[i].activeSelf)
            {
                if (!isCapture)
                {
                    // Without capture, this returns the text of the last active pot, the slot
                    // before the first free one. When no pot is active yet, it still returns text
                    // 0.
                    if (i == 0)
                    {//纠正数组第0个作为绘制起始坐标的准确性，应该作为真正的位置坐标第一个，即逻辑起始位置。如果有1个或多个筹码，则向下偏移，逻辑修正正确。
                        i++;
                    }
                    return this.mGame5AllinChipsText[i - 1];
                }

                // With capture, the free slot is taken: counted, shown, reset to the first chip
                // sprite, with all eight stack images hidden.
                this.mCurChipsCount++;

                this.mGame5AllinChipsRoot[i].SetActive(true);

                this.mGame5AllinChipsRoot[i].transform.Find("Chips").GetComponent<Image>().sprite = mChipsImage[0];
                this.mGame5AllinChipsRoot[i].transform.Find("Chips").gameObject.SetActive(false);
                this.mGame5AllinChipsRoot[i].transform.Find("Chips (1)").gameObject.SetActive(false);
                this.mGame5AllinChipsRoot[i].transform.Find("Chips (2)").gameObject.SetActive(false);
                this.mGame5AllinChipsRoot[i].transform.Find("Chips (3)").gameObject.SetActive(false);
                this.mGame5AllinChipsRoot[i].transform.Find("Chips (4)").gameObject.SetActive(false);
                this.mGame5AllinChipsRoot[i].transform.Find("Chips (5)").gameObject.SetActive(false);
                this.mGame5AllinChipsRoot[i].transform.Find("Chips (6)").gameObject.SetActive(false);
                this.mGame5AllinChipsRoot[i].transform.Find("Chips (7)").gameObject.SetActive(false);

                // The pot starts at zero height. OnOtherBet tweens the Y scale of its text's
                // parent back to 1.
                this.mGame5AllinChipsRoot[i].GetComponent<RectTransform>().localScale = new Vector3(1f, 0f, 1f);

                return this.mGame5AllinChipsText[i];
            }
        }

        // Null means every all-in pot slot is already in use.
        return null;
    }

    private void RefreshChair(int place, int chair)
    {

    }

    private void InitGame()
    {
        // Stores this object as the static instance. Rotation is then limited to the two landscape
        // orientations.
        mInstance = this;
        Screen.orientation = ScreenOrientation.LandscapeLeft;
        Screen.autorotateToPortrait = false;
        Screen.autorotateToLandscapeLeft = true;
        Screen.autorotateToLandscapeRight = true;
        Screen.autorotateToPortraitUpsideDown = false;
    }

    private void ShowMoveHistoryStandUp(string name)
    {
        string text = LocManager.GetInstance().GetText(LocKey.KEY_GAME5_MOVEHISTORY_STANDUP);
        // The localized template's name placeholder is replaced with the standing player's name.
        text = text.Replace(RootForIxlaRio.MOVEHIS_KEY_NAME, name);
        SetHistoryText(text);
    }
    private void OnSC_SUBS_COMP_CARDS_RES(DominoProto.SC_SUBS_COMP_CARDS_RES proctoBase)
    {
        Debug.LogError("====ProcessCompCardsRes==" + (proctoBase.GameResult != null ? proctoBase.GameResult.Length : 0));
        mIsStartPlayResult = true;
        if (proctoBase == null)
        {
            Debug.LogError("1.后台数据错误！！！");
        }

        // The round is marked over before anything else: betting is blocked, other hands are shown
        // and the operation bar and turn countdown are cleared.
        this.mIsGameStart = false;
        SetForbidBetState();
        ShowOtherCards();
        if (this.mUserBar != null)
        {
            this.mUserBar.CloseOperate();
        }
        if (this.mTurnBar != null)
        {
            this.mTurnBar.ClearPlayerCountDown();
        }

        int meIndex = LobbyManager.GetInstance().GetMeChr();
        PotCmpRes[] gameResult = proctoBase.GameResult;
        if (gameResult == null)
        {
            Debug.LogError("2.后台数据错误！！！");
        }

        if (proctoBase.AllPlayerCmpRes != null)
        {
            for (int i = 0; i < proctoBase.AllPlayerCmpRes.Length; i++)
            {
                // Only the local player's entry is used, to set the account's total coins.
                if (proctoBase.AllPlayerCmpRes[i].CharId == meIndex)
                {
                    LoginManager.GetInstance().setAllCoin(proctoBase.AllPlayerCmpRes[i].allPacketJetton);
                }
            }
        }
        if (mTablePKGo != null)
        {
            // The result animation starts only when the PK object exists, after it is hidden. The
            // coroutine handle is kept so StopResultPlay can cancel it.
            this.TablePKGo_Hide();
            pkCoroutine = StartCoroutine(this.PlayGameResult(proctoBase));
        }
    }

    public void JumpBar(long changedValue)
    {
        mToJumpValue = changedValue;
        // Direction is +1 when the target is above the current value and −1 otherwise, including
        // when they are equal.
        long jumpValue = mToJumpValue - mCurJumpValue;
        mJumpSpeed = jumpValue > 0 ? 1 : -1;
        // Any running jump coroutine is stopped first, so only one drives the bar toward the
        // latest target.
        if (mJumpCor != null)
        {
            StopCoroutine(mJumpCor);
        }
        mJumpCor = StartCoroutine(JumpChag());
    }
}
