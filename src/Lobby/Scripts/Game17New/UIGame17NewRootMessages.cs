/*
 * Handles the server side of a slot-style game room whose reels, free game, dragon pick, jackpot
 * and gamble stages are driven by JSON sub-messages. On room entry, ReloadGameInfo reads the table
 * snapshot, resets local flags, rebuilds the UI and restores the player's stage scene. It then
 * replays the server's last sub-message through HandleMessageRevce, which forwards it to
 * OnBroadCastMessage. Outgoing requests for bet change, gamble suit, auto times and balance
 * refresh are serialized to JSON and sent with a numeric sub-command, and most of them then
 * advance the local command sequence. Shared fields such as _bIsMyPlayNow, _iBetCount, _roomType
 * and the auto flags are written here and read by every button refresh, so they must be set before
 * the UI is refreshed.
 */
using UnityEngine;
using ClientProto;
using Dragons5Proto;
using System;

namespace Game17New
{
internal sealed partial class UIGame17NewRoot : MonoBehaviour
{
    /// <summary>
    /// 重置上一条消息
    /// </summary>
    /// <param name="param"></param>
    private void HandleMessageRevce(string param)
    {
        // A null or empty snapshot means there is no pending message to replay, so nothing is
        // parsed.
        if (String.IsNullOrEmpty(param))
        {
            return;
        }

        // The envelope is parsed outside the try block. Only failures while parsing the body or
        // handling a case are caught and logged below.
        SC_CMD_GAME_MESSAGE message = JsonUtility.FromJson<SC_CMD_GAME_MESSAGE>(param);
        // A message for a different game id is ignored.
        if (message.gameid.CompareTo(GameId) != 0)
        {
            return;
        }
        try
        {
            
            // This holds exactly one typed payload, chosen by subCMD. It is passed to
            // OnBroadCastMessage with the second argument true.
            Variable_ForServerReconnect varibles = new Variable_ForServerReconnect();
            varibles.subCMD = message.subcmd;
            // Cases that set this to false, or that return early, keep the message from reaching
            // OnBroadCastMessage.
            bool parseMessage = true;
            switch ((PT_SUB)message.subcmd)
            {
                case PT_SUB.SUBS_GAME_START:
                    {
                        varibles.BroadGameMessage = JsonUtility.FromJson<SC_SUBS_GAME_START>(message.body.privatedata);
                        // When the spin triggered neither a jackpot nor the small game, the
                        // pay-line info is cleared before the message is replayed.
                        if (!varibles.BroadGameMessage.bHaveJackPot && !varibles.BroadGameMessage.bHaveSmallGame)
                        {
                            varibles.BroadGameMessage.winPayLineInfo = null;//大游戏不中...删除大游戏处理
                        }
                        // The displayed bet includes the room multiplier. For example, bet 3.0 ×
                        // 25 lines × RoomType 2 gives 150.
                        m_PlayerInfoScp.SetBetAmount(Convert.ToInt64(_iBetCount * _iLineCount * RoomType));
                        m_PlayerInfoScp.SetWin(varibles.BroadGameMessage.iTotalWinScore);
                        m_PlayerInfoScp.SetCoin(varibles.BroadGameMessage.curJetton);
                    }
                    break;
                case PT_SUB.SUBS_GAME_SMALLGAME_START:
                    {
                        varibles.SmallGameMessage = JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_START>(message.body.privatedata);
                        varibles.SmallGameMessage.winPayLineInfo = null;
                        // The total win is divided by RoomType before it goes through the
                        // HHPoXiao5 helper and is shown.
                        m_GameTextScp.SetTotalWin(Dragons5Utt.HHPoXiao5(varibles.SmallGameMessage.iTotalWinScore / RoomType));
                        // If every free spin is used (for example, used 10 and total 10) and no
                        // dragon picks remain, the small game is over. The message is dropped and
                        // the state returns to the common game.
                        if (varibles.SmallGameMessage.curUseFreeTimes - varibles.SmallGameMessage.curTotalFreeTimes == 0
                            && varibles.SmallGameMessage.rmaindSelectDragonTimes < 1)
                        {
                            varibles.SmallGameMessage = null;
                            parseMessage = false;
                            SetGameState(GameState.enGameState_In_CommonGame);
                            // This break leaves the whole switch, so the else branch and SetWin
                            // are skipped and parseMessage stays false.
                            break;
                        }
                        else
                        {
                            m_PlayerInfoScp.SetWin(varibles.SmallGameMessage.iTotalWinScore);
                        }
                    }
                    break;
                case PT_SUB.SUBS_UPDATE_JACKPOT_POOL:
                    {
                        varibles.UpgradeJackpotPool = JsonUtility.FromJson<SC_SUBS_UPDATE_JACKPOT_POOL>(message.body.privatedata);
                    }
                    break;
                case PT_SUB.SUBS_GAME_START_JACKPOT:
                    {
                        varibles.JackpotInfoMessage = JsonUtility.FromJson<SC_SUBS_GAME_START_JACKPOT>(message.body.privatedata);
                    }
                    break;
                case PT_SUB.SUBS_GAME_JACKPOT_TURNOVER_DRAGON:
                    {
                        // A turn-over result is only replayed while the restored player state is
                        // the turn-over stage. ReloadGameInfo sets that state through
                        // SetPlayerStatus before it calls this method.
                        if (_curPlayerStatus == PlayerState.enPlayerState_TurnOver_Dragon)
                        {
                            varibles.JackpotTrunoverDragon = JsonUtility.FromJson<SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON>(message.body.privatedata);
                        }
                        else
                        {
                            // Returning here skips the broadcast entirely.
                            return;
                        }
                    }
                    break;
                case PT_SUB.SUBS_GAME_SMALLGAME_SELECT_DRAGON:
                    {
                        varibles.SmallGameSelectMessage = JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON>(message.body.privatedata);
                        // A positive remaining-pick count is raised by one before replay. For
                        // example, 2 becomes 3, while 0 stays 0.
                        if (varibles.SmallGameSelectMessage.rmaindSelectDragonTimes > 0)
                        {
                            varibles.SmallGameSelectMessage.rmaindSelectDragonTimes += 1;
                        }
                    }
                    break;
                case PT_SUB.SUBS_LEAVE:
                    {
                        varibles.LevelMesage = JsonUtility.FromJson<SC_SUBS_LEAVE>(message.body.privatedata);
                    }
                    break;
                case PT_SUB.SUBS_BROAD_CHANGE_BET:
                    {
                        varibles.ChangeBetMessage = JsonUtility.FromJson<SC_SUBS_BROAD_CHANGE_BET>(message.body.privatedata);
                    }
                    break;
                case PT_SUB.SUBS_BROAD_CHANGE_LINE:
                    {
                        parseMessage = false;
                    }
                    break;
                case PT_SUB.SUBS_GAMBLE_SELECT_START:
                    {
                        // Gamble start and gamble select messages are not replayed. Returning here
                        // also skips the broadcast.
                        return;
                    }
                case PT_SUB.SUBS_GAMBLE_SELECT:
                    {
                        return;
                    }
                case PT_SUB.SUBS_GAMBLE_SELECT_CLOSE_WINDOW:
                    {
                        parseMessage = false;
                    }
                    break;
                case PT_SUB.SUBS_SET_AUTO_TIMES:
                    {
                        varibles.AutoGameMessage = JsonUtility.FromJson<SC_SUBS_SET_AUTO_TIMES>(message.body.privatedata);
                    }
                    break;
                default:
                    {
                        parseMessage = false;
                    }
                    break;
            }
            if (parseMessage)
            {
                this.OnBroadCastMessage(varibles, true);
            }
        }
        catch (Exception ex)
        {
            //message解析出错
            UnityEngine.Debug.LogError("reverce last command error! " + ex.Message + " " + message.subcmd);
        }
    }

    /// <summary>
    /// 重连后检查是否需要请求上一条消息
    /// </summary>
    private void OnReconnectRoom(int eventId, object param)
    {
        // Reads the cached room-enter body that the lobby manager holds.
        ClientProto.SC_CMD_ROOM_ENTER_body enterMessage = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();

        if (enterMessage == null)
        {
            return;
        }
        if (enterMessage.isReconnect)
        {
            ClientProto.FixRoomInfo roomInfo1 = enterMessage.roomInfo;
            Dragons5Proto.TableInfo roomInfo = JsonUtility.FromJson<Dragons5Proto.TableInfo>(roomInfo1.fixRoomPrivate);
            // When this is a reconnect and the server's non-zero sequence matches the local one,
            // the client is already in step and no balance refresh is needed. In every other case,
            // a refresh is requested.
            if (roomInfo.logicSeq != 0 && roomInfo.logicSeq == GetCurGameSequence())
            {
                return;
            }
        }
        OnRequestRefreshBalance();
    }

    /// <summary>
    /// 登录后初始化房间数据
    /// </summary>
    private void LoginInitRoomFavorite(int eventId, object param)
    {
        ClientProto.SC_CMD_ROOM_ENTER_body enterMessage = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();

        if (enterMessage == null)
        {
            return;
        }
        if (enterMessage.isReconnect)
        {
            ClientProto.FixRoomInfo roomInfo1 = enterMessage.roomInfo;
            Dragons5Proto.TableInfo roomInfo = JsonUtility.FromJson<Dragons5Proto.TableInfo>(roomInfo1.fixRoomPrivate);
            // Uses the same sequence test as OnReconnectRoom. A server logicSeq of 0 always forces
            // a balance refresh.
            if (roomInfo.logicSeq != 0 && roomInfo.logicSeq == GetCurGameSequence())
            {
                return;
            }
        }
        OnRequestRefreshBalance();
    }

    /// <summary>
    /// 收到下注改变
    /// </summary>
    /// <param name="betMessage"></param>
    private void OnBroadChangeBet(SC_SUBS_BROAD_CHANGE_BET betMessage)
    {
        var soundMgr = LMMonoSingleton<SoundManager>.GetInstance();
        // The credit-change sound is stopped before the new bet is applied.
        soundMgr.StopSE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_CREDIT_CHANGE);

        // The server sends the bet in tenths. For example, 25 becomes 2.5.
        this._iBetCount = (float)betMessage.bet / 10;
        m_GameTextScp.SetBetAndLine(this._iBetCount, this._iLineCount);
        // The total bet here is bet × lines without RoomType, unlike the bet amount set on game
        // start.
        m_GameTextScp.SetTotalBet(Convert.ToInt64(this._iBetCount * this._iLineCount));

        m_GameButtonScp.RefreshBetButtons();
    }
    /// <summary>
    /// 小游戏选牌按钮事件
    /// </summary>
    /// <param name="_enSuit"></param>
    internal void OnWOSXuanpai(CardSuit _enSuit)
    {
        // Only the seated local player may pick a gamble suit.
        if (!_bIsMyPlayNow)
        {
            return;
        }
        // A zero or negative gamble amount shows a shortage tip instead of sending the request.
        // The amount is set by InitGambleTableScene.
        if (this._lGambleAmount <= 0)
        {
            this.ShowTipsText(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_EVROLIA_TIPS_COIN_SHORTAGE));
            return;
        }

        CS_SUBS_GAMBLE_SELECT message = new CS_SUBS_GAMBLE_SELECT()
        {
            selectNextCardSuit = (int)_enSuit
        };
        string param = JsonUtility.ToJson(message);

        // The card suit's enum value is sent as an int under sub-command 13.
        int subCmd = 13;
        JokerPokerHandle.Send (GameId, subCmd, param);
        // The command sequence is advanced after each player action request.
        IncreaseCmdSequence();
    }

    /// <summary>
    /// 显示连线画面
    /// </summary>
    internal void ShowConnectLine()
    {

        // Each frame-animation component is optional and is only driven when it is assigned.
        if (m_FrameAniScp != null)
        {
            m_FrameAniScp.AniStart_connectFullScreen();
        }
        if (m_FrameAniScpV != null)
        {
            m_FrameAniScpV.AniStart_connectFullScreen();
        }
    }

    /// <summary>
    /// autoSpinStart:true 自动旋转开始,false 自动旋转停止
    /// </summary>
    /// <param name="autoSpinStart">Auto spin start.</param>
    private void OnAutoSpinStartOrStop(bool autoSpinStart)
    {
        // The pause flag is cleared first, so OnSetAutoTimes works from an unpaused state.
        _bIsAutoPasume = false;
        OnSetAutoTimes(autoSpinStart);
    }

    /// <summary>
    /// 当前是否自己在玩
    /// </summary>
    internal bool IsMyPlay
    {
        // Returns the same field as IsMyPlayNow.
        get { return _bIsMyPlayNow; }
    }

    /// <summary>
    /// 当前是否自己在玩
    /// </summary>
    internal bool IsMyPlayNow
    {
        get { return _bIsMyPlayNow; }
    }

    /// <summary>
    /// This property is write-only and stores the value in sseId.
    /// </summary>
    private string sessionID
    {
        set { sseId = value; }
    }

    /// <summary>
    /// GameId and CurGameId share the _gameId backing field, so setting either one changes both.
    /// </summary>
    internal string GameId
    {
        get { return _gameId; }
        private set { _gameId = value; }
    }

    internal string CurGameId
    {
        get { return _gameId; }
        private set { _gameId = value; }
    }

    /// <summary>
    /// Write-only. The sequence comparisons in this file read it back through GetCurGameSequence.
    /// </summary>
    private int CurGameSequence
    {
        set { _curGameSequence = value; }
    }

    /// <summary>
    /// ReloadGameInfo replaces a server roomType of 0 with 1, so the divisions by RoomType in this
    /// file get a non-zero divisor after a reload.
    /// </summary>
    internal double RoomType
    {
        get { return _roomType; }
    }

    internal GameState CurGameStatus
    {
        get { return _curGameStatus; }
    }

    internal void GetoutRoom()
    {
        // If auto play is running and not already paused, it is paused and the buttons are
        // refreshed. Otherwise the auto selector is toggled.
        if (!_bIsAutoPasume && _iAutoTimes != 0)
        {
            PauseAuto();//暂停自动游戏
            m_GameButtonScp.RefreshButtons(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
        }
        else 
        {
            m_GameButtonScp.ToggleAutoSelect(true);
        }
    }

    private void ChangeGameUIAboutSetAutoTimes(Dragons5Proto.SC_SUBS_SET_AUTO_TIMES message)
    {
        // Auto times of 0 or less switch auto off (see SetAutoTimes). The button refresh below
        // then reads the updated flags.
        SetAutoTimes(message.autoTimes);
        m_GameButtonScp.RefreshButtons(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, true);
        m_GameButtonScp.ToggleAutoSelect(true);
        ResumeGameDataOnEnterDealScene(true);
    }

    /// <summary>
    /// 播放帧动画
    /// </summary>
    internal bool TryPlayFrameAni(int aniIndex, UIGame17NewFrameAnimation.AnimationType aniType)
    {
        // Only the first frame-animation component is tried. The method returns false when that
        // component is unassigned or refuses the animation.
        bool played = false;
        if (m_FrameAniScp != null)
        {
            played = m_FrameAniScp.PlayAnimation(aniIndex, aniType);
        }
        return played;
    }

    /// <summary>
    /// 进入比倍场景
    /// </summary>
    /// <param name="param"></param>
    private void InitGambleTableScene(string param)
    {
        Dragons5Proto.Gamble_Scene gambleScene = JsonUtility.FromJson<Dragons5Proto.Gamble_Scene>(param);
        if (m_GambleScp != null)
        {
            m_GambleScp.SetCardHistory(gambleScene.cardColorHistory);
            m_GambleScp.SetShowCard(gambleScene.haveShowCard);
            // The raw gamble amount is divided by RoomType and passed through HHPoXiao5. The
            // double and quadruple figures are 2× and 4× of that converted value, not of the raw
            // amount.
            long gambleAmount = Dragons5Utt.HHPoXiao5(gambleScene.GambleAmount / RoomType);
            m_GambleScp.SetGambleAmount(gambleAmount);
            m_GambleScp.SetQuadrupleAmount(gambleAmount * 4);
            m_GambleScp.SetDoubleAmount(gambleAmount * 2);
        }
        // The win display and _lGambleAmount keep the raw, unconverted amount. OnWOSXuanpai checks
        // _lGambleAmount before it sends a suit pick.
        m_PlayerInfoScp.SetWin(gambleScene.GambleAmount);
        _lGambleAmount = gambleScene.GambleAmount;
    }

    /// <summary>
    /// 设置自动次数
    /// </summary>
    /// <param name="autoTimes"></param>
    private void SetAutoTimes(int autoTimes)
    {
        // Any non-positive count, such as -3 or 0, turns auto off and stores 0. A positive count
        // turns auto on and is stored unchanged.
        if (autoTimes <= 0)
        {
            _bIsAuto = false;
            _iAutoTimes = 0;
        }
        else
        {
            _bIsAuto = true;
            _iAutoTimes = autoTimes;
        }
    }

    /// <summary>
    /// 设置自动次数
    /// </summary>
    /// <param name="autoTimes"></param>
    private void UpdateAutoTimes(int autoTimes)
    {
        // Uses the same rule as SetAutoTimes: 0 or less clears auto, and a positive value enables
        // it with that count.
        if (autoTimes <= 0)
        {
            _bIsAuto = false;
            _iAutoTimes = 0;
        }
        else
        {
            _bIsAuto = true;
            _iAutoTimes = autoTimes;
        }
    }

    /// <summary>
    /// 进入小游戏场景
    /// </summary>
    /// <param name="param"></param>
    private void InitSmallGameDragonScene(string param)
    {
        Dragons5Proto.CommonGame_Show_Scene needShowCardInfo = JsonUtility.FromJson<Dragons5Proto.CommonGame_Show_Scene>(param);

        // This passes false, whereas the auto-times responses pass true.
        ResumeGameDataOnEnterDealScene(false);
    }

    /// <summary>
    /// 玩家离开事件 （只处理自己的 别人的服务器已经处理）
    /// </summary>
    private void OnPlayerMessageLevel(Dragons5Proto.SC_SUBS_LEAVE messageModel)
    {
        // A leave for any other player frees the seat. The seat is reset to init, the totals are
        // zeroed and local controls are enabled. The rest of the method only runs when the local
        // player leaves.
        if (messageModel.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
        {
            SetPlayerStatus(PlayerState.enPlayerState_Init, string.Empty);
            m_GameTextScp.SetTotalWin(0);
            m_GameTextScp.SetTotalBet(0);
            setCurPlayerWork(true);
            return;
        }
        // The exit confirmation box and the waiting UI are closed, and _gTuichuBox is cleared so
        // GetoutRoomEx opens a fresh box next time.
        UIManager.CloseUI(UIManager.GetMessageBoxUI());
        _gTuichuBox = null;

        UIManager.CloseUI(UIManager.WaitingUI);

        if (messageModel.result)
        {
            //刷新玩家筹码
            if (messageModel.jetton > -999999999L)
            {
                LMMonoSingleton<LoginManager>.GetInstance().setAllCoin(messageModel.jetton);
            }
            _sKnickReason = messageModel.reason;

            // While reels are not idle in the common or small game, the exit is deferred through
            // the flag until scrolling finishes, even when bMustOut is set.
            if (m_ScrollWhirlScp.GetState() != UIGame17NewScrollWhirlScp.ScrollState.Idle
                && (GetGameState() == GameState.enGameState_In_CommonGame
                    || GetGameState() == GameState.enGameState_In_SmallGame))
            {
                _bKnickFromServerForGetoutAfterScroll = true;
            }
            else if (messageModel.bMustOut)
            {
                // Only when the reels are idle (or the game is in another stage) and bMustOut is
                // set does the lobby leave the game right away.
                LMMonoSingleton<LobbyManager>.GetInstance().OnGame17Left();
            }
            else
            {
                _bKnickFromServerForGetoutAfterScroll = true;
            }
        }
        else
        {
            // A failed leave shows the translated reason as a tip and changes no state.
            GameManager.tran(GameManager.tran(messageModel.reason), GameManager.MsgType.enType_Tip);
        }
    }

    /// <summary>
    /// 退出游戏
    /// </summary>
    internal void GetoutRoomEx()
    {
        // The local player cannot leave during the small game and gets a tip instead.
        if (this.IsMyPlay && GetGameState() == GameState.enGameState_In_SmallGame)
        {
            this.ShowTipsText(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_EVROLIA_FREEGAME_LEAVE_LIMIT));//退出限制
            return;
        }
        // Repeated calls toggle the confirmation box: the first opens it and the second closes it.
        if (_gTuichuBox != null)
        {
            UIManager.CloseUI(UIManager.GetMessageBoxUI());
            _gTuichuBox = null;
        }
        else
        {
            _gTuichuBox = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
            UIMessageBoxPage script = _gTuichuBox.GetComponent<UIMessageBoxPage>();
            if (script != null)
            {
                // Confirming calls OnExitConfirm.
                script.ShowBoxContent(MessageBoxType.enMessageBoxType_OK_CACNEL,
                               LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE),
                               LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BACKPAGE_BACK_MAKESURE),
                                OnExitConfirm);
            }
        }

    }

    /// <summary>
    /// 点击倍率
    /// </summary>
    private void OnClickDoubleBetBtn()
    {
        // Flips the turbo flag and redraws the buttons. OnClickShowVideo does the same thing.
        _bIsTurbo = !_bIsTurbo;
        m_GameButtonScp.RefreshButtons(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
    }

    /// <summary>
    /// 收到自动玩家设置
    /// </summary>
    private void OnResponseSetAutoTimes(Dragons5Proto.SC_SUBS_SET_AUTO_TIMES param)
    {
        // Uses the same steps as ChangeGameUIAboutSetAutoTimes: store the auto count, refresh and
        // open the auto selector, then resume with true.
        SetAutoTimes(param.autoTimes);
        m_GameButtonScp.RefreshButtons(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, true);
        m_GameButtonScp.ToggleAutoSelect(true);
        ResumeGameDataOnEnterDealScene(true);
    }

    /// <summary>
    /// 进入房间
    /// </summary>
    private void ReloadGameInfo()
    {
        // Without a cached room-enter body, nothing is reloaded.
        ClientProto.SC_CMD_ROOM_ENTER_body enterMessage = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();

        if (enterMessage == null)
        {
            return;
        }

        // Running game coroutines are stopped before any state is reset, so old animations do not
        // act on the new snapshot.
        StopGameCoroutines();

        ClientProto.FixRoomInfo roomInfo1 = enterMessage.roomInfo;
        if (null == roomInfo1)
        {
            UnityEngine.Debug.LogError("RoomInfo is null !!");
            return;
        }

        string fixRoomPrivate = roomInfo1.fixRoomPrivate;
        if (null == fixRoomPrivate)
        {
            UnityEngine.Debug.LogError("fixRoomPrivate is null!!");
            return;
        }

        // The table snapshot is JSON carried inside fixRoomPrivate.
        Dragons5Proto.TableInfo roomInfo = JsonUtility.FromJson<Dragons5Proto.TableInfo>(fixRoomPrivate);


        // The local player is assumed to be playing until the first member entry shows otherwise.
        this._bIsMyPlayNow = true;
        CurGameSequence = roomInfo.logicSeq;
        // A roomType of 0 becomes 1, so later divisions by RoomType never divide by zero.
        this._roomType = roomInfo.roomType == 0 ? 1 : roomInfo.roomType;
        this._iLineCount = roomInfo.lineCnt;
        // betCnt is in tenths. For example, 30 gives 3.0.
        this._iBetCount = (float)roomInfo.betCnt / 10;

        this._bIsWhirlingNow = false;
        this._bIsFreeGameWill = false;
        this._bIsJackpotWIll = false;
        this._bIsAutoPasume = false;
        this._lFreeGameTotalWin = 0;
        // -1 marks that no resend or reset wait is active. ProcessNeedRevertGame sets a real time
        // for it.
        this._fLocalResendOrRecetStartTime = -1;
        this._iBetAray = roomInfo.betArry;
        this._bOpenGamble = roomInfo.bOpenGamble;
        _lLastServerTimestamp = roomInfo.curTimestamp;

        // Only the first member is shown. If that member's id is not the local account, the UI is
        // put in watch mode.
        if (enterMessage.memberlist.Length > 0)//设置桌上数据
        {
            m_PlayerInfoScp.SetPlayerInfo(enterMessage.memberlist[0].icon, enterMessage.memberlist[0].jetton, enterMessage.memberlist[0].name);
            if (enterMessage.memberlist[0].id.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)//非本人
            {
                this._bIsMyPlayNow = false;
            }
        }
        setCurPlayerWork(this._bIsMyPlayNow);

        MsgUpdateCoinPoolFun(roomInfo.GrandScore, roomInfo.MajorScore, roomInfo.MinorScore, roomInfo.MiniScore, false);
        m_GameTextScp.SetRecordSerial(roomInfo.gameUniqueId.ToString());
        m_GameTextScp.SetRecordSerial(roomInfo.gameUniqueId.ToString());
        m_GameTextScp.SetRoomNO(roomInfo1.roomid);

        // For example, a bet of 3.0 × 25 lines gives a displayed total bet of 75.
        Int64 curBet = Convert.ToInt64(this._iBetCount * this._iLineCount);
        m_GameTextScp.SetTotalBet(curBet);
        m_GameTextScp.SetTotalBet(curBet);
        m_GameTextScp.SetTotalWin(0);
        m_GameTextScp.SetTotalWin(0);

        // The game state comes straight from the snapshot. SetPlayerStatus below may override it
        // for the restored stage.
        SetGameState((GameState)roomInfo.gameStatus);

        m_GameButtonScp.OnDisableAllButton(false);
        m_GameButtonScp.ToggleAutoSelect(true);

        m_GameButtonScp.RefreshButtons(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
        m_GameButtonScp.RefreshBetButtons();//初始化赔率

        // Bet menu entries are the raw tenths multiplied by the line count. For example, betArry
        // [10, 20] with 25 lines gives [250, 500].
        int[] betAry = new int[roomInfo.betArry.Length];
        for (int idx = 0; idx < roomInfo.betArry.Length; idx++)
        {
            betAry[idx] = roomInfo.betArry[idx] * roomInfo.lineCnt;
        }
        m_GameButtonScp.InitBetMenu(betAry);
        m_GameTextScp.SetPayLineNum(roomInfo.lineCnt);
        m_GameTextScp.SetBetAndLine(this._iBetCount, this._iLineCount);

        m_JackpotScp.SetBakGamePlusData();
        // The player stage is restored before the last message is replayed, because
        // HandleMessageRevce checks _curPlayerStatus for turn-over messages.
        SetPlayerStatus((PlayerState)roomInfo.playerState, roomInfo.sceneInfo);
        HandleMessageRevce(roomInfo.lastSubMessage);

        GameObject tipObj = UIManager.OpenUI(UIManager.GetTipsUI(), false);

        if (tipObj != null)
        {
            UITipsPage tipScp = tipObj.GetComponent<UITipsPage>();
            if (tipScp != null)
            {
                // The room-open tip is formatted with 1 and RoomType and shown for 2 seconds.
                string tipStr = String.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_EVROLIA_OPEN_ROOM_TIPS), 1, RoomType);
                tipScp.OpenTipsPage(tipStr, 2f);
            }
        }
    }

    /// <summary>
    /// 点击改变下注
    /// </summary>
    /// <param name="downOrUp"></param>
    internal void OnClickChangeBet(int downOrUp)
    {
        // Bet changes are ignored when the player is not seated, and in the small game they only
        // redraw the bet buttons.
        if (!_bIsMyPlayNow)
        {
            return;
        }
        if (_curGameStatus == GameState.enGameState_In_SmallGame)
        {
            m_GameButtonScp.RefreshBetButtons();
            return;
        }

        // Bet changes are also ignored unless the common game is idle.
        if (!IsIdleInCommonGame())//动画状态
        {
            return;
        }
        int nextBetIndex = 0;
        // Finds the current bet, converted back to tenths, in the allowed list and steps by
        // downOrUp. If the current bet is not found, the index stays 0.
        for (int retItemIdx = 0; retItemIdx < _iBetAray.Length; retItemIdx++)
        {
            if (Convert.ToInt64(this._iBetCount * 10) == this._iBetAray[retItemIdx])
            {
                nextBetIndex = retItemIdx + downOrUp;
                break;
            }
        }
        // Out-of-range indexes wrap around. With [10, 20, 50], stepping -1 from index 0 gives -1,
        // which becomes 2. Stepping +1 from index 2 gives 3, which becomes 0.
        if (nextBetIndex < 0)
        {
            nextBetIndex = _iBetAray.Length - 1;
        }
        if (nextBetIndex >= _iBetAray.Length)
        {
            nextBetIndex = 0;
        }
        CS_SUBS_BROAD_CHANGE_BET message = new CS_SUBS_BROAD_CHANGE_BET()
        {
            bet = _iBetAray[nextBetIndex]
        };
        string param = JsonUtility.ToJson(message);

        // The new bet value in tenths is sent under sub-command 10. The bet shown on screen
        // changes only when OnBroadChangeBet receives the server's broadcast.
        int subCmd = 10;
        JokerPokerHandle.Send (GameId, subCmd, param);
        IncreaseCmdSequence();
    }
    /// <summary>
    /// 请求setAuto200次
    /// </summary>
    internal void RequestSetAuto200()
    {
        // Only the seated player may send this. The request carries a default
        // CS_SUBS_SET_AUTO_TIMES under sub-command 12.
        if (!_bIsMyPlayNow)
        {
            return;
        }
        CS_SUBS_SET_AUTO_TIMES message = new CS_SUBS_SET_AUTO_TIMES();
        string param = JsonUtility.ToJson(message);

        int subCmd = 12;
        JokerPokerHandle.Send (GameId, subCmd, param);
        IncreaseCmdSequence();
    }

    /// <summary>
    /// 滚动状态改变
    /// </summary>
    private void OnWhirlStatusChanged(UIGame17NewScrollWhirlScp.ScrollState whirlStatus)
    {

        // Idle clears the whirling flag, and each of the other three listed states sets it. Any
        // other state leaves the flag as it was.
        if (whirlStatus == UIGame17NewScrollWhirlScp.ScrollState.Idle)
        {
            _bIsWhirlingNow = false;
        }
        else if (whirlStatus == UIGame17NewScrollWhirlScp.ScrollState.Scrolling)
        {
            _bIsWhirlingNow = true;
        }
        else if (whirlStatus == UIGame17NewScrollWhirlScp.ScrollState.ScrollEnd)
        {
            _bIsWhirlingNow = true;
        }
        else if (whirlStatus == UIGame17NewScrollWhirlScp.ScrollState.Settlement)
        {
            _bIsWhirlingNow = true;
        }

        // Spin stays disabled while the reels are busy or the local player is only watching.
        if (_bIsWhirlingNow || !_bIsMyPlayNow)
        {
            m_GameButtonScp.DisableSpin();
        }
        else
        {
            m_GameButtonScp.EnableSpin();
        }
        m_GameButtonScp.RefreshButtons(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
    }

    /// <summary>
    /// 请求自动游戏
    /// </summary>
    internal void RequestAutoGame()
    {
        // Unlike RequestSetAuto200, this sends under sub-command 19 without checking the seat and
        // without advancing the command sequence.
        CS_SUBS_SET_AUTO_TIMES message = new CS_SUBS_SET_AUTO_TIMES();
        string param = JsonUtility.ToJson(message);

        int subCmd = 19;
        JokerPokerHandle.Send (GameId, subCmd, param);
    }

    /// <summary>
    /// 关闭规则界面
    /// </summary>
    internal void CloseRulePage()
    {
        // The rule page is closed only if it is tracked, and the reference is cleared, so a second
        // call does nothing.
        if (m_RuleRoot != null)
        {
            UIManager.CloseUI(UIManager.Game17RuleUI);
            m_RuleRoot = null;
        }
    }

    /// <summary>
    /// 请求更新余额
    /// </summary>
    internal void OnRequestRefreshBalance()
    {
        // Sends an empty refresh body under sub-command 18. It is called after reconnect or login
        // checks and when a sequence gap is found.
        SC_SUBS_REFRESH_BALANCE message = new SC_SUBS_REFRESH_BALANCE();
        string param = JsonUtility.ToJson(message);

        int subCmd = 18;
        JokerPokerHandle.Send (GameId, subCmd, param);
    }

    /// <summary>
    /// 当前是否自动游戏中
    /// </summary>
    /// <returns><c>true</c> if this instance is auto; otherwise, <c>false</c>.</returns>
    private bool IsAuto()
    {
        // IsAuto and IsAutoGame both read _bIsAuto, which SetAutoTimes and UpdateAutoTimes keep in
        // step with _iAutoTimes.
        return _bIsAuto;
    }

    /// <summary>
    /// 当前是否自动游戏中
    /// </summary>
    private bool IsAutoGame()
    {
        return _bIsAuto;
    }

    /// <summary>
    /// 点击双倍下注
    /// </summary>
    private void OnClickShowVideo()
    {
        _bIsTurbo = !_bIsTurbo;
        m_GameButtonScp.RefreshButtons(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="text"></param>
    internal void ShowTips(string text)
    {
        // Opens the shared tips UI and shows the text for 1 second. Nothing is shown if the UI or
        // its UITipsPage is missing.
        GameObject  tipObj = UIManager.OpenUI(UIManager.GetTipsUI(), false);

        if (tipObj != null)
        {
            UITipsPage tipScp = tipObj.GetComponent<UITipsPage>();
            if (tipScp != null)
            {
                tipScp.OpenTipsPage(text, 1f);
            }
        }
    }

    /// <summary>
    /// 显示提示
    /// </summary>
    /// <param name="text"></param>
    internal void ShowTipsText(string text)
    {
        // Behaves the same as ShowTips, with the same 1-second duration.
        GameObject tipObj = UIManager.OpenUI(UIManager.GetTipsUI(), false);

        if (tipObj != null)
        {
            UITipsPage tipScp = tipObj.GetComponent<UITipsPage>();
            if (tipScp != null)
            {
                tipScp.OpenTipsPage(text, 1f);
            }
        }
    }

    /// <summary>
    /// 显示连环奖符号和数值
    /// </summary>
    /// <param name="value"></param>
    /// <param name="op"></param>
    internal void SetIconFlowWin(int value, char op)
    {
        Sprite opSprite = null;
        // '+' selects the plus sprite, and 'x' or 'X' selects the multiply sprite.
        if (op == '+')
        {
            opSprite = m_PlusSpt;
        }
        else if (op == 'x' || op == 'X')
        {
            opSprite = m_MultSpt;
        }
        // Any other character hides both operator images. The value itself is still shown below.
        if (opSprite != null)
        {
            if (m_LianhuaChar != null)
            {
                m_LianhuaChar.gameObject.SetActive(true);
                m_LianhuaChar.sprite = opSprite;
            }
            if (m_LianhuaCharV != null)
            {
                m_LianhuaCharV.gameObject.SetActive(true);
                m_LianhuaCharV.sprite = opSprite;
            }
        }
        else
        {
            if (m_LianhuaChar != null)
            {
                m_LianhuaChar.gameObject.SetActive(false);
            }
            if (m_LianhuaCharV != null)
            {
                m_LianhuaCharV.gameObject.SetActive(false);
            }
        }
        m_GameTextScp.SetIconFlowWin(value);
    }

    /// <summary>
    /// 进入翻龙场景
    /// </summary>
    /// <param name="param"></param>
    private void InitTurnOverScene(string param)
    {
        // The stored total win comes from the scene, while the displayed total starts at 0.
        Dragons5Proto.TurnOverDragon_Scene turnOverScene = JsonUtility.FromJson<Dragons5Proto.TurnOverDragon_Scene>(param);
        _lCurTotalWin = turnOverScene.totalWin;
        m_GameTextScp.SetTotalWin(0);
        // Each dragon already turned over is restored with its posX, the count of turned dragons,
        // and its dragon value. A null list restores none.
        if (turnOverScene.haveTurnOver != null)
        {
            for (int idx = 0; idx < turnOverScene.haveTurnOver.Length; idx++)
            {
                m_JackpotScp.SetTurnOverDragon(turnOverScene.haveTurnOver[idx].posX, turnOverScene.haveTurnOver.Length, turnOverScene.haveTurnOver[idx].Dragon);
            }
        }
    }

    /// <summary>
    /// 显示赔率结果面板
    /// </summary>
    internal void ShowRateResult(int rate, int result)
    {
        // The rate result is shown on every assigned frame-animation component.
        if (m_FrameAniScp != null)
        {
            m_FrameAniScp.ShowRateResultPanel(rate, result);
        }
        if (m_FrameAniScpV != null)
        {
            m_FrameAniScpV.ShowRateResultPanel(rate, result);
        }
    }

    /// <summary>
    /// 播放或停止音效
    /// </summary>
    internal void PlaySoundEffect(FiveDragonNewSoundID sound, bool play)
    {
        // The flag chooses between playing and stopping the same sound id.
        if (play)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE<FiveDragonNewSoundID>(sound);
        }
        else
        {
            LMMonoSingleton<SoundManager>.GetInstance().StopSE<FiveDragonNewSoundID>(sound);
        }
    }

    /// <summary>
    /// 显示jackpot动画
    /// </summary>
    private void ShowJackpotEffect(bool animate_over)
    {
        // Any running jackpot coroutine is stopped first, so only one runs at a time. The new
        // handle is kept so the next call can stop it.
        if (_jackpotTriggerCor != null)
        {
            StopCoroutine(_jackpotTriggerCor);
        }

        _jackpotTriggerCor = StartCoroutine(jackpotTriggerCor(animate_over));
    }

    /// <summary>
    /// 隐藏赔率结果面板
    /// </summary>
    private void OnHideRateResultPanel()
    {
        // Hides the panel on each assigned component, mirroring ShowRateResult.
        if (m_FrameAniScp != null)
        {
            m_FrameAniScp.HideRateResultPanel();
        }
        if (m_FrameAniScpV != null)
        {
            m_FrameAniScpV.HideRateResultPanel();
        }
    }

    /// <summary>
    /// 播放帧动画
    /// </summary>
    internal void PlayFrameAni(int aniIndex)
    {
        // Plays the same animation index on both components when they are assigned.
        if (m_FrameAniScp != null)
        {
            m_FrameAniScp.PlayAni(aniIndex);
        }
        if (m_FrameAniScpV != null)
        {
            m_FrameAniScpV.PlayAni(aniIndex);
        }
    }

    /// <summary>
    /// NeedRevert:缺少消息需要恢复,
    /// 解析到revertmessage 需要销毁当前所有显示数据
    /// 销毁全自动
    /// </summary>
    /// <param name="iseq"></param>
    private bool ProcessNeedRevertGame(int iseq)
    {
        // Logs the incoming and local sequence numbers before comparing them.
        UnityEngine.Debug.LogError("ISEQ:" + iseq + ":" + GetCurGameSequence());

        // The incoming sequence is accepted when it is 0, 1 or 2 ahead of the local one. With a
        // local value of 5, iseq 5, 6 or 7 pass, while 4 or 8 count as a gap.
        if (GetCurGameSequence() != iseq && GetCurGameSequence() != iseq - 1
                && GetCurGameSequence() != iseq - 2)
        {
            UnityEngine.Debug.LogError("ProcessNeedRevertGame:" + iseq + ":" + GetCurGameSequence());//重设状态值后向当前发包
            // On a gap, the local sequence is set to -1, a resend wait of 2 seconds from now is
            // recorded, and a balance refresh is requested. The method returns true.
            CurGameSequence = -1;
            _fLocalResendOrRecetStartTime = UnityEngine.Time.realtimeSinceStartup + 2;
            OnRequestRefreshBalance();
            return true;
        }
        // An accepted sequence replaces the local one, and the method returns false.
        CurGameSequence = iseq;
        return false;
    }

    /// <summary>
    /// NeedRevert:缺少消息需要恢复,
    /// 解析到revertmessage 需要销毁当前所有显示数据
    /// 销毁全自动
    /// </summary>
    /// <param name="iseq"></param>
    private bool CheckNeedRevertGame(int iseq)
    {
        UnityEngine.Debug.LogError("ISEQ:" + iseq + ":" + GetCurGameSequence());

        // Applies the same acceptance window and recovery steps as ProcessNeedRevertGame.
        if (GetCurGameSequence() != iseq && GetCurGameSequence() != iseq - 1
                && GetCurGameSequence() != iseq - 2)
        {
            UnityEngine.Debug.LogError("ProcessNeedRevertGame:" + iseq + ":" + GetCurGameSequence());
            CurGameSequence = -1;
            _fLocalResendOrRecetStartTime = UnityEngine.Time.realtimeSinceStartup + 2;
            OnRequestRefreshBalance();
            return true;
        }
        CurGameSequence = iseq;
        return false;
    }

    /// <summary>
    /// 设置玩家状态（是否可操作UI）
    /// </summary>
    /// <param name="isMyPlay"></param>
    internal void setCurPlayerWork(bool isMyPlay)
    {
        // The flag is stored first, because every view below reads it.
        this._bIsMyPlayNow = isMyPlay;

        if (m_PlayerInfoScp != null)
        {
            m_PlayerInfoScp.SetIsPlaying(_bIsMyPlayNow);
        }

        if (m_PlayerHaveMainGameBetRoot != null)
        {
            m_PlayerHaveMainGameBetRoot.SetActive(_bIsMyPlayNow);
        }
        if (m_PlayerHaveMainGameBetRootV != null)
        {
            m_PlayerHaveMainGameBetRootV.SetActive(_bIsMyPlayNow);
        }

        if (m_PlayerHaveFreeGameRoot != null)
        {
            m_PlayerHaveFreeGameRoot.SetActive(_bIsMyPlayNow);
        }
        if (m_PlayerHaveFreeGameRootV != null)
        {
            m_PlayerHaveFreeGameRootV.SetActive(_bIsMyPlayNow);
        }
        if (m_ViewRootGo != null)
        {
            // Watch-mode roots are shown only when the local player is not playing, so they are
            // the inverse of the play roots above.
            m_ViewRootGo.SetActive(!_bIsMyPlayNow);
        }
        if (m_ViewRootGoV != null)
        {
            m_ViewRootGoV.SetActive(!_bIsMyPlayNow);
        }
        if (m_GambleScp != null)
        {
            m_GambleScp.SetIsPlaying(_bIsMyPlayNow);
        }

        if (m_GameButtonScp != null)
        {
            // Spin is enabled for the seated player and disabled for a watcher, and the button
            // mode follows the same flag.
            if (isMyPlay)
            {
                m_GameButtonScp.EnableSpin();
            }
            else
            {
                m_GameButtonScp.DisableSpin();
            }
            m_GameButtonScp.SetPlayerMode(isMyPlay);
        }
    }

    /// <summary>
    /// 根据玩家状态吧参数解析并初始化
    /// </summary>
    /// <param name="gameStatus"></param>
    /// <param name="param"></param>
    private void SetPlayerStatus(PlayerState gameStatus, string param)
    {
        // This uses Unity's object test, so a missing or destroyed player-info component exits
        // before the status is recorded.
        if (! m_PlayerInfoScp)
        {
            return;
        }
        this._curPlayerStatus = gameStatus;
        // Each state sets the player panel and the matching game state. The stage states then
        // rebuild their scene from param.
        switch (gameStatus)
        {
            case PlayerState.enPlayerState_None:
            case PlayerState.enPlayerState_Init:
                {
                    m_PlayerInfoScp.SetPlayerLeaveStatus();
                    SetGameState(GameState.enGameState_In_CommonGame);
                }
                break;
            case PlayerState.enPlayerState_Sit:
                {
                    m_PlayerInfoScp.SetPlayerReadyStatus(false);
                    SetGameState(GameState.enGameState_In_CommonGame);
                }
                break;
            case PlayerState.enPlayerState_Playing_CommonGame_Show:
                {
                    m_PlayerInfoScp.SetPlayerReadyStatus(false);
                    SetGameState(GameState.enGameState_In_CommonGame);
                    OnCommonGameScene(param);
                }
                break;
            case PlayerState.enPlayerState_Playing_Small_Game_Show:
                {
                    m_PlayerInfoScp.SetPlayerReadyStatus(false);
                    SetGameState(GameState.enGameState_In_SmallGame);
                    RestoreFreeGameScene(param);
                }
                break;
            case PlayerState.enPlayerState_TurnOver_Dragon:
                {
                    m_PlayerInfoScp.SetPlayerReadyStatus(false);
                    SetGameState(GameState.enGameState_In_TURNOVER_DRAGON);
                    InitTurnOverScene(param);
                }
                break;
            case PlayerState.enPlayerState_Gamble:
                {
                    m_PlayerInfoScp.SetPlayerReadyStatus(false);
                    SetGameState(GameState.enGameState_In_GAMBLE);
                    InitGambleTableScene(param);
                }
                break;
            case PlayerState.enPlayerState_OffLine:
                {
                    // Offline only marks the player as having left and leaves the game state
                    // unchanged.
                    m_PlayerInfoScp.SetPlayerLeaveStatus();
                }
                break;
            default:
                // An unknown state is recorded in _curPlayerStatus but changes no UI.
                break;
        }
    }
}
}
