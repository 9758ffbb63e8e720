/*
 * Drives a five-card joker poker table across two parallel UI layouts: fields without the S suffix
 * and their S-suffixed twins, which most methods update in pairs. Cards are coded as suit*16 +
 * rank (rank 1 to 13), with 66 for the joker, and the code maps them into sprite arrays. Player
 * actions send JSON-built CS_SUBS_GAME_START messages through JokerPokerHandle to game "30", and
 * server replies (gamble choice, GM result, jackpot query) come back into handlers that refresh
 * cards, texts and jackpot counters. MyStart registers the global event handlers, starts jackpot
 * polling and initialises the game. OnDisable unhooks the button listeners that BtnAddListener and
 * SetOdds attach.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using DG.Tweening;

public partial class UIGame30Root : MonoBehaviour
{
    /// <summary>
    /// Shows the jackpot pair on the JokerpotBoun display and stores it in localStart/onlineStart.
    /// The S-layout helpers write the same two fields, so whichever ran last decides what
    /// SendJockpot replays.
    /// </summary>
    private void Send5Joken(int local, int online)
    {
        JokerpotBoun.SetOnlineJackpotScore(online);
        JokerpotBoun.SetLocalJackpotScore(local);
        localStart = local;
        onlineStart = online;
    }
    /// <summary>
    /// Toggles the "Button" child on each of the five non-S card slots; fiveHold needs at least
    /// five entries.
    /// </summary>
    void ChangeCards(bool _isActive)
    {
        for (int i = 0; i < 5; i++)
        {
            fiveHold[i].transform.Find("Button").gameObject.SetActive(_isActive);
        }
    }
    /// <summary>
    /// Handler for GameRoomRevert, registered in MyStart. It reads the cached room-enter body and
    /// parses its private table JSON. It skips the refresh only when this is a reconnect whose
    /// logicSeq is nonzero and equals mLogicSeq, meaning the view already shows that table state. A
    /// logicSeq of 0 never matches, so it always forces a full refresh.
    /// </summary>
    private void ReConnectRefresh(int a, object b)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body _entermsg = LobbyManager.GetInstance().GetRoomEnterBody();
        if (_entermsg == null)
        {
            return;
        }
        ClientProto.FixRoomInfo roomInfo = _entermsg.roomInfo;
        JokerPokerProto.TableInfo tableInfo = JsonUtility.FromJson<JokerPokerProto.TableInfo>(roomInfo.fixRoomPrivate);
        //检测当前TableInfo的logicSeq是否一致才跳转
        if (_entermsg.isReconnect && tableInfo.logicSeq != 0 && tableInfo.logicSeq == mLogicSeq)
        {
            return;
        }
        // Order of the refresh: silence effects still playing, request fresh jackpot values, then
        // rebuild the table view.
        Debug.Log("断线重连");
        //清空音效
        SoundManager.GetInstance().StopAllSE();
        //发送jockport的协议
        QueryJockport();
        ReConnecRefresh();

    }
    //send 测试
    private void SenToDoubleEvent()
    {
        // Plays the click effect and sends the current win amount under sub-command 14.
        // GetSelectGamble and SendSelectGamble build the same message but use sub-command 12.
        LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(LocSEType.FivePoker_CLICK);
        JokerPokerProto.CS_SUBS_GAME_START _cs_info = new JokerPokerProto.CS_SUBS_GAME_START();
        // iBet is an int, so the win amount is narrowed by the explicit cast.
        _cs_info.iBet = (int)myWinCoin;
        Debug.Log("进入GAMBLE 发送的钱为:" + myWinCoin);
        string sendMsg = JsonUtility.ToJson(_cs_info);
        JokerPokerHandle.Send("30", 14, sendMsg);
    }
    /// <summary>
    /// Passing true shows the card back over each of the five non-S slots, and false reveals the
    /// faces.
    /// </summary>
    void ShowFiveCards(bool isa)
    {
        for (int i = 0; i < 5; i++)
        {
            fiveHold[i].transform.Find("Card_back").gameObject.SetActive(isa);
        }
    }
    /// <summary>
    /// Only swaps the "Image_Local" sprite on BigBounsS: type 1 takes bounsRew[1], type 2 takes
    /// bounsRew[0], and any other type is just logged.
    /// </summary>
    private void ShowBigBouns(int _bignyType, long _bounsCoin, int _localBig, int _onlineBig)
    {
        switch (_bignyType)
        {
            case 1:
                BigBounsS.transform.Find("Image_Local").GetComponent<Image>().sprite = bounsRew[1];
                break;
            case 2:
                BigBounsS.transform.Find("Image_Local").GetComponent<Image>().sprite = bounsRew[0];
                break;
            default:
                Debug.Log("当前奖励没有任何触发大奖 奖励类型为 " + _bignyType);
                break;
        }
    }
    /// <summary>
    /// Appends a picked card from the debug picker (card numbers 1 to 53) to sendCard, but only
    /// while fewer than five are chosen. It then redraws every chosen card. A sixth pick therefore
    /// changes nothing except the redraw.
    /// </summary>
    private void GenerateCard(int cardStr)
    {
        if (sendCard.Count < 5)
        {
            if (cardStr == 53)
            {
                sendCard.Add(66);
            }
            else
            {
                // Turns card number n into suit*16 + rank. For example, 14 gives 13/13 = 1, so 16
                // + 14%13 = 17. 13 gives 0 + 13 = 13, because multiples of 13 map to rank 13
                // rather than 0.
                int num = (cardStr - 1) / 13 * 16 + (cardStr % 13 == 0 ? 13 : cardStr % 13);
                sendCard.Add(num);
            }
        }
        string tesetSendCard = null;
        for (int i = 0; i < sendCard.Count; i++)
        {
            if (sendCard[i] == 66)
            {
                clickCard[i].sprite = smlCard[52];
            }
            else
            {
                // Inverse mapping into the 53-entry small-card sprites: 17 gives 1*13 + 1 - 1 =
                // 13, which is the card's original number minus one. The joker (66) uses the extra
                // sprite at 52.
                clickCard[i].sprite = smlCard[sendCard[i] / 16 * 13 + sendCard[i] % 16 - 1];
            }
            tesetSendCard = tesetSendCard + " " + sendCard[i];
        }
        sendTxt.text = "Send : /n" + tesetSendCard;
    }
    /// <summary>
    /// 显示中奖动画
    /// </summary>
    void ShowbigBouns(int _winType, long _winCoin, long _localCoin, long _onlineCoin)
    {
        // The money target is set before the switch, so the win is credited even when the type
        // falls to the default branch.
        SetCurMoney(myMoney + _winCoin, textMoney);
        //中奖的钱数需要单独播放一个tween动画
        Debug.Log("当前触发大奖的钱数为:+" + _winCoin);
        Debug.Log("当前我的钱为: " + myMoney);
        // Type 1 and type 2 differ only in the sound effect. Both start the win-number coroutine
        // on both win panels with the same string.
        switch (_winType)
        {
            case 1:
                //合同big large
                LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(LocSEType.FivePoker_Fulsh);
                StartCoroutine(winBigBouns.SetWinNumber(_winCoin.ToString()));
                //竖版
                StartCoroutine(winBigBounsS.SetWinNumber(_winCoin.ToString()));
                break;
            case 2:
                //合同big
                LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(LocSEType.FivePoker_Bouns);
                StartCoroutine(winBigBouns.SetWinNumber(_winCoin.ToString()));
                StartCoroutine(winBigBounsS.SetWinNumber(_winCoin.ToString()));
                break;
            default:
                Debug.Log("当前奖励没有任何触发大奖 奖励类型为 " + _winType);
                break;
        }
    }

    /// <summary>
    /// Marks held cards. holdPoint[i] drives slot fiveHold[i], and myPoint lists the held values. A
    /// match raises the slot to y = -15 and enables its background image. A card that reaches the
    /// last myPoint entry without a match is lowered to -26 and greyed, but only when holdPoint has
    /// fewer than six entries. An empty myPoint leaves every slot untouched.
    /// </summary>
    void SetCardPoint(int[] holdPoint, int[] myPoint)
    {
        for (int i = 0; i < holdPoint.Length; i++)
        {
            for (int j = 0; j < myPoint.Length; j++)
            {
                if (holdPoint[i] == myPoint[j])
                {
                    fiveHold[i].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(fiveHold[i].transform.GetComponent<RectTransform>().anchoredPosition.x, -15);//15
                    fiveHold[i].GetComponent<Image>().enabled = true;
                    break;
                }
                else if (j == myPoint.Length - 1 && holdPoint.Length < 6)
                {
                    // Grey 0.57 on RGB with full alpha dims the face. ReGames later resets
                    // position and background but does not touch this colour.
                    fiveHold[i].transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(fiveHold[i].transform.GetComponent<RectTransform>().anchoredPosition.x, -26f);
                    fiveHold[i].transform.Find("poker").GetComponent<Image>().color = new Color(0.57f, 0.57f, 0.57f, 1f);
                }
            }
        }
    }
    /// <summary>
    /// Joins every part but the last with no separator, then appends ": " and name. For example,
    /// ["Full","House","x"] with name "10" becomes "FullHouse: 10". A single-element array shows
    /// just name, and an empty array gives ": " + name.
    /// </summary>
    void ConvertString(string[] convertInfo, Text convertText, string name)
    {
        if (convertInfo.Length != 1)
        {
            convertText.text = string.Empty;
            for (int j = 0; j < (convertInfo.Length - 1); j++)
            {
                convertText.text += convertInfo[j];
            }
            convertText.text = convertText.text + ": " + name;
        }
        else
        {
            convertText.text = name;
        }
    }
    /// <summary>
    /// Odds-list callback: num indexes betArry. It shows the chosen odds on both layouts and sets
    /// openOdd before calling OpenOddMusic.
    /// </summary>
    void BetSelect(int num)
    {
        LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(LocSEType.FivePoker_GAME_coinend);
        myOdds = betArry[num];

        changeOdds.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        changeOddsS.transform.parent.Find("TextNum").GetComponent<Text>().text = myOdds.ToString();
        openOdd = true;
        OpenOddMusic();
    }
    /// <summary>
    /// 刷新赔率
    /// </summary>
    void RefreshOdd()
    {
        // Writes each payout as Ratio[i] * myOdds into both layouts' "num" labels. For example, a
        // ratio of 50 at odds 20 shows 1000. Both cardTypeOdds arrays need at least Ratio.Length
        // entries.
        for (int i = 0; i < Ratio.Length; i++)
        {
            SetNumberCount((Ratio[i] * myOdds), cardTypeOdds[i].transform.Find("num").GetComponent<Text>(), false, true);
            SetNumberCount((Ratio[i] * myOdds), cardTypeOddsS[i].transform.Find("num").GetComponent<Text>(), false, true);
        }
    }
    /// <summary>
    /// Resets the debug send/receive panel: shows it, clears the pending sendCard list, hides the
    /// win label and puts the placeholder circles back in all five send and receive slots.
    /// </summary>
    private void ReGgame()
    {
        testObj.SetActive(true);
        sendTxt.text = "Send : ";
        reciveTxt.text = "RECIVE : /n";
        cardTypeTxt.text = "CardType : /n";
        sendCard.Clear();
        winCardType.SetActive(false);
        for (int i = 0; i < 5; i++)
        {
            clickCard[i].sprite = btnCirlImag[0];
            reciveCard[i].sprite = btnCirlImag[1];
        }
    }
    /// <summary>
    /// Updates myGambleCount and forwards the result only while a gamble window object exists;
    /// otherwise the reply is ignored.
    /// </summary>
    void ReGambleSelectResult(JokerPokerProto.SC_SUBS_GAMBLE_SELECT resultInfo)
    {
        Debug.Log("接收Gamble选择的结果+++++++++++++");
        if (mGamble != null)
        {
            UIGame30Gamble uiGamble = mGamble.GetComponent<UIGame30Gamble>();
            myGambleCount = resultInfo.GambleAmount;
            uiGamble.SetGambleSelectResult(resultInfo);
        }

    }
    /// <summary>
    /// Always closes the waiting UI. Only on RER_TimeOut does it reopen the lobby and joker-room
    /// UIs, force the client out of room "30" and send the back-to-lobby command. Other reasons end
    /// after closing the waiting UI.
    /// </summary>
    void StrartGame(RoomExitReason _reason)
    {
        UIManager.CloseUI(UIManager.WaitingUI);

        if (_reason == RoomExitReason.RER_TimeOut)
        {
            UIManager.OpenUI(UIManager.LobbyUI, false);

            UIManager.OpenUI(UIManager.JokerRoomUI, false).SendMessage("Initialize", JokerPokerHandle.GameId);
            LobbyManager.GetInstance().ForceSkipOutRoom("30");

            // Command 32 is the back-to-lobby request, sent as JSON through the general game
            // network manager rather than JokerPokerHandle.
            string exitRoomJson = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY
            {
                cmd = 32
            });

            __GameNetManager.SendMsg(exitRoomJson, false);
            return;
        }
    }

    /// <summary>
    /// Shows the server's GM result cards in the receive slots using the same sprite mapping as
    /// GenerateCard. keyCardList must not be longer than reciveCard. It also clears the pending
    /// send list so a new hand can be composed.
    /// </summary>
    void ReGambleShow(JokerPokerProto.SC_SUBS_GM_MESSAGE resultInfo)
    {
        Debug.Log("接收GM的结果+++++++++++++");
        string s = null;
        for (int i = 0; i < resultInfo.keyCardList.Length; i++)
        {
            s = s + " " + resultInfo.keyCardList[i];
            if (resultInfo.keyCardList[i] == 66)
            {
                reciveCard[i].sprite = smlCard[52];
            }
            else
            {
                reciveCard[i].sprite = smlCard[resultInfo.keyCardList[i] / 16 * 13 + resultInfo.keyCardList[i] % 16 - 1];
            }
        }
        // cardType indexes txtType directly, so it must stay within that sprite array.
        winCardType.transform.Find("WIN").GetComponent<Image>().sprite = txtType[resultInfo.cardType];
        winCardType.SetActive(true);
        sendCard.Clear();


        reciveTxt.text = "RECIVE : /n" + s;
        cardTypeTxt.text = "CardType : /n" + resultInfo.cardType.ToString();
    }
    /// <summary>
    /// Same as RefreshJackpotScoreS: shows the pair on the S jackpot display and stores it as
    /// localStart/onlineStart.
    /// </summary>
    void SetLcaleAndRemoteJockport(int local, int online)
    {
        JokerpotBounS.SetOnlineJackpotScore(online);
        JokerpotBounS.SetLocalJackpotScore(local);
        localStart = local;
        onlineStart = online;
    }
    /// <summary>
    /// 测试刷新余额
    /// </summary>
    /// <param name="a"></param>
    public void BeforeCountNumber(long a)
    {
        // Stops and forgets every running count-up tween before setting the balance directly, then
        // writes the same formatted value to both layouts. BeforeGambleCountNumber does exactly
        // the same.
        if (mCountJumpTweenLst != null)
        {
            mCountJumpTweenLst.ForEach(KillTween);
            mCountJumpTweenLst.Clear();
        }
        myMoney = a;
        Debug.Log("gamble结束 我的钱为" + a);
        textMoney.text = NumberFormat.CoinFormat(myMoney);
        textMoneyS.text = NumberFormat.CoinFormat(myMoney);
    }
    /// <summary>
    /// Lobby button handler. While a hand is being dealt (Gaming plus STATE.DEAL), it only shows
    /// the localized "can't leave" tip and stays. Otherwise it closes the gamble UI, resets the
    /// cards and asks to return to the lobby, in that order.
    /// </summary>
    void ReGgameSelf()
    {
        //结束游戏的时候需要判断当前的所得的金额
        if (mGameState == GameState.Gaming && state == STATE.DEAL)
        {
            GameObject _uitip = UIManager.OpenUI(UIManager.GetTipsUI(), false);
            if (_uitip != null)
            {
                UITipsPage _window = _uitip.GetComponent<UITipsPage>();
                if (_window != null)
                {
                    string content = LocManager.GetInstance().GetText(LocKey.KEY_GAME5POKER_BACKTITLE);
                    _window.OpenTipsPage(content, 1.0f);

                }
            }
            return;
        }
        LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(LocSEType.FivePoker_GAME_OUT);
        UIManager.CloseUI(UIManager.Game30GambleUI);
        ReGames();
        SendBackLobby();
    }
    /// <summary>
    /// 返回gamble结束的钱数目
    /// </summary>
    /// <param name="a"></param>
    public void BeforeGambleCountNumber(long a)
    {
        // Called with the balance after a gamble ends; identical to BeforeCountNumber.
        if (mCountJumpTweenLst != null)
        {
            mCountJumpTweenLst.ForEach(KillTween);
            mCountJumpTweenLst.Clear();
        }
        myMoney = a;
        Debug.Log("gamble结束 我的钱为" + a);
        textMoney.text = NumberFormat.CoinFormat(myMoney);
        textMoneyS.text = NumberFormat.CoinFormat(myMoney);
    }
    /// <summary>
    /// Clears the held-card list and returns all five non-S slots to the lowered y = -26 with the
    /// hold marker and background hidden, undoing SetCardPoint's raise.
    /// </summary>
    void ReGames()
    {
        myCard.Clear();
        for (int i = 0; i < 5; i++)
        {
            fiveHold[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(fiveHold[i].GetComponent<RectTransform>().anchoredPosition.x, -26f);
            fiveHold[i].transform.Find("ImageC").gameObject.SetActive(false);
            fiveHold[i].GetComponent<Image>().enabled = false;
        }
    }
    /// <summary>
    /// Gamble button handler: sends the current win under sub-command 12 to enter the gamble round.
    /// </summary>
    void GetSelectGamble()
    {
        LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(LocSEType.FivePoker_CLICK);
        JokerPokerProto.CS_SUBS_GAME_START _cs_info = new JokerPokerProto.CS_SUBS_GAME_START();
        _cs_info.iBet = (int)myWinCoin;
        Debug.Log("进入GAMBLE 发送的钱为:" + myWinCoin);
        string sendMsg = JsonUtility.ToJson(_cs_info);
        JokerPokerHandle.Send("30", 12, sendMsg);
    }
    /// <summary>
    /// Same reconnect check and refresh as ReConnectRefresh; skipped when a reconnect reports a
    /// nonzero logicSeq equal to mLogicSeq.
    /// </summary>
    private void ReConnectRefreshS(int a, object b)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body _entermsg = LobbyManager.GetInstance().GetRoomEnterBody();
        if (_entermsg == null)
        {
            return;
        }
        ClientProto.FixRoomInfo roomInfo = _entermsg.roomInfo;
        JokerPokerProto.TableInfo tableInfo = JsonUtility.FromJson<JokerPokerProto.TableInfo>(roomInfo.fixRoomPrivate);
        if (_entermsg.isReconnect && tableInfo.logicSeq != 0 && tableInfo.logicSeq == mLogicSeq)
        {
            return;
        }
        Debug.Log("断线重连");
        SoundManager.GetInstance().StopAllSE();
        QueryJockport();
        ReConnecRefresh();
    }
    /// <summary>
    /// Shows the jackpot pair on the S display and stores it for SendJockpot to replay.
    /// </summary>
    private void RefreshJackpotScoreS(int local, int online)
    {
        JokerpotBounS.SetOnlineJackpotScore(online);
        JokerpotBounS.SetLocalJackpotScore(local);
        localStart = local;
        onlineStart = online;
    }
    /// <summary>
    /// S-layout twin of ShowFiveCards: true shows the card backs.
    /// </summary>
    void ShowFiveCardsS(bool isa)
    {
        for (int i = 0; i < 5; i++)
        {
            fiveHoldS[i].transform.Find("Card_back").gameObject.SetActive(isa);
        }
    }
    /// <summary>
    /// Removes the send-list card at a slot index from a debug slot click. An index past the list's
    /// end removes nothing but still redraws. Every one of the five slots is redrawn, so slots
    /// after a removal shift left and emptied ones get the placeholder.
    /// </summary>
    private void DeleteCard(int index)
    {
        if (sendCard.Count == 0)
        {
            return;
        }
        if (sendCard.Count > index)
        {
            sendCard.RemoveAt(index);
        }
        string tesetSendCard = null;
        for (int i = 0; i < 5; i++)
        {
            if (i < sendCard.Count)
            {
                if (sendCard[i] == 66)
                {
                    clickCard[i].sprite = smlCard[52];
                }
                else
                {
                    clickCard[i].sprite = smlCard[sendCard[i] / 16 * 13 + sendCard[i] % 16 - 1];
                }
                tesetSendCard = tesetSendCard + " " + sendCard[i];
            }
            else
            {
                clickCard[i].sprite = btnCirlImag[0];
            }
        }
        sendTxt.text = "Send : /n" + tesetSendCard;
    }
    /// <summary>
    /// Entry point of a session. It starts sound, registers the game-message, room-exit and
    /// reconnect handlers, requests the jackpot, refreshes the table, starts polling and calls
    /// InitGame last.
    /// </summary>
    public void MyStart()
    {
        IsPlayBGEffectSound = true;
        LMMonoSingleton<SoundManager>.GetInstance().ChangeBGM(LocSEType.FivePoker_BG);
        LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(LocSEType.FivePoker_GAME_IN);
        GlobalEventNotify.GetInstance().AddEvent(EventType.JokerGameMessage, OnRecvGameMessage);
        GlobalEventNotify.GetInstance().AddEvent(EventType.JokerRoomExit, OnRoomExit);
        GlobalEventNotify.GetInstance().AddEvent(EventType.GameRoomRevert, ReConnectRefresh);
        QueryJockport();
        ReConnecRefresh();
        // Calls SendJokerpotScore by name every 10 seconds, first after 10 seconds, until
        // cancelled.
        InvokeRepeating("SendJokerpotScore", 10f, 10f);
        InitGame();
    }
    /// <summary>
    /// Sends the current win under sub-command 12, the same message as GetSelectGamble.
    /// </summary>
    void SendSelectGamble()
    {
        LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(LocSEType.FivePoker_CLICK);
        JokerPokerProto.CS_SUBS_GAME_START _cs_info = new JokerPokerProto.CS_SUBS_GAME_START();
        _cs_info.iBet = (int)myWinCoin;
        Debug.Log("进入GAMBLE 发送的钱为:" + myWinCoin);
        string sendMsg = JsonUtility.ToJson(_cs_info);
        JokerPokerHandle.Send("30", 12, sendMsg);
    }
    /// <summary>
    /// 返回逻辑序号
    /// </summary>
    /// <returns></returns>
    public int GetLogicSeq()
    {
        // Exposes the sequence number that the reconnect handlers compare against the server's
        // table logicSeq.
        return mLogicSeq;
    }
    /// <summary>
    /// Wires both layouts' buttons to the same handlers so either layout triggers identical logic.
    /// It also wires the debug card picker and send panel.
    /// </summary>
    void BtnAddListener()
    {
        //add listener 
        lobby.onClick.AddListener(ReGgameSelf);
        cashier.onClick.AddListener(OpenCashier);
        dealOrDrw.onClick.AddListener(DealOrDraw);
        btnGmable.onClick.AddListener(GetSelectGamble);
        saveBtn.onClick.AddListener(SendSaveEvent);
        openRule.onClick.AddListener(OpenRuleEvent);
        openBtnMusic.onClick.AddListener(OpenBtnMusicEvent);
        refreshCoin.onClick.AddListener(CoinTotestFunction);

        //横版的按钮方法
        lobbyS.onClick.AddListener(ReGgameSelf);
        cashierS.onClick.AddListener(OpenCashier);
        dealOrDrwS.onClick.AddListener(DealOrDraw);
        btnGmableS.onClick.AddListener(GetSelectGamble);
        saveBtnS.onClick.AddListener(SendSaveEvent);

        openRuleS.onClick.AddListener(OpenRuleEvent);
        openBtnMusicS.onClick.AddListener(OpenBtnMusicEvent);
        refreshCoinS.onClick.AddListener(CoinTotestFunction);

        for (int i = 0; i < cardArry.Length; i++)
        {
            // The loop variable is copied because a C# for variable is shared by every lambda.
            // Picker button i sends card number i + 1, which is 1-based as GenerateCard expects.
            int num = i + 1;
            cardArry[i].GetComponent<Button>().onClick.AddListener(() =>
            {
                GenerateCard(num);
            });
        }
        for (int i = 0; i < 5; i++)
        {
            // Each send slot captures its own 0-based index for DeleteCard.
            int num = i;
            clickCard[i].GetComponent<Button>().onClick.AddListener(() =>
            {
                DeleteCard(num);
            });
        }
        send.onClick.AddListener(Testsend);
        openBtn.onClick.AddListener(ReGgame);
        emptyBtn.onClick.AddListener(ReGgame);
        closeBtn.onClick.AddListener(CloseTestWindow);
    }
    /// <summary>
    /// Kills the given DOTween tween.
    /// </summary>
    static void StopTween(Tween T)
    {
        T.Kill();
    }
    /// <summary>
    /// Removes the named-method listeners one by one. Buttons that got lambdas cannot be removed by
    /// reference, so they are cleared with RemoveAllListeners.
    /// </summary>
    private void OnDisable()
    {
        //remove listener     
        lobby.onClick.RemoveListener(ReGgameSelf);
        cashier.onClick.RemoveListener(OpenCashier);
        dealOrDrw.onClick.RemoveListener(DealOrDraw);
        btnGmable.onClick.RemoveListener(GetSelectGamble);
        saveBtn.onClick.RemoveListener(SendSaveEvent);
        // Odds buttons built by SetOdds carry lambda listeners, so every listener on each child of
        // oddsContainer is dropped.
        for (int i = 0; i < oddsContainer.transform.childCount; i++)
        {
            oddsContainer.transform.GetChild(i).GetComponent<Button>().onClick.RemoveAllListeners();
        }
        openBtnMusic.onClick.RemoveListener(OpenBtnMusicEvent);
        refreshCoin.onClick.RemoveListener(CoinTotestFunction);
        openRule.onClick.RemoveListener(OpenRuleEvent);

        //横版
        lobbyS.onClick.RemoveListener(ReGgameSelf);
        openRuleS.onClick.RemoveListener(OpenRuleEvent);
        cashierS.onClick.RemoveListener(OpenCashier);
        dealOrDrwS.onClick.RemoveListener(DealOrDraw);
        btnGmableS.onClick.RemoveListener(GetSelectGamble);
        saveBtnS.onClick.RemoveListener(SendSaveEvent);
        openBtnMusicS.onClick.RemoveListener(OpenBtnMusicEvent);
        refreshCoinS.onClick.RemoveListener(CoinTotestFunction);

        // Picker and slot buttons also carry lambdas from BtnAddListener and are cleared the same
        // way.
        for (int i = 0; i < cardArry.Length; i++)
        {
            cardArry[i].GetComponent<Button>().onClick.RemoveAllListeners();
        }

        for (int i = 0; i < 5; i++)
        {
            clickCard[i].GetComponent<Button>().onClick.RemoveAllListeners();
        }

        send.onClick.RemoveListener(Testsend);
        openBtn.onClick.RemoveListener(ReGgame);
        closeBtn.onClick.RemoveListener(CloseTestWindow);
        emptyBtn.onClick.RemoveListener(ReGgame);
    }
    /// <summary>
    /// Re-applies the last stored jackpot values to the S display without a server round trip.
    /// </summary>
    private void SendJockpot()
    {
        RefreshJackpotScoreS(localStart, onlineStart);
    }
    /// <summary>
    /// Hides the odds selection list.
    /// </summary>
    private void OddsButton()
    {
        oddsScroll.SetActive(false);
    }
    /// <summary>
    /// Jackpot query reply: casts both scores to int and pushes them to both layouts. The second
    /// call leaves its values in localStart/onlineStart.
    /// </summary>
    void UpFiveCard(JokerPokerProto.SC_SUBS_QUERY_JACKPOT resultInfo)
    {
        Debug.Log("接收到刷新jokerpot的协议");
        Send5Joken((int)resultInfo.localJackpotScore, (int)resultInfo.onlineJackpotScore);
        RefreshJackpotScoreS((int)resultInfo.localJackpotScore, (int)resultInfo.onlineJackpotScore);
    }
    /// <summary>
    /// S-layout twin of ReGames. It also clears the shared myCard list.
    /// </summary>
    void ReGamesS()
    {
        myCard.Clear();
        for (int i = 0; i < 5; i++)
        {
            fiveHoldS[i].GetComponent<RectTransform>().anchoredPosition = new Vector2(fiveHoldS[i].GetComponent<RectTransform>().anchoredPosition.x, -26f);
            fiveHoldS[i].transform.Find("ImageC").gameObject.SetActive(false);
            fiveHoldS[i].GetComponent<Image>().enabled = false;
        }
    }
    /// <summary>
    /// Integer division of a total by curRoomType: 250 with curRoomType 100 gives 2, and the
    /// remainder is dropped. A zero curRoomType throws DivideByZeroException.
    /// </summary>
    long GetCardValue(long times)
    {
        long sum = 0;
        sum = times / curRoomType;
        return sum;
    }
    /// <summary>
    /// 这里的播放牌型音效 
    /// </summary>
    /// <param name="index"></param>
    internal void PlayCardTypeSE(int index)
    {
        // Index 0 means no hand result yet. Only types 8 to 12 have clips, and any other index
        // plays nothing.
        if (index == 0) return; //还没有结果
        Debug.Log("当前游戏类型为：" + index);
        switch (index)
        {
            //四条牌型
            case 8:
                PlayAudio(m4kAudioClip);
                break;
            case 10:
                PlayAudio(m5kAudioClip);
                break;
            case 9:
                PlayAudio(mStrFlushAudioClip);
                break;
            case 11:
                PlayAudio(mRoyalFlushAudioClip);
                break;
            case 12:
                PlayAudio(mHappyRoyalAudioClip);
                break;
        }
    }
    /// <summary>
    /// Same flow as ShowbigBouns: credits the balance target first, then plays the per-type sound
    /// and starts the win number on both panels.
    /// </summary>
    void ShowbigBounsS(int index, long winCoin, long resultInfo, long a)
    {
        SetCurMoney(myMoney + winCoin, textMoney);
        Debug.Log("当前触发大奖的钱数为:+" + winCoin);
        Debug.Log("当前我的钱为: " + myMoney);
        switch (index)
        {
            case 1:
                //合同big large
                LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(LocSEType.FivePoker_Fulsh);
                StartCoroutine(winBigBouns.SetWinNumber(winCoin.ToString()));
                //竖版
                StartCoroutine(winBigBounsS.SetWinNumber(winCoin.ToString()));
                break;
            case 2:
                //合同big
                LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(LocSEType.FivePoker_Bouns);
                StartCoroutine(winBigBouns.SetWinNumber(winCoin.ToString()));
                StartCoroutine(winBigBounsS.SetWinNumber(winCoin.ToString()));
                break;
            default:
                Debug.Log("当前奖励没有任何触发大奖 奖励类型为 " + index);
                break;
        }
    }
    /// <summary>
    /// Sets face sprites for the five non-S slots from server cards, skipping every slot whose
    /// index is in myCard so held cards keep their face. A null array is ignored, and otherwise it
    /// needs at least five entries.
    /// </summary>
    void FiftCards(int[] tempCard)
    {

        if (tempCard == null) return;
        for (int i = 0; i < 5; i++)
        {
            if (!myCard.Contains(i))
            {
                if (tempCard[i] == 66)
                {
                    Debug.Log("是大王派");
                    fiveHold[i].transform.Find("poker").GetComponent<Image>().sprite = bigCard[53];
                }
                else
                {
                    // The big-card index is suit*13 + rank with no offset: 17 gives 1*13 + 1 = 14,
                    // and the joker uses 53.
                    fiveHold[i].transform.Find("poker").GetComponent<Image>().sprite = bigCard[tempCard[i] / 16 * 13 + tempCard[i] % 16 - 0];
                }

            }
        }
    }
    /// <summary>
    /// 发送保存钱币的协议
    /// </summary>
    void SendSaveEvent()
    {
        // Save button handler: sends the current win amount under sub-command 17.
        LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(LocSEType.FivePoker_CLICK);
        JokerPokerProto.CS_SUBS_GAME_START _cs_info = new JokerPokerProto.CS_SUBS_GAME_START();
        _cs_info.iBet = (int)myWinCoin;
        Debug.Log("发送保存钱币的消息:" + myWinCoin);
        string sendMsg = JsonUtility.ToJson(_cs_info);
        JokerPokerHandle.Send("30", 17, sendMsg);
    }
    /// <summary>
    /// Builds one odds button per betArry entry in both layouts, named and labelled with the bet
    /// value. Each one calls BetSelect with its own captured index.
    /// </summary>
    void SetOdds()
    {
        for (int i = 0; i < betArry.Count; i++)
        {
            int index = i;
            GameObject tp = GameObject.Instantiate(betOddsPerfbe);
            GameObject tpS = GameObject.Instantiate(betOddsPerfbeS);

            tp.transform.SetParent(oddsContainer.transform);
            tp.transform.localPosition = new Vector3(0, 0, 0);
            // Z scale 0 keeps the UI element flat; positions start at the container's origin.
            tp.transform.localScale = new Vector3(1, 1, 0);

            tp.SetActive(true);
            tp.transform.Find("Text").GetComponent<Text>().text = betArry[i].ToString();
            tp.name = betArry[i].ToString();
            //竖版们赋值
            tpS.transform.SetParent(oddsContainerS.transform);
            tpS.transform.localPosition = new Vector3(0, 0, 0);
            tpS.transform.localScale = new Vector3(1, 1, 0);

            tpS.SetActive(true);
            tpS.transform.Find("Text").GetComponent<Text>().text = betArry[i].ToString();
            tpS.name = betArry[i].ToString();

            tp.GetComponent<Button>().onClick.AddListener(() =>
            {
                BetSelect(index);
            });

            tpS.GetComponent<Button>().onClick.AddListener(() =>
            {
                BetSelect(index);
            });

            // Even rows get a faint white tint (alpha 0.1), striping the list on both layouts.
            if (i % 2 == 0)
            {
                tp.GetComponent<Image>().color = new Color(1, 1, 1, 0.1f);
                tpS.GetComponent<Image>().color = new Color(1, 1, 1, 0.1f);
                //竖版赋值
                tp.GetComponent<Image>().color = new Color(1, 1, 1, 0.1f);
                tpS.GetComponent<Image>().color = new Color(1, 1, 1, 0.1f);
            }
        }
    }

    /// <summary>
    /// Runs RefreshCurMoney every frame.
    /// </summary>
    void Update()
    {
        RefreshCurMoney();
    }
}
