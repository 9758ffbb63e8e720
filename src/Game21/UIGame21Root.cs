/*
 * Drives the client side of one slot-style game room: it keeps the local copy of the game's
 * progress, sends spin and bet requests to the server, and turns the server's replies into
 * animations on the child UI scripts. Server messages arrive through a global event, are checked
 * against a running logic sequence number, and then update pending "will" values (level, symbol
 * count, symbol total) while the grid animation plays. When the drop animation ends, the mid
 * sprite calls back into ProcessDropOver, which either commits the pending values or starts a
 * coroutine for a level change, a free game or the end of a free game. Automatic spins are
 * scheduled through _fAutoNextTime and fired from Update. On entry or reconnect, BecomeCurrentRoom
 * rebuilds every field from the room-enter body and replays the server's last sub-message.
 */
using BirdsPartyProto;
using ClientProto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
    class UIGame21Root : MonoBehaviour
    {
        [SerializeField]
        UIWhirlScp m_WhrilScp;

        [Header("Scripts")]
        [SerializeField]
        private UIGame21ForUI m_UIScp;
        [SerializeField]
        private UIGame21PlayerInfo m_PlayerInfoScp;
        [SerializeField]
        private UIGame21MidSprite m_MidSpriteScp;
        [SerializeField]
        private UIGame21SpinButton m_SpinButtonScp;
        [SerializeField]
        private UIGame21SpinButton m_SpinButtonScpV;        


        /// <summary>
        /// Sets the static Instance as soon as the component wakes, so other scripts can reach this
        /// root before MyStart runs.
        /// </summary>
        private void Awake()
        {
            Instance = this;
        }
        internal static UIGame21Root Instance { get; private set; }
        /// <summary>
        /// Game id placed in every outgoing game message and compared against the game id of the
        /// replayed last message in ProcessRoundStatus.
        /// </summary>
        string gameID_;
        internal string gameID
        {
            get
            {
                return gameID_;
            }

            private set
            {
                gameID_ = value;
            }
        }
        /// <summary>
        /// Running sequence number shared with the server: each send adds one, each accepted server
        /// message overwrites it, and -1 marks a detected mismatch that is waiting for a reconnect.
        /// </summary>
        int logicSeq_ = 0;
        internal int LogicSeq
        {
            get
            {
                return logicSeq_;
            }
            private set
            {
                logicSeq_ = value;
            }
        }

        /// <summary>
        /// Room multiplier taken from the table's roomType, with 1 used when roomType is 0; win and
        /// per-bet displays are multiplied by it.
        /// </summary>
        long betCoinBase_;
        internal long betCoinBase
        {
            get { return betCoinBase_; }
            private set { betCoinBase_ = value; }
        }

        /// <summary>
        /// 小玩法所需要的数据
        /// </summary>
        Coroutine _levelChangeCor;
        /// <summary>
        /// Handle of the free-game coroutine and of the free-game-end coroutine; both share this
        /// field, so starting one stops the other.
        /// </summary>
        Coroutine _freeGameCor;
        /// <summary>
        /// The _cur fields describe what the screen shows now; the _will fields hold the server's
        /// newer values until ProcessLightEnd copies them over once the animation has finished.
        /// </summary>
        int _curGameSymbol = -1;
        int _willGameSymbol = -1;

        int _curGameSymbolCount = 0;
        int _curGameSymbolTotal = 0;
        int _curGameLevel = 0;

        int _willGameSymbolCount = 0;
        int _willGameSymbolTotal = 0;
        int _willGameLevel = 0;

        /// <summary>
        /// Free spins still left, computed as total granted minus used in ProcessGameSmallStart;
        /// zero with no extra free game pending ends the free game after the drop.
        /// </summary>
        int _freeGameTimes = 0;
        int _freeGameOverride = 0;
        int[] _curShowData;

        int[] _iBetArray;
        eGameState _curGameStatus = eGameState.enGameState_Init;
        ePlayerState _curPlayerStatus;

        /// <summary>
        /// True when the first room member is this account; while false, spins, bets and bet
        /// buttons are blocked and only the other player's results are shown.
        /// </summary>
        bool _bIsPlayByMyself = true;
        bool _bHaveSmallGame = false;
        /// <summary>
        /// Set when the server asks this player to leave while a spin is still animating;
        /// ProcessDropOver performs the kick once the drop is over.
        /// </summary>
        bool _bKnickFromServerForGetoutAfterScroll = false;

        string _sKnickReason = string.Empty;

        long _curTotalWin = 0;

        int _curBetCount = 0;

        /// <summary>
        /// Time.time at which Update fires the next automatic spin; -1 means nothing is scheduled.
        /// </summary>
        float _fAutoNextTime;

        /// <summary>
        /// Open quit-confirmation box, or null; ProcessQuitGame uses it to toggle the box closed on
        /// a second request.
        /// </summary>
        GameObject _gTuichuBox = null;

        #region Init

        /// <summary>
        /// Must be called once after Awake: it subscribes to the child scripts and to the two
        /// global events, then loads the room state, so the handlers are in place before any state
        /// arrives.
        /// </summary>
        internal void MyStart()
        {
            m_MidSpriteScp.Init();
            m_MidSpriteScp.onDropOver += ProcessDropOver;
            m_MidSpriteScp.onSpriteExplosion += ProcessSetTotalWinCoin;
            m_MidSpriteScp.onDropStatusChange += ProcessStatusChange;

            m_SpinButtonScp.Init();
            m_SpinButtonScp.onSortClick += ProcessSpinClick;
            m_SpinButtonScp.onLongClick += ProcessSpinLongClick;

            m_SpinButtonScpV.Init();
            m_SpinButtonScpV.onSortClick += ProcessSpinClick;
            m_SpinButtonScpV.onLongClick += ProcessSpinLongClick;

            m_UIScp.Init();
            m_UIScp.onBackEvent += ProcessExitClick;
            m_UIScp.onBetChangeByMenuEvent += ChangeBetByMenu;
            m_UIScp.onBetChangeBySideBtnEvent += ProcessSidBarBetChange;

            gameID = "21";
            // Clears the lobby's stored room chat so no chat from a previous room carries over.
            LMMonoSingleton<LobbyManager>.GetInstance().lastRoomChat.Clear();
            GlobalEventNotify.GetInstance().AddEvent(EventType.BirdsPartyGameMessage, OnGameMessageEvent);
            GlobalEventNotify.GetInstance().AddEvent(EventType.GameRoomRevert, RefreshRoomIfReconnect);
            BecomeCurrentRoom();

            if (m_WhrilScp != null)
                m_WhrilScp.WhirlMove(UIWhirlScp_BehaveEvent);
        }

        /// <summary>
        /// Mirrors every subscription made in MyStart so no child script or global event calls into
        /// a destroyed object.
        /// </summary>
        private void OnDestroy()
        {
            m_MidSpriteScp.onDropOver -= ProcessDropOver;
            m_MidSpriteScp.onSpriteExplosion -= ProcessSetTotalWinCoin;
            m_MidSpriteScp.onDropStatusChange -= ProcessStatusChange;
            m_SpinButtonScp.onSortClick -= ProcessSpinClick;
            m_SpinButtonScp.onLongClick -= ProcessSpinLongClick;
            m_SpinButtonScpV.onSortClick -= ProcessSpinClick;
            m_SpinButtonScpV.onLongClick -= ProcessSpinLongClick;
            m_UIScp.onBackEvent -= ProcessExitClick;
            m_UIScp.onBetChangeByMenuEvent -= ChangeBetByMenu;
            m_UIScp.onBetChangeBySideBtnEvent -= ProcessSidBarBetChange;

            // GetInstanceWithoutCreate is used so teardown does not create the notifier if it is
            // already gone.
            if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
            {
                GlobalEventNotify.GetInstanceWithoutCreate().RemoveEvent(EventType.BirdsPartyGameMessage, OnGameMessageEvent);
                GlobalEventNotify.GetInstanceWithoutCreate().RemoveEvent(EventType.GameRoomRevert, RefreshRoomIfReconnect);
            }

            if (m_WhrilScp != null)
                m_WhrilScp.RemoveWhirlMove(UIWhirlScp_BehaveEvent);
        }

        /// <summary>
        /// Fires a scheduled automatic spin once its time has passed, resetting _fAutoNextTime
        /// first so the same schedule cannot fire twice.
        /// </summary>
        private void Update()
        {
            if (_fAutoNextTime != -1 && _fAutoNextTime < Time.time)
            {
                _fAutoNextTime = -1;
                // In the free game every spin is automatic; in the normal game a spin is sent only
                // while the button is still held in long-press mode.
                if (_curGameStatus == eGameState.enGameState_In_SmallGame)
                    SendSmallGameStart_CMD();
                else if (m_SpinButtonScp.GetClickStatus == UIGame21SpinButton.SpinClickStatus.LongStatus)
                    SendStartGame_CMD();
                else // the automatic spins were stopped while waiting for the next: the button is free again
                    ProcessStatusChange(m_MidSpriteScp.GetStatus);
            }
        }

        void UIWhirlScp_BehaveEvent(UIWhirlScp.WhirlDirection eDirection)
        {
            switch (eDirection)
            {
                case UIWhirlScp.WhirlDirection.Horizontal:
                    break;

                case UIWhirlScp.WhirlDirection.Vertical:
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// On a reconnect the room is rebuilt unless the server's stored sequence is nonzero and
        /// equal to the local one, meaning nothing was missed; a fresh entry always rebuilds.
        /// </summary>
        public void RefreshRoomIfReconnect(int eventID, System.Object param)
        {
            SC_CMD_ROOM_ENTER_body resInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (resInfo == null) return;
            if (resInfo.isReconnect)
            {
                ClientProto.FixRoomInfo roomInfo = resInfo.roomInfo;
                BirdsPartyProto.TableInfo tableInfo = JsonUtility.FromJson<BirdsPartyProto.TableInfo>(roomInfo.fixRoomPrivate);

                if (tableInfo.logicSeq != 0 && tableInfo.logicSeq == LogicSeq)
                    return;
            }

            BecomeCurrentRoom();
        }

        #endregion

        #region GameMessage

        /// <summary>
        /// Only GameMessageData payloads are handled; a message whose sequence does not fit
        /// triggers a reconnect and is dropped instead of applied.
        /// </summary>
        void OnGameMessageEvent(int eventID, System.Object param)
        {
            if (param.GetType() != typeof(GameMessageData))
                return;

            GameMessageData tData = (GameMessageData)param;
            if (CheckNeedRevertGame(tData))
                return;

            ProcessReverceGameData(tData);
        }

        /// <summary>
        /// Only game start, free-game start, bet change and balance refresh carry a sequence to
        /// check; leave and other sub-commands go straight to the handler.
        /// </summary>
        bool CheckNeedRevertGame(GameMessageData cData)
        {
            bool bNeedRevert = false;
            switch ((eSubCmd)cData.subCmd)
            {
                case eSubCmd.SUBS_GAME_START:
                    bNeedRevert = ProcessNeedRevertGame(cData.startData.logicSeq);
                    break;

                case eSubCmd.SUBS_GAME_SMALLGAME_START:
                    bNeedRevert = ProcessNeedRevertGame(cData.smallStartData.logicSeq);
                    break;

                case eSubCmd.SUBS_BROAD_CHANGE_BET:
                    bNeedRevert = ProcessNeedRevertGame(cData.changeBetData.logicSeq);
                    break;

                case eSubCmd.SUBS_REFRESH_BALANCE:
                    bNeedRevert = ProcessNeedRevertGame(cData.refreshBalanceData.logicSeq);
                    break;

                default:
                    break;
            }

            return bNeedRevert;
        }

        /// <summary>
        /// Accepts a server sequence equal to the local one or one or two ahead, and adopts it.
        /// Example: local 5 accepts 5, 6 or 7 and becomes that value; 8 or 4 sets LogicSeq to -1,
        /// delays the heartbeat check by two seconds and asks for reconnect confirmation, after
        /// which RefreshRoomIfReconnect rebuilds the room since -1 never matches the server.
        /// </summary>
        bool ProcessNeedRevertGame(int iSeq)
        {
            Debug.LogError("ISEQ:" + iSeq + ":" + LogicSeq);
            if (LogicSeq != iSeq && LogicSeq != iSeq - 1 && LogicSeq != iSeq - 2)
            {
                Debug.LogError("ProcessNeedRevertGame:" + iSeq + ":" + LogicSeq);
                LogicSeq = -1;
                __GameNetManager.SetGetHeartTime(Time.realtimeSinceStartup + 2f);
                __GameNetManager.SendReconnectConfirm();
                return true;
            }

            LogicSeq = iSeq;
            return false;
        }

        void UpdateRoomMessage(string strMessage)
        {
        }
        #endregion

        #region ChangeGameData

        /// <summary>
        /// Clamps level into 1..kMaxLevel and, outside the free game, turns a symbol count above
        /// its total into whole levels gained plus a remainder. Example: level 2, num 25, total 10
        /// gives level 4 and num 5; if the new level passes kMaxLevel it becomes level % 4 + 1. A
        /// count exactly equal to total is left as is, and the division relies on total being
        /// positive whenever num exceeds it.
        /// </summary>
        void ChangeLevelWhilePerStageEnd(ref int level, ref int num, int total)
        {
            level = Mathf.Clamp(level, 1, kGameConstTime.kMaxLevel);
            if (_curGameStatus != eGameState.enGameState_In_SmallGame)
            {
                if (num > total)
                {
                    level += num / total;
                    level = level > kGameConstTime.kMaxLevel ? level % 4 + 1 : level;
                    num %= total;
                }
            }
        }

        /// <summary>
        /// Keeps the flag and the bet and player controls in step; call this instead of setting
        /// _bIsPlayByMyself alone when the controls must follow.
        /// </summary>
        private void ChangeStatusWhilePlayByMyseld(bool bybyb)
        {
            _bIsPlayByMyself = bybyb;
            m_UIScp.EnableBetBtn(bybyb);
            m_PlayerInfoScp.EnableOperate(bybyb);
        }

        /// <summary>
        /// In the normal game a next spin is scheduled only in long-press mode, with buttons locked
        /// meanwhile; otherwise buttons are freed and nothing is scheduled. The free game always
        /// schedules, since its spins run on their own.
        /// </summary>
        private void PrepareNextAutoSpin(bool bImmediately)
        {
            if (_curGameStatus != eGameState.enGameState_In_SmallGame)
            {
                if (m_SpinButtonScp.GetClickStatus == UIGame21SpinButton.SpinClickStatus.LongStatus)
                {
                    m_SpinButtonScp.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.CanNotClick);
                    m_SpinButtonScpV.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.CanNotClick);
                }
                else
                {
                    m_SpinButtonScp.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.Defalut);
                    m_SpinButtonScpV.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.Defalut);
                    return;
                }
            }

            if (bImmediately)
                _fAutoNextTime = Time.time;
            else
                _fAutoNextTime = Time.time + kGameConstTime.fAutoSpinInterval;
        }

        /// <summary>
        /// _curGameLevel is cast straight to eSoundFunc, so the level number selects the
        /// normal-game background music; the free game hides both spin buttons regardless of whose
        /// turn it is.
        /// </summary>
        private void ChangeGameState(eGameState eGameType)
        {
            _curGameStatus = eGameType;
            m_UIScp.EnableRules(eGameType, _curGameLevel);

            if (eGameType == eGameState.enGameState_In_SmallGame)
            {
                m_SpinButtonScp.gameObject.SetActive(false);
                m_SpinButtonScpV.gameObject.SetActive(false);

                SoundManager.GetInstance().ChangeBGM(eSoundFunc.BIRDSPARTY_BG_FREE);
            }
            else
            {
                m_SpinButtonScp.gameObject.SetActive(_bIsPlayByMyself);
                m_SpinButtonScpV.gameObject.SetActive(_bIsPlayByMyself);

                SoundManager.GetInstance().ChangeBGM((eSoundFunc)_curGameLevel);
            }
        }

        /// <summary>
        /// Moves add steps through the bet list from the current bet, wrapping at both ends.
        /// Example: list [10,20,50] with current 20 and add +1 sends 50; from 50, +1 wraps to 10.
        /// If the current bet is not in the list the search ends at Length, so -1 picks the last
        /// entry.
        /// </summary>
        void ProcessSidBarBetChange(int add)
        {
            if (!ProcessBetArray())
                return;

            int index = _curBetCount;
            int iIndex = 0;
            for (iIndex = 0; iIndex < _iBetArray.Length; iIndex++)
                if (index == _iBetArray[iIndex])
                    break;

            iIndex += add;
            while (iIndex < 0)
                iIndex += _iBetArray.Length;

            while (iIndex >= _iBetArray.Length)
                iIndex -= _iBetArray.Length;

            SendChangeBet_CMD(iIndex);
        }

        /// <summary>
        /// Ignores indexes outside the bet list, so SendChangeBet_CMD only gets valid positions
        /// from the menu.
        /// </summary>
        void ChangeBetByMenu(int iIndex)
        {
            if (!ProcessBetArray())
                return;

            if (iIndex < 0 || _iBetArray.Length <= iIndex)
                return;

            SendChangeBet_CMD(iIndex);
        }

        /// <summary>
        /// Returns false without sending while another player holds the seat; a successful send
        /// bumps LogicSeq and cancels any scheduled automatic spin.
        /// </summary>
        bool SendStartGame_CMD()
        {
            if (!_bIsPlayByMyself)
                return false;

            BirdsPartyProto.CS_SUBS_GAME_START tempA = new BirdsPartyProto.CS_SUBS_GAME_START();
            tempA.LineCount = 0;
            tempA.iBet = _curBetCount;
            tempA.bIsAuto = false;
            int subCmd = 1;
            string gameFrame = JsonUtility.ToJson(tempA);

            // The game frame is serialised to JSON first and then nested as a string inside the
            // outer game-message envelope.
            __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = gameID, subcmd = subCmd, data = gameFrame }));
            AddLogicSeq();
            _fAutoNextTime = -1;
            return true;
        }

        /// <summary>
        /// Sends an empty start body for a free spin; the server decides the spin, so nothing from
        /// the current bet is filled in.
        /// </summary>
        void SendSmallGameStart_CMD()
        {
            if (!_bIsPlayByMyself)
                return;

            BirdsPartyProto.CS_SUBS_GAME_START tempA = new BirdsPartyProto.CS_SUBS_GAME_START();
            int subCmd = 2;
            string gameFrame = JsonUtility.ToJson(tempA);

            __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = gameID, subcmd = subCmd, data = gameFrame }));
            AddLogicSeq();
        }

        /// <summary>
        /// idx must already be a valid index into _iBetArray; both callers check this, but the
        /// method itself does not.
        /// </summary>
        internal void SendChangeBet_CMD(int idx)
        {
            BirdsPartyProto.CS_SUBS_BROAD_CHANGE_BET tempA = new BirdsPartyProto.CS_SUBS_BROAD_CHANGE_BET();
            tempA.bet = _iBetArray[idx];
            string gameFrame = JsonUtility.ToJson(tempA);
            int subCmd = 10;

            __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = gameID, subcmd = subCmd, data = gameFrame }));
            AddLogicSeq();
        }

        void AddLogicSeq()
        {
            LogicSeq++;
        }
        #endregion

        #region ProcessSomeData
        /// <summary>
        /// Bet changes are allowed only while the grid is idle, no free game is pending, this
        /// player holds the seat and a bet list has been received.
        /// </summary>
        bool ProcessBetArray()
        {
            if (m_MidSpriteScp.GetStatus != UIGame21MidSprite.MidSprite_Status.Default)
                return false;

            if (_bHaveSmallGame)
                return false;

            if (!_bIsPlayByMyself)
                return false;

            if (_iBetArray == null)
                return false;

            return true;
        }

        /// <summary>
        /// During this player's own free game leaving is refused with a tip; otherwise a second
        /// call closes an open confirmation box instead of opening another.
        /// </summary>
        internal void ProcessQuitGame()
        {
            if (_bIsPlayByMyself && _curGameStatus == eGameState.enGameState_In_SmallGame)
            {
                string sKey = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_EVROLIA_FREEGAME_LEAVE_LIMIT);
                ProcessShowMessage(sKey);
                return;
            }

            if (_gTuichuBox != null)
            {
                UIManager.CloseUI(UIManager.GetMessageBoxUI());
                _gTuichuBox = null;
            }
            else
            {
                _gTuichuBox = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
                UIMessageBoxPage mMessageBoxPage = _gTuichuBox.GetComponent<UIMessageBoxPage>();
                if (mMessageBoxPage != null)
                {
                    // OK starts the return to the lobby; cancel closes the box and clears
                    // _gTuichuBox so the next request opens a new one.
                    mMessageBoxPage.ShowBoxContent(MessageBoxType.enMessageBoxType_OK_CACNEL,
                    LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE),
                    LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BACKPAGE_BACK_MAKESURE),
                    delegate (MessageButtonType status) {
                        if (status == MessageButtonType.OK)
                        {
                            ProcessBackLobbyEvent();
                        }
                        else
                        {
                            UIManager.CloseUI(UIManager.GetMessageBoxUI());
                            _gTuichuBox = null;
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Shows a short one-second tip; a missing tips page or component is skipped without error.
        /// </summary>
        internal void ProcessShowMessage(string sMessage)
        {
            GameObject tGameObj = UIManager.OpenUI(UIManager.GetTipsUI(), false);
            if (tGameObj != null)
            {
                UITipsPage mTipsPage = tGameObj.GetComponent<UITipsPage>();
                if (mTipsPage != null)
                {
                    mTipsPage.OpenTipsPage(sMessage, 1f);
                }
            }
        }

        void ProcessExitClick()
        {
            ProcessQuitGame();
        }

        /// <summary>
        /// A tap spins only when the grid is idle, no free game runs and the main button is not
        /// locked; the sound and button lock follow only if the request was really sent.
        /// </summary>
        void ProcessSpinClick()
        {
            if (m_MidSpriteScp.GetStatus == UIGame21MidSprite.MidSprite_Status.Default && _curGameStatus != eGameState.enGameState_In_SmallGame && m_SpinButtonScp.GetStatus != UIGame21SpinButton.SpinBtnStatus.CanNotClick)
            {
                if (SendStartGame_CMD())
                {
                    SoundManager.GetInstance().SetSEValue(eSoundFunc.BIRDSPARTY_BUTTON_SPIN);
                    m_SpinButtonScp.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.CanNotClick);
                    m_SpinButtonScpV.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.CanNotClick);
                }
            }
        }

        /// <summary>
        /// Entering long-press mode sends the first spin at once; the following ones come from
        /// PrepareNextAutoSpin and Update after each drop ends.
        /// </summary>
        void ProcessSpinLongClick(UIGame21SpinButton.SpinClickStatus tStatus)
        {
            if (_curGameStatus == eGameState.enGameState_In_SmallGame)
            {
                return;
            }

            if (tStatus == UIGame21SpinButton.SpinClickStatus.LongStatus)
            {
                SendStartGame_CMD();
            }
        }

        /// <summary>
        /// Maps the grid's animation phase onto both spin buttons: dropping and exploding both show
        /// the stop-scroll state, settlement its own, idle and anything else the default.
        /// </summary>
        void ProcessStatusChange(UIGame21MidSprite.MidSprite_Status status)
        {
            switch (status)
            {
                case UIGame21MidSprite.MidSprite_Status.Default:
                    m_SpinButtonScp.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.Defalut);
                    m_SpinButtonScpV.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.Defalut);
                    break;

                case UIGame21MidSprite.MidSprite_Status.Drop:
                    m_SpinButtonScp.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.StopScroll);
                    m_SpinButtonScpV.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.StopScroll);
                    break;

                case UIGame21MidSprite.MidSprite_Status.Explosion:
                    m_SpinButtonScp.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.StopScroll);
                    m_SpinButtonScpV.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.StopScroll);
                    break;

                case UIGame21MidSprite.MidSprite_Status.Settlement:
                    m_SpinButtonScp.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.StopSettlement);
                    m_SpinButtonScpV.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.StopSettlement);
                    break;

                default:
                    m_SpinButtonScp.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.Defalut);
                    m_SpinButtonScpV.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.Defalut);
                    break;
            }
        }

        /// <summary>
        /// Called on each explosion with the running win; when more than five symbols explode and
        /// the pending stage differs from the shown one, it marks addCount progress cells downward.
        /// Example: shown level kMaxLevel-1, total 10, count 3, addCount 2 starts at index 6 and
        /// updates 6 and 5; the loop stops early at index 0.
        /// </summary>
        void ProcessSetTotalWinCoin(long totalWin, int symbolCount, int addCount)
        {
            m_UIScp.UpdateTotalWinCoin(totalWin);
            if (symbolCount <= 5)
                return;

            if (_curGameLevel == _willGameLevel && _curGameSymbolCount == _willGameSymbolCount)
                return;

            if (_curGameLevel < kGameConstTime.kMaxLevel)
            {
                for (int index = (kGameConstTime.kMaxLevel - _curGameLevel) * _curGameSymbolTotal - _curGameSymbolCount - 1, i = 0; i < addCount && index >= 0; index--, i++)
                    m_MidSpriteScp.UpdateShowContentItem(index, _curGameStatus == eGameState.enGameState_In_SmallGame ? kGameConstTime.kMaxLevel + 1 : _curGameLevel);
            }

            _curGameSymbolCount += addCount;
            m_UIScp.UpdateNeedSymbol(_curGameSymbolCount, _curGameSymbolTotal);
        }

        /// <summary>
        /// End of one spin's drop animation: stops leftover animations, restores the shown progress
        /// and win, then picks what happens next. A pending kick wins over everything, then a new
        /// free game, then a level change, and otherwise the pending values are committed and the
        /// next automatic spin is scheduled.
        /// </summary>
        void ProcessDropOver()
        {
            StopAllAction();
            UpdateMidData(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.UpdateTotalWinCoin(_curTotalWin);

            if (_curGameStatus == eGameState.enGameState_Init || _curGameStatus == eGameState.enGameState_In_CommonGame)
            {
                m_PlayerInfoScp.UpdateTurnState(true);
                if (_curTotalWin > 0)
                    SoundManager.GetInstance().SetSEValue(eSoundFunc.BIRDSPARTY_BET_ADD);

                if (_bKnickFromServerForGetoutAfterScroll)
                {
                    ProcessKickPlayer();
                    return;
                }

                if (_bHaveSmallGame)
                    StartFreeGameCor();
                else if (_willGameLevel != _curGameLevel)
                    StartLevelChangeCor();
                else
                {
                    ProcessLightEnd();
                    UpdateMidData(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
                    PrepareNextAutoSpin(false);
                }
            }
            else if (_curGameStatus == eGameState.enGameState_In_SmallGame)
            {
                // The free game ends only when no free spins remain and no extra free game was
                // awarded by the last spin.
                if (_freeGameTimes == 0 && !_bHaveSmallGame)
                    StartStageEndSignalCor();
                else
                {
                    ProcessLightEnd();
                    UpdateMidData(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
                    PrepareNextAutoSpin(false);
                }
            }
        }

        /// <summary>
        /// Copies the pending stage values into the shown ones and normalises them, so a count
        /// above its total turns into a level gain here.
        /// </summary>
        void ProcessLightEnd()
        {
            _curGameLevel = _willGameLevel;
            _curGameSymbol = _willGameSymbol;
            _curGameSymbolCount = _willGameSymbolCount;
            _curGameSymbolTotal = _willGameSymbolTotal;
            ChangeLevelWhilePerStageEnd(ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal);
        }

        /// <summary>
        /// Stops both child animations and both coroutines and clears their handles, so the
        /// Start*Cor helpers never stop a coroutine that already ended.
        /// </summary>
        void StopAllAction()
        {
            m_MidSpriteScp.StopAllAnimation();
            m_UIScp.StopAllAnimation();

            if (_freeGameCor != null)
            {
                StopCoroutine(_freeGameCor);
                _freeGameCor = null;
            }

            if (_levelChangeCor != null)
            {
                StopCoroutine(_levelChangeCor);
                _levelChangeCor = null;
            }
        }

        void StartLevelChangeCor()
        {
            if (_levelChangeCor != null)
                StopCoroutine(_levelChangeCor);

            _levelChangeCor = StartCoroutine(PlayLevelChangeCor());
        }

        void StartFreeGameCor()
        {
            if (_freeGameCor != null)
                StopCoroutine(_freeGameCor);

            _freeGameCor = StartCoroutine(PlayFreeGameCor());
        }

        void StartStageEndSignalCor()
        {
            if (_freeGameCor != null)
                StopCoroutine(_freeGameCor);

            _freeGameCor = StartCoroutine(PlayStageEndSignalCor());
        }

        /// <summary>
        /// Builds a column-major grid from the server's symbol list: symbols are sorted by posx
        /// then posy, grouped by column, and each column array is sized by its highest posy plus
        /// one. Array.Sort works on the passed array itself, so the caller's symbol order is
        /// changed too.
        /// </summary>
        int[][] ChangeDataToArray(SymbolInfo[] radio)
        {
            // 1. localdata reorder
            SymbolInfo[] rr = radio;
            // The number of columns depends on the shown level, so _curGameLevel must be set
            // before this is called.
            int nLevel = kGameConstTime.GetColumnCount(_curGameLevel);

            int[][] nRadio = new int[nLevel][];

            if (radio != null)
            {
                SymbolInfo[] wr = rr;
                System.Array.Sort(wr, (a, b) =>
                {
                    if (a.posx < b.posx)
                        return -1;
                    if (a.posx > b.posx)
                        return 1;

                    if (a.posy < b.posy)
                        return -1;
                    if (a.posy > b.posy)
                        return 1;

                    return 0;
                });

                SymbolInfo tB = null;
                List<SymbolInfo> tList = new List<SymbolInfo>() { rr[0] };
                int nCurrentIndex = rr[0].posx;
                int nCount = rr.Length - 1;
                for (int j = 1; j <= nCount; j++)
                {
                    tB = rr[j];
                    if (tB.posx == nCurrentIndex && j < nCount)
                    {
                        tList.Add(tB);
                        continue;
                    }

                    if (j == nCount)
                        tList.Add(tB);

                    nRadio[nCurrentIndex] = new int[tList[tList.Count - 1].posy + 1];
                    tList.ForEach((a) => { nRadio[a.posx][a.posy] = a.symbol; });
                    tList.Clear();
                    tList.Add(tB);
                    nCurrentIndex = tB.posx;
                }
                tList.Clear();
            }

            // 2. The first col must be the last col
            if (_curGameLevel == kGameConstTime.kMaxLevel)
            {
                // The first column is cloned before the shift overwrites its slot with the second
                // column's reference.
                int[] result = nRadio[0].Clone() as int[];
                int i = 0, j = 1;
                while (j < nLevel)
                    nRadio[i++] = nRadio[j++];

                nRadio[nLevel - 1] = result;
            }

            return nRadio;
        }
        #endregion

        #region CoroutineAction

        /// <summary>
        /// Locks the spin buttons, waits, plays the band and loading animations from the old to the
        /// new level, then commits the pending values and refreshes state, music and progress. When
        /// the new level is 1 the bottom line animation is shown before the next automatic spin is
        /// scheduled.
        /// </summary>
        IEnumerator PlayLevelChangeCor()
        {
            m_SpinButtonScp.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.CanNotClick);
            m_SpinButtonScpV.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.CanNotClick);

            yield return new WaitForSeconds(kGameConstTime.fPlaySleepTime);
            SoundManager.GetInstance().SetSEValue(eSoundFunc.BIRDSPARTY_LEVEL_CHANGE);
            float velocity = m_MidSpriteScp.GetDropVelocity();
            // The band animation speed is the grid's drop velocity scaled by the column count of
            // the old level.
            velocity = kGameConstTime.GetColumnCount(_curGameLevel) * velocity;
            yield return m_UIScp.ChangeBandAnimationShow(_curGameLevel, velocity);
            yield return m_UIScp.ChangeLoadAnimation(_curGameLevel, _willGameLevel);

            ProcessLightEnd();
            ChangeGameState(_curGameStatus);

            UpdateMidData(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.UpdateNeedSymbol(_curGameSymbolCount, _curGameSymbolTotal);
            if (_willGameLevel == 1)
            {
                yield return m_MidSpriteScp.StartShowBottomLine();
            }

            PrepareNextAutoSpin(false);
            _levelChangeCor = null;
            StopAllAction();
        }

        /// <summary>
        /// Runs after the last free spin: plays the coin shower for the free-game win, loads from
        /// the free-game view back to the normal level, then either runs a level change in place or
        /// commits the pending values and schedules the next spin.
        /// </summary>
        IEnumerator PlayStageEndSignalCor()
        {
            yield return new WaitForSeconds(kGameConstTime.fPlaySleepTime);
            SoundManager.GetInstance().SetSEValue(eSoundFunc.BIRDSPARTY_COIN_RAINING);
            yield return m_UIScp.CleanGameCoinAnimationShow(_curTotalWin);
            // The pending values are normalised before the comparison below, so a count that
            // overflowed during the free game is seen as a level change.
            ChangeLevelWhilePerStageEnd(ref _willGameLevel, ref _willGameSymbolCount, _willGameSymbolTotal);

            yield return m_UIScp.ChangeLoadAnimation(kGameConstTime.kMaxLevel + 1, _curGameLevel);
            ChangeGameState(eGameState.enGameState_In_CommonGame);
            UpdateMidData(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
            m_PlayerInfoScp.UpdateTurnState(true);
            if (_curTotalWin > 0)
                SoundManager.GetInstance().SetSEValue(eSoundFunc.BIRDSPARTY_BET_ADD);
            ChangeLevelWhilePerStageEnd(ref _willGameLevel, ref _willGameSymbolCount, _willGameSymbolTotal);
            if (_curGameLevel != _willGameLevel)
            {
                yield return PlayLevelChangeCor();
            }
            else
            {
                ProcessLightEnd();
                UpdateMidData(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);
                m_UIScp.UpdateNeedSymbol(_willGameSymbolCount, _willGameSymbolTotal);

                PrepareNextAutoSpin(false);
            }
        }

        /// <summary>
        /// Hides the spin buttons and clears the shown win, shows the free-game banner at the
        /// centre of the free symbols, opens the side band and loads the free-game view. It then
        /// commits the pending values, switches to the free game with the counter at 0 of 10,
        /// resets the free-game win and schedules the first free spin.
        /// </summary>
        IEnumerator PlayFreeGameCor()
        {
            m_PlayerInfoScp.UpdateTurnState(true);
            m_UIScp.UpdateTotalWinCoin(0);
            m_SpinButtonScp.gameObject.SetActive(false);
            m_SpinButtonScpV.gameObject.SetActive(false);
            yield return new WaitForSeconds(kGameConstTime.fPlaySleepTime);
            SoundManager.GetInstance().SetSEValue(eSoundFunc.BIRDSPARTY_WIN_FREE);
            var pos = m_MidSpriteScp.GetFreeSymbolCenter();
            yield return m_UIScp.ShowFreeGameFlagAnimation(_freeGameOverride, pos.Item1, pos.Item2);
            m_MidSpriteScp.OpenLeftLeftBand();
            yield return m_UIScp.ChangeLoadAnimation(_curGameLevel, kGameConstTime.kMaxLevel + 1);

            ProcessLightEnd();
            ChangeGameState(eGameState.enGameState_In_SmallGame);
            UpdateMidData(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);

            m_UIScp.UpdateFreeGameCount(0, 10);
            _curTotalWin = 0;
            PrepareNextAutoSpin(false);
        }
        #endregion

        #region ReceiveCMD
        /// <summary>
        /// Applies the bet the server confirmed; the local bet only changes here, never when the
        /// request is sent.
        /// </summary>
        void ProcessChangeBetSucceed(SC_SUBS_BROAD_CHANGE_BET tData)
        {
            SoundManager.GetInstance().SetSEValue(eSoundFunc.BIRDSPARTY_BET);
            _curBetCount = tData.bet;
            m_UIScp.SetCurBetCount(_curBetCount);
            m_UIScp.SetCurBetCoinDown();
        }

        /// <summary>
        /// Stores the server result as pending values, with the shown level set to the stage before
        /// the spin, so the grid animates from the old stage; the shown symbol count stays
        /// unchanged until ProcessLightEnd. ProcessObject then starts the drop, whose callbacks
        /// lead to ProcessDropOver.
        /// </summary>
        void ProcessGameStart(SC_SUBS_GAME_START tData)
        {
            Debug.Log("Game start -----------------");
            _bHaveSmallGame = tData.bHaveSmallGame;

            _curTotalWin = tData.iTotalWinScore / betCoinBase;
            _curTotalWin = tData.iTotalWinScore;

            _curBetCount = tData.iBet;
            _curGameSymbol = tData.curStageSymbol;
            _willGameSymbol = tData.curStageSymbol;
            _willGameSymbolCount = tData.curStageSymbolCnt;
            _willGameSymbolTotal = tData.curStageSymbolTotal;

            _willGameLevel = tData.curStage;
            _curGameLevel = tData.lastStage;

            _freeGameOverride = tData.freeGameOverride;
            StopAllAction();

            m_UIScp.UpdateFreeGameCoin(0);
            ChangeGameState(eGameState.enGameState_In_CommonGame);
            m_UIScp.UpdateNeedSymbol(_curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.SetCurBetCount(tData.iBet);
            m_UIScp.SetCurPeriod(tData.periode);
            m_UIScp.SetCurOverride(tData.freeGameOverride);
            m_PlayerInfoScp.UpdatePlayerCoin(tData.curJetton);
            m_PlayerInfoScp.UpdatePerWin(_curBetCount * betCoinBase);
            // ChangeDataToArray runs before the deletion list is shifted, and both depend on
            // _curGameLevel having just been set to the previous stage.
            m_MidSpriteScp.SetObject(ChangeDataToArray(tData.allSymbol));
            UpdateDelArrayForLeftBand(tData.delInfo);

            m_MidSpriteScp.ProcessObject(tData.delInfo, tData.iTotalWinScore, _curGameSymbol, 0, _curBetCount);
        }

        /// <summary>
        /// Applies one free spin: stores the remaining spins and pending stage values, switches to
        /// the free-game view and starts the drop. ProcessObject receives the running win from
        /// before this spin, and _curTotalWin is overwritten with the server total only afterwards.
        /// </summary>
        void ProcessGameSmallStart(SC_SUBS_GAME_SMALLGAME_START tData)
        {
            _freeGameTimes = tData.curTotalFreeTimes - tData.curUseFreeTimes;
            _bHaveSmallGame = tData.bAddSmallGame;
            _curGameSymbol = tData.curStageSymbol;
            _willGameSymbol = tData.curStageSymbol;
            _willGameSymbolCount = tData.curStageSymbolCnt;
            _willGameSymbolTotal = tData.curStageSymbolTotal;

            _willGameLevel = tData.curStage;
            _freeGameOverride = tData.freeGameOverride;

            StopAllAction();
            ChangeGameState(eGameState.enGameState_In_SmallGame);

            m_PlayerInfoScp.UpdatePlayerCoin(tData.curJetton);
            m_UIScp.SetCurBetCount(_curBetCount);
            m_UIScp.UpdateNeedSymbol(_curGameSymbolCount, _curGameSymbolTotal);
            m_UIScp.UpdateFreeGameCount(tData.curUseFreeTimes, tData.curTotalFreeTimes);
            m_UIScp.SetCurOverride(tData.freeGameOverride);

            m_MidSpriteScp.SetObject(ChangeDataToArray(tData.allSymbol));
            UpdateDelArrayForLeftBand(tData.delInfo);

            m_MidSpriteScp.ProcessObject(tData.delInfo, tData.iTotalWinScore, _curGameSymbol, _curTotalWin, _curBetCount);
            _curTotalWin = tData.iTotalWinScore;
        }

        /// <summary>
        /// When the leaving player is someone else, the seat falls back to this player; otherwise
        /// dialogs are closed and the leave result is applied.
        /// </summary>
        void ProcessGameStop(SC_SUBS_LEAVE tData)
        {
            if (tData.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id) != 0)
            {
                UpdateStatusWhilePlayReturn(ePlayerState.enPlayerState_Init, string.Empty);
                m_UIScp.UpdateFreeGameCoin(0);
                m_UIScp.SetCurBetCount(_curBetCount);
                ChangeStatusWhilePlayByMyseld(true);
                return;
            }

            UIManager.CloseUI(UIManager.GetMessageBoxUI());
            _gTuichuBox = null;
            UIManager.CloseUI(UIManager.WaitingUI);

            if (tData.result)
            {
                // A jetton value at or below -999999999 leaves the stored coin total untouched.
                if (tData.jetton > -999999999)
                    LMMonoSingleton<LoginManager>.GetInstance().setAllCoin(tData.jetton);

                string sResult = tData.reason;
                _sKnickReason = sResult;

                // Spectators are sent out at once; during a running normal-game spin the kick
                // waits for the drop to end; otherwise bMustOut decides between leaving now and
                // waiting for the next drop end.
                if (!_bIsPlayByMyself)
                    ProcessKickPlayer();
                else if (m_MidSpriteScp.GetStatus != UIGame21MidSprite.MidSprite_Status.Default && _curGameStatus == eGameState.enGameState_In_CommonGame)
                    _bKnickFromServerForGetoutAfterScroll = true;
                else if (tData.bMustOut)
                    ProcessKickPlayer();
                else
                    _bKnickFromServerForGetoutAfterScroll = true;
            }
            else
            {
                GameManager.tran(tData.reason, GameManager.MsgType.enType_Tip);
            }
        }

        /// <summary>
        /// Only acts while the game state is active, so a second kick after switching to the home
        /// state does nothing.
        /// </summary>
        void ProcessKickPlayer()
        {
            if (__StateStack._NowStateScriptName() == "CStateGame")
            {
                __StateStack.SwitchState("CStateHome", false);
                LMMonoSingleton<LobbyManager>.GetInstance().RequestReturnLobby(GameManager.tran(_sKnickReason));
            }
        }
        #endregion

        #region GlobalEventFunction
        /// <summary>
        /// Records the function to return to, shows the waiting screen, and sends the back-to-lobby
        /// command; the screen is closed in ProcessGameStop when the leave reply arrives.
        /// </summary>
        internal void ProcessBackLobbyEvent()
        {
            LMMonoSingleton<GameManager>.GetInstance().SetNextFunc(enFunc.enFunc_BirdParty);
            UIManager.OpenUI(UIManager.WaitingUI, false);

            ClientProto.CS_CMD_ROOM_BACKLOBBY tempA = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
            tempA.cmd = 32;
            string sMessage = JsonUtility.ToJson(tempA);
            __GameNetManager.SendMsg(sMessage, false);
        }

        /// <summary>
        /// Rebuilds the room from the stored room-enter body: sequence, multiplier, bet, stage, bet
        /// list, seat owner and player state, then replays the server's last sub-message and
        /// refreshes the progress display. Missing room info or private data is logged, but the
        /// code goes on to read them.
        /// </summary>
        void BecomeCurrentRoom()
        {
            SC_CMD_ROOM_ENTER_body resInfo = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (resInfo == null) return;

            StopAllAction();

            ClientProto.FixRoomInfo roomInfo = resInfo.roomInfo;
            if (roomInfo == null) Debug.LogError("RoomInfo is null !!");
            string gameinfo = roomInfo.fixRoomPrivate;
            if (gameinfo == null) Debug.LogError("fixRoomPrivate is null!!");

            TableInfo tableInfo = JsonUtility.FromJson<BirdsPartyProto.TableInfo>(gameinfo);

            _bIsPlayByMyself = true;

            LogicSeq = tableInfo.logicSeq;
            betCoinBase = tableInfo.roomType == 0 ? 1 : tableInfo.roomType;
            _curBetCount = tableInfo.betCnt;
            _bHaveSmallGame = false;
            _curGameLevel = tableInfo.stageInfo.curStage;
            _curGameSymbol = tableInfo.stageInfo.curStageSymbol;
            _curGameSymbolCount = tableInfo.stageInfo.curStageSymbolCnt;
            _curGameSymbolTotal = tableInfo.stageInfo.curStageSymbolTotal;
            _bKnickFromServerForGetoutAfterScroll = false;

            _iBetArray = tableInfo.betArry;

            // Stage normalisation is skipped in the free game because ChangeLevelWhilePerStageEnd
            // does not convert counts there.
            if (tableInfo.gameStatus != eGameState.enGameState_In_SmallGame)
                ChangeLevelWhilePerStageEnd(ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal);

            ChangeGameState(tableInfo.gameStatus);

            if (resInfo.memberlist.Length > 0)
            {
                m_PlayerInfoScp.UpdateMyPlayerInfo(resInfo.memberlist[0].icon, resInfo.memberlist[0].jetton, resInfo.memberlist[0].name);
                // The first member in the list holds the seat; any other account only watches the
                // game.
                _bIsPlayByMyself = resInfo.memberlist[0].id.Equals(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id);
            }

            ChangeStatusWhilePlayByMyseld(_bIsPlayByMyself);

            m_UIScp.SetCurPeriod(tableInfo.gameUniqueId);
            m_UIScp.SetCurTableID(roomInfo.roomid);
            m_UIScp.SetCurBetCount(_curBetCount);
            m_UIScp.UpdateFreeGameCoin(0);
            m_UIScp.SetCurBetCoinDown();
            m_UIScp.SetBetList(tableInfo.betArry);
            m_UIScp.UpdateNeedSymbol(_curGameSymbolCount, _curGameSymbolTotal);
            UpdateStatusWhilePlayReturn((ePlayerState)tableInfo.playerState, tableInfo.sceneInfo);

            m_SpinButtonScp.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.Defalut);
            m_SpinButtonScpV.UpdateStatus(UIGame21SpinButton.SpinBtnStatus.Defalut);

            // Replay happens after the bet and state fields are set, since the replayed handlers
            // read _curBetCount, betCoinBase and the stage fields.
            ProcessRoundStatus(tableInfo.lastSubMessage);

            UpdateMidData(_curGameLevel, _curGameSymbolCount, _curGameSymbolTotal);

            GameObject tGameObj = UIManager.OpenUI(UIManager.GetTipsUI(), false);
            if (tGameObj != null)
            {
                UITipsPage mTipsPage = tGameObj.GetComponent<UITipsPage>();
                if (mTipsPage != null)
                {
                    string strFormat = string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_EVROLIA_OPEN_ROOM_TIPS), 1, betCoinBase);
                    mTipsPage.OpenTipsPage(strFormat, 2f);
                }
            }
        }

        /// <summary>
        /// Replays the server's last sub-message after entering or reconnecting. It calls
        /// ProcessReverceGameData directly, so no sequence check is made, and any parsing failure
        /// is logged instead of stopping the room setup.
        /// </summary>
        void ProcessRoundStatus(string status_info)
        {
            if (string.IsNullOrEmpty(status_info)) return;
            SC_CMD_GAME_MESSAGE resInfo = JsonUtility.FromJson<SC_CMD_GAME_MESSAGE>(status_info);
            if (!resInfo.gameid.Equals(gameID))
                return;

            try
            {
                GameMessageData tData = new GameMessageData();
                tData.subCmd = resInfo.subcmd;
                bool bNeedDoForRevert = true;
                switch ((eSubCmd)resInfo.subcmd)
                {
                    case eSubCmd.SUBS_GAME_START:
                        tData.startData = JsonUtility.FromJson<SC_SUBS_GAME_START>(resInfo.body.privatedata);
                        // A start that changed the stage is not replayed; only the player's win
                        // and coin figures are refreshed for same-stage starts.
                        if (tData.startData.lastStage != tData.startData.curStage)
                        {
                            bNeedDoForRevert = false;
                            break;
                        }
                        m_PlayerInfoScp.UpdatePerWin(_curBetCount * betCoinBase);
                        m_PlayerInfoScp.UpdateTotalWin(tData.startData.iTotalWinScore * betCoinBase);
                        m_PlayerInfoScp.UpdatePlayerCoin(tData.startData.curJetton);
                        break;

                    case eSubCmd.SUBS_GAME_SMALLGAME_START:
                        tData.smallStartData = JsonUtility.FromJson<SC_SUBS_GAME_SMALLGAME_START>(resInfo.body.privatedata);
                        m_UIScp.UpdateFreeGameCoin(tData.smallStartData.iTotalWinScore);
                        // When every free spin is used the free game is over: the stage is
                        // normalised and the normal game is shown without replaying the spin.
                        if (tData.smallStartData.curUseFreeTimes - tData.smallStartData.curTotalFreeTimes >= 0)
                        {
                            bNeedDoForRevert = false;
                            tData.smallStartData = null;

                            ChangeLevelWhilePerStageEnd(ref _curGameLevel, ref _curGameSymbolCount, _curGameSymbolTotal);
                            ChangeGameState(eGameState.enGameState_In_CommonGame);
                            break;
                        }
                        m_PlayerInfoScp.UpdateTotalWin(tData.smallStartData.iTotalWinScore * betCoinBase);

                        // The shown free-game win is the server total minus this spin's
                        // deleted-symbol wins, so the replayed animation can add them back.
                        _curTotalWin = tData.smallStartData.iTotalWinScore;
                        if (tData.smallStartData.delInfo != null)
                            for (int i = 0; i < tData.smallStartData.delInfo.Length; i++)
                                _curTotalWin -= tData.smallStartData.delInfo[i].winScore;
                        m_UIScp.UpdateFreeGameCoin(_curTotalWin);
                        break;

                    case eSubCmd.SUBS_LEAVE:
                        tData.leaveData = JsonUtility.FromJson<SC_SUBS_LEAVE>(resInfo.body.privatedata);
                        break;

                    case eSubCmd.SUBS_BROAD_CHANGE_BET:
                        tData.changeBetData = JsonUtility.FromJson<SC_SUBS_BROAD_CHANGE_BET>(resInfo.body.privatedata);
                        break;

                    default:
                        bNeedDoForRevert = false;
                        break;
                }

                if (bNeedDoForRevert)
                    ProcessReverceGameData(tData);
            }
            catch (Exception e)
            {
                Debug.LogError("reverce last command error! " + e.Message + " " + resInfo.subcmd);
            }
        }

        /// <summary>
        /// At the top level each deleted symbol's column is moved one to the left, with column 0
        /// wrapping to 5, to match the column shift done in ChangeDataToArray. Example: posx 3
        /// becomes 2 and posx 0 becomes 5. The symbols are changed in place.
        /// </summary>
        void UpdateDelArrayForLeftBand(DelSymbolList[] radio)
        {
            if (_curGameLevel == kGameConstTime.kMaxLevel)
                if (radio != null)
                    foreach (DelSymbolList list in radio)
                        foreach (SymbolInfo symbol in list.allPoint)
                        {
                            symbol.posx -= 1;
                            symbol.posx = symbol.posx < 0 ? 5 : symbol.posx;
                        }
        }
        #endregion

        #region UpdateUI

        //无限滚屏次数等更改
        void UpdateMidData(int curLevel, int curCount, int totalCount)
        {
            // Turns the count into remaining symbols and then into a flat position for the
            // progress strip. Example: total 10, count 3, level kMaxLevel-2 gives remaining 7 and
            // index 1*10+7 = 17. In the free game the index still uses the real level, but
            // kMaxLevel+1 is passed as the level to draw.
            curCount = totalCount - curCount;
            int indexA = (kGameConstTime.kMaxLevel - curLevel - 1) * totalCount + curCount;
            if (_curGameStatus == eGameState.enGameState_In_SmallGame) {
                curLevel = kGameConstTime.kMaxLevel + 1;			
            }
            m_MidSpriteScp.UpdateShowContentData(indexA, curLevel);
        }

        /// <summary>
        /// Routes a checked or replayed sub-message to its handler; stop-showresult and unknown
        /// sub-commands are ignored.
        /// </summary>
        void ProcessReverceGameData(GameMessageData cData)
        {
            switch ((eSubCmd)cData.subCmd)
            {
                case eSubCmd.SUBS_GAME_START:
                    ProcessGameStart(cData.startData);
                    break;

                case eSubCmd.SUBS_GAME_SMALLGAME_START:
                    ProcessGameSmallStart(cData.smallStartData);
                    break;

                case eSubCmd.SUBS_LEAVE:
                    ProcessGameStop(cData.leaveData);
                    break;

                case eSubCmd.SUBS_BROAD_CHANGE_BET:
                    ProcessChangeBetSucceed(cData.changeBetData);
                    break;

                case eSubCmd.SUBS_REFRESH_BALANCE:
                    ProcessRefreshBalance(cData.refreshBalanceData);
                    break;

                case eSubCmd.SUBS_STOP_SHOWRESULT:
                    break;
            }
        }

        /// <summary>
        /// Updates the wallet and marks the turn as not ready until the drop-end or free-game code
        /// sets it back.
        /// </summary>
        void ProcessRefreshBalance(SC_SUBS_REFRESH_BALANCE tData)
        {
            m_PlayerInfoScp.UpdatePlayerCoin(tData.allPacketJetton);
            m_PlayerInfoScp.UpdateTurnState(false);
        }

        void ProcessSpinClickEvent()
        {
            if (_bIsPlayByMyself)
                return;

            ProcessSpinClick();
        }

        /// <summary>
        /// Records the player state and picks the matching game view; only the free-game show state
        /// also reads the scene text for the free-game win and counter.
        /// </summary>
        void UpdateStatusWhilePlayReturn(ePlayerState status, string strInfor)
        {
            _curPlayerStatus = status;
            switch (status)
            {
                case ePlayerState.enPlayerState_None:
                case ePlayerState.enPlayerState_Init:
                    m_PlayerInfoScp.UpdateJoyState();
                    ChangeGameState(eGameState.enGameState_In_CommonGame);
                    break;

                case ePlayerState.enPlayerState_Sit:
                    ChangeGameState(eGameState.enGameState_In_CommonGame);
                    break;

                case ePlayerState.enPlayerState_Playing_CommonGame_Show:
                    ChangeGameState(eGameState.enGameState_In_CommonGame);
                    break;

                case ePlayerState.enPlayerState_Playing_Small_Game_Show:
                    ChangeGameState(eGameState.enGameState_In_SmallGame);
                    UpdateTotalAndFreeCount(strInfor);
                    break;

                case ePlayerState.enPlayerState_OffLine:
                    m_PlayerInfoScp.UpdateJoyState();
                    break;
            }
        }

        /// <summary>
        /// The scene text is JSON for FreeGame_Scene; its total win and free-spin counts go
        /// straight to the UI.
        /// </summary>
        void UpdateTotalAndFreeCount(string strData)
        {
            FreeGame_Scene temp = JsonUtility.FromJson<FreeGame_Scene>(strData);

            m_UIScp.UpdateFreeGameCoin(temp.totalWin);
            m_UIScp.UpdateFreeGameCount(temp.curFreeTimes, temp.TotalFreeTimes);
        }
        #endregion
    }
}
