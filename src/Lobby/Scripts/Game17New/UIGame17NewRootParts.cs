/*
 * Holds the shared state of Five Dragon's table controller: game and player state, auto play, the
 * bet, free-game and gamble amounts, and the handles of pending stage coroutines. Server messages
 * enter through DealGameMessage, which moves the logic sequence forward, then OnBroadCastMessage,
 * which dispatches on the sub-command to handlers that update the child views and this state. At
 * the end of each spin, ShowCommonWinScore picks the next step. Timed stages wait
 * Game17NewConfig.StageDelay, clear their own handle, then set the next game state.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    /// <summary>
    /// Five Dragon's (game 17) table, the part its three other files share: the page's parts (the reels, the texts,
    /// the buttons, the player's bar, the jackpot, the frame animations and their portrait twins), the table's state,
    /// and what those files call on each other.
    /// </summary>
    internal sealed partial class UIGame17NewRoot : MonoBehaviour
    {
        [SerializeField] private UIGame17NewButton m_GameButtonScp;
        [SerializeField] private UIGame17NewScrollWhirlScp m_ScrollWhirlScp;
        [SerializeField] private UIGame17NewScrollWhirlScp m_ScrollWhirlScpV;
        [SerializeField] private UIGame17NewGameText m_GameTextScp;
        [SerializeField] private UIGame17NewPlayerInfo m_PlayerInfoScp;
        [SerializeField] private UIGame17NewJackpot m_JackpotScp;
        [SerializeField] private UIGame17NewFrameAnimation m_FrameAniScp;
        [SerializeField] private UIGame17NewFrameAnimation m_FrameAniScpV;
        [SerializeField] private UIWhirlScp m_WhrilScp;

        [SerializeField] private GameObject m_MainGameRoot;
        [SerializeField] private GameObject m_MainGameRootV;
        [SerializeField] private GameObject m_FreeGameRoot;
        [SerializeField] private GameObject m_FreeGameRootV;
        [SerializeField] private GameObject m_FreeWinRoot;
        [SerializeField] private GameObject m_FreeWinRootV;
        [SerializeField] private GameObject m_JackpotRoot;
        [SerializeField] private GameObject m_FreeLianhuaRoot;
        [SerializeField] private GameObject m_FreeLianhuaRootV;
        [SerializeField] private GameObject m_FreeMuliteRoot;
        [SerializeField] private GameObject m_FreeMuliteRootV;
        [SerializeField] private GameObject m_PlayerHaveMainGameBetRoot;
        [SerializeField] private GameObject m_PlayerHaveMainGameBetRootV;
        [SerializeField] private GameObject m_PlayerHaveFreeGameRoot;
        [SerializeField] private GameObject m_PlayerHaveFreeGameRootV;
        [SerializeField] private GameObject m_ViewRootGo;
        [SerializeField] private GameObject m_ViewRootGoV;
        [SerializeField] private Image m_LianhuaChar;
        [SerializeField] private Image m_LianhuaCharV;
        [SerializeField] private Sprite m_PlusSpt;
        [SerializeField] private Sprite m_MultSpt;

        // pages opened over the table
        private GameObject m_RuleRoot;
        private GameObject m_GambleRoot;
        private UIGame17NewGamble m_GambleScp;
        private GameObject m_SelectDragonRoot;
        private UIGame17NewChoiceDragonPage m_SelectDragonPage;
        private GameObject _gTuichuBox;


        private string _gameId = UIRoomSlotMachine.GameDragonId;
        private string _sGameRoomKey = string.Empty;
        private string _sGameTag = string.Empty;
        private string _sKnickReason;
        private string _sSelectWildName = string.Empty;
        private string sseId;
        private int _iCmdSeq;
        /// <summary>
        /// The highest logic sequence taken from a table message. DealGameMessage only ever raises
        /// it, and IsRepeatedLogicSeq compares against it.
        /// </summary>
        private int _curGameSequence;
        private double _roomType = 1;

        private GameState _curGameStatus = GameState.enGameState_Init;
        private PlayerState _curPlayerStatus = PlayerState.enPlayerState_None;

        private bool _bIsMyPlayNow;
        private bool _bIsWhirlingNow;
        private bool _bIsTurbo;
        private bool _bIsAuto;
        private bool _bIsAutoPasume;
        private bool _bIsFreeGameWill;
        private bool _bIsFreeGameAdd;
        private bool _bIsJackpotWIll;
        private bool _bOpenGamble;
        private bool _bKnickFromServerForGetoutAfterScroll;
        private int _iAutoTimes;
        /// <summary>
        /// The line bet in display units: SetBetIndex stores a bet-table entry divided by 10, so 5
        /// becomes 0.5.
        /// </summary>
        private float _iBetCount;
        /// <summary>
        /// Starts at 25; RefreshBet shows it next to the line bet.
        /// </summary>
        private int _iLineCount = 25;
        /// <summary>
        /// Starts as an empty table, so SetBetIndex changes nothing until the table is filled.
        /// </summary>
        private int[] _iBetAray = new int[0];
        private int _iFreeTimes;
        private int _iFreeGameAllowTimes;
        private long _lCurTotalWin;
        private long _lFreeGameTotalWin;
        private long _lGambleAmount;
        private long _lLastServerTimestamp;

        /// <summary>
        /// Holds the realtimeSinceStartup value at which the next auto or free spin is due.
        /// SetAutoPlay and StartFreeGame set it back to -1.
        /// </summary>
        private float _fAutoNextTime = -1f;
        /// <summary>
        /// StartFreeGame sets this to the send time plus Game17NewConfig.RequestInterval; it starts
        /// at -1.
        /// </summary>
        private float _fLocalResendOrRecetStartTime = -1f;
        private float _fUpdateJackpotPoolTime;

        /// <summary>
        /// Each stage coroutine below sets its own handle back to null once its wait is over.
        /// </summary>
        private Coroutine _freeGameTriggerCor;
        private Coroutine _freeGameShowLianhuaCor;
        private Coroutine _freeGameWinCor;
        private Coroutine _gambleLeaveCor;
        private Coroutine _jackpotTriggerCor;
        private Coroutine _jackpotWinCor;

        private void OnDestroy()
        {
            // ReleaseAll runs first. The coin listener is then removed only if
            // GetInstanceWithoutCreate returns an existing GlobalEventNotify.
            ReleaseAll();
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEvent(EventType.UpdateCoin, OnUpdateMoney);
            }
        }

        /// <summary>The logic sequence of the last table message taken (the heartbeat reports it).</summary>
        internal int GetCurGameSequence()
        {
            return _curGameSequence;
        }

        /// <summary>A message numbered at or before the last one taken came again.</summary>
        private bool IsRepeatedLogicSeq(int logicSeq)
        {
            // A sequence of 0 or below never counts as repeated. With _curGameSequence at 12, both
            // 12 and 7 are repeats, but 13 is not.
            return logicSeq > 0 && logicSeq <= _curGameSequence;
        }

        private void SetCmdSequence(int seq)
        {
            CmdSequence = seq;
        }

        private GameState GetGameState()
        {
            return _curGameStatus;
        }

        private bool IsSmallGame()
        {
            return _curGameStatus == GameState.enGameState_In_SmallGame;
        }

        /// <summary>The bet on a line.</summary>
        private float GetLineBet()
        {
            return _iBetCount;
        }

        /// <summary>The room's number among the game's rooms (1701: 1).</summary>
        private int GetRoomIndex()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            int roomId;
            // Parses the room id as an integer and keeps it modulo 100, so "1701" gives 1. A
            // missing room body or a non-numeric id gives 0.
            return body != null && int.TryParse(body.roomid, out roomId) ? roomId % 100 : 0;
        }

        private bool IsAutoClickCheck()
        {
            return _bIsAuto;
        }

        private void SetBetIndex(int betIndex)
        {
            // A null table or an out-of-range index leaves the line bet unchanged; an entry of 25
            // becomes 2.5.
            if (_iBetAray != null && betIndex >= 0 && betIndex < _iBetAray.Length)
            {
                _iBetCount = _iBetAray[betIndex] / 10f;
            }
        }

        /// <summary>Shows the bet (the line's, the lines, the spin's); an auto play not paused goes on.</summary>
        private void RefreshBet(bool refreshButtons)
        {
            m_GameTextScp.SetBetAndLine(_iBetCount, _iLineCount);
            m_GameTextScp.SetTotalBet(Convert.ToInt64(TotalBet));
            // The player's bar shows the total bet multiplied by RoomType, while the table text
            // shows the total alone.
            m_PlayerInfoScp.SetBetAmount(Convert.ToInt64(TotalBet * RoomType));
            if (refreshButtons)
            {
                m_GameButtonScp.RefreshBetButtons();
            }
            // Changing the bet during an unpaused auto play moves the next spin to one
            // AutoSpinInterval from now.
            if (_bIsAuto && !_bIsAutoPasume)
            {
                DoAutoSpin(false);
            }
        }

        private void ResumeGameDataOnEnterDealScene(bool fromAutoTimes)
        {
            // Redraws the bet texts without refreshing the bet buttons.
            RefreshBet(false);
        }

        /// <summary>The next auto spin (or free spin) after a pause, or at once.</summary>
        private void DoAutoSpin(bool immediately)
        {
            // Only records a due time. For example, at realtimeSinceStartup 100 with an interval
            // of 2, the spin is due at 102. This is real time, so Time.timeScale does not stretch
            // it.
            _fAutoNextTime = Time.realtimeSinceStartup + (immediately ? 0f : Game17NewConfig.AutoSpinInterval);
        }

        private void SetAutoPlay(bool on)
        {
            // Clears the pause flag either way. Turning on schedules an immediate spin only if
            // _bIsAuto is already set; otherwise any pending spin is cancelled.
            _bIsAutoPasume = false;
            if (on && _bIsAuto)
            {
                DoAutoSpin(true);
            }
            else
            {
                _fAutoNextTime = -1f;
            }
        }

        private void OnSetAutoTimes(bool start)
        {
            if (start)
            {
                RequestSetAuto200();
            }
            else
            {
                StopAutoPlay();
            }
        }

        private void SetSelectWildName(string name)
        {
            // A null name is stored as the empty string.
            _sSelectWildName = name ?? string.Empty;
        }

        /// <summary>The reels' symbols (rows by reels) of a result's blocks, row by row.</summary>
        private string[,] ToSymbolGrid(int[] blocks)
        {
            string[,] grid = new string[UIGame17NewScrollWhirlScp.RowCount, UIGame17NewScrollWhirlScp.ReelCount];
            for (int row = 0; row < UIGame17NewScrollWhirlScp.RowCount; row++)
            {
                for (int reel = 0; reel < UIGame17NewScrollWhirlScp.ReelCount; reel++)
                {
                    // Blocks are laid out row by row, with cell = row * ReelCount + reel. If
                    // ReelCount were 5, row 1, reel 2 would be index 7.
                    int cell = row * UIGame17NewScrollWhirlScp.ReelCount + reel;
                    // A null array, or a cell past the array's end, gives an empty string. Any
                    // other value is cast to Dragon_SymbolList and its enum name is used.
                    grid[row, reel] = blocks != null && cell < blocks.Length ? ((Dragon_SymbolList)blocks[cell]).ToString() : string.Empty;
                }
            }
            return grid;
        }

        /// <summary>A spin's end: its win shows; then the free games' choice, the next free spin or their total, or
        /// the next auto spin.</summary>
        private void ShowCommonWinScore(long totalWin, long addWin)
        {
            // Releases the coin lock first, so the bar shows the coins last passed to SetCoin
            // before the win is drawn.
            m_PlayerInfoScp.SetLockCoin(false);
            m_GameTextScp.SetTotalWin(totalWin);
            m_PlayerInfoScp.SetWin(totalWin);
            // The gamble button shows only for a positive win, when CanOpenGamble is true and no
            // free games are pending.
            m_GameButtonScp.SetGambleButtonVisible(totalWin > 0 && CanOpenGamble() && !_bIsFreeGameWill);
            // A pending free-game trigger goes before every later branch, auto play included.
            if (_bIsFreeGameWill)
            {
                StartFreeGameTrigger(false);
                return;
            }
            if (IsSmallGame())
            {
                // Inside free games, remaining free spins schedule the next spin after the auto
                // interval; at zero, the free-game total is shown instead.
                if (_iFreeTimes > 0)
                {
                    DoAutoSpin(false);
                }
                else
                {
                    freeGameWinNow();
                }
                return;
            }
            // In the main game, only an unpaused auto play goes on.
            if (_bIsAuto && !_bIsAutoPasume)
            {
                DoAutoSpin(false);
            }
        }

        private void PrepareFreeGame()
        {
            // Auto play is paused, and the allowed free-game count is raised to at least 1.
            PauseAuto();
            if (_iFreeGameAllowTimes <= 0)
            {
                _iFreeGameAllowTimes = 1;
            }
        }

        /// <summary>A free spin (free game button, or the next of the free games).</summary>
        internal void StartFreeGame()
        {
            // Nothing is sent unless this player is at the table, the reels are idle and the state
            // is the small game. A click during a spin therefore sends no start.
            if (!_bIsMyPlayNow || _bIsWhirlingNow || !IsSmallGame())
            {
                return;
            }
            // Cancels any scheduled spin, sends the start, advances the command sequence, then
            // sets the request deadline RequestInterval ahead.
            _fAutoNextTime = -1f;
            JokerPokerHandle.Send(GameId, (int)Dragons5Proto.ActionType.GAME_OPT_START_FREE_GAME, "{}");
            IncreaseCmdSequence();
            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + Game17NewConfig.RequestInterval;
        }

        internal void RequestGambleStart()
        {
            // Called from the gamble page's InitGamble; the SUBS_GAMBLE_SELECT_START reply goes to
            // OnGambleStart.
            JokerPokerHandle.Send(GameId, (int)Dragons5Proto.ActionType.GAME_OPT_GAMBLE_START, "{}");
            IncreaseCmdSequence();
        }

        private void RequestJackpotPool()
        {
            // Unlike the game actions above, this request does not advance the command sequence.
            JokerPokerHandle.Send(GameId, (int)Dragons5Proto.PT_SUB.SUBS_UPDATE_JACKPOT_POOL, "{}");
        }

        private void HideSelectDragonPage()
        {
            if (m_SelectDragonRoot != null)
            {
                // The references are cleared after closing, so a second call does nothing.
                UIManager.CloseUI(UIManager.Game17SelectDragonUI);
                m_SelectDragonRoot = null;
                m_SelectDragonPage = null;
            }
        }

        private void OnReconnect()
        {
            OnReconnectRoom(0, null);
        }

        private void OneventAppOnFocusChange(int eventId, object focused)
        {
            // Requests the jackpot pools again on every focus change, whether focus was gained or
            // lost.
            RequestJackpotPool();
        }

        private void SubUpdateMoneyListener()
        {
            // Removes the handler before adding it, so calling this again does not stack a second
            // OnUpdateMoney, given that RemoveEvent drops an existing registration.
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.UpdateCoin, OnUpdateMoney);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.UpdateCoin, OnUpdateMoney);
        }

        private void OnUpdateMoney(int eventId, object data)
        {
            // Wallet updates are taken only while this player is playing and account info exists.
            // While the bar's coin lock is on, SetCoin stores the value but does not show it.
            if (_bIsMyPlayNow && LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo() != null)
            {
                m_PlayerInfoScp.SetCoin(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin);
            }
        }

        private void PlaySound(FiveDragonNewSoundID sound)
        {
            PlaySoundEffect(sound, true);
        }

        /// <summary>A reel stops.</summary>
        private void PlayPersistentScrollAnimation(int reel)
        {
            // Every reel stop plays the same stop sound.
            PlaySoundEffect(FiveDragonNewSoundID.FIVEDRAGON_REEL_STOP, true);
        }

        /// <summary>A reel of the portrait layout stops: its frame's animations end.</summary>
        private void PlayPersistentScrollAnimationV(int reel)
        {
            if (m_FrameAniScpV != null)
            {
                // Either frame animation may be unassigned, so each is checked before use.
                m_FrameAniScpV.StopAll();
            }
        }

        private void ShowRedBagFly(int[][] positions)
        {
            PlayRedBagAnimation(positions);
        }

        /// <summary>The win flies to the wallet: the coins show.</summary>
        private void ShowRechargedFly()
        {
            m_PlayerInfoScp.SetLockCoin(false);
        }

        private void StopFrameAni()
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.StopAll();
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.StopAll();
            }
        }

        /// <summary>A table message handed on by the lobby: its sequence is taken, then the message.</summary>
        private void DealGameMessage(GameOptMessage message, bool restore)
        {
            // The sequence only moves forward; a lower logicSeq leaves it unchanged. It is taken
            // before dispatch, so handlers already see the new value.
            if (message.startObj != null && message.startObj.logicSeq > _curGameSequence)
            {
                _curGameSequence = message.startObj.logicSeq;
            }
            if (message.message != null)
            {
                OnBroadCastMessage(message.message, restore);
            }
        }

        /// <summary>A table message by its sub-command (isResend: the room's last message again, on coming back).</summary>
        internal void OnBroadCastMessage(Variable_ForServerReconnect message, bool isResend)
        {
            // Sub-commands not listed below are ignored.
            switch ((Dragons5Proto.PT_SUB)message.subCMD)
            {
                case Dragons5Proto.PT_SUB.SUBS_GAME_START:
                    HandleGameStart(message.BroadGameMessage, isResend);
                    break;
                case Dragons5Proto.PT_SUB.SUBS_GAME_SMALLGAME_START:
                    OnSmallGameStart(message.SmallGameMessage, isResend);
                    break;
                case Dragons5Proto.PT_SUB.SUBS_UPDATE_JACKPOT_POOL:
                    OnUpdateJackpotPool(message.UpgradeJackpotPool);
                    break;
                case Dragons5Proto.PT_SUB.SUBS_GAME_START_JACKPOT:
                    Dragons5Proto.SC_SUBS_GAME_START_JACKPOT jackpot = message.JackpotInfoMessage;
                    // The four pools are updated, with true passed for animation, before the
                    // jackpot trigger stage starts.
                    MsgUpdateCoinPoolFun(jackpot.GrandScore, jackpot.MajorScore, jackpot.MinorScore, jackpot.MiniScore, true);
                    StartJackpotTrigger(false);
                    break;
                case Dragons5Proto.PT_SUB.SUBS_GAME_JACKPOT_TURNOVER_DRAGON:
                    OnTurnOverDragonResult(message.JackpotTrunoverDragon);
                    break;
                case Dragons5Proto.PT_SUB.SUBS_GAME_SMALLGAME_SELECT_DRAGON:
                    OnSelectDragon(message.SmallGameSelectMessage);
                    break;
                case Dragons5Proto.PT_SUB.SUBS_LEAVE:
                    OnPlayerMessageLevel(message.LevelMesage);
                    break;
                case Dragons5Proto.PT_SUB.SUBS_BROAD_CHANGE_BET:
                    OnBroadChangeBet(message.ChangeBetMessage);
                    // After a bet change, the bet is redrawn; this may also reschedule an unpaused
                    // auto spin.
                    RefreshBet(false);
                    break;
                case Dragons5Proto.PT_SUB.SUBS_SET_AUTO_TIMES:
                    OnResponseSetAutoTimes(message.AutoGameMessage);
                    break;
                case Dragons5Proto.PT_SUB.SUBS_GAMBLE_SELECT_START:
                    OnGambleStart(message.GambleMessage);
                    break;
                case Dragons5Proto.PT_SUB.SUBS_GAMBLE_SELECT:
                    OnGambleResult(message.GambleMessage);
                    break;
                case Dragons5Proto.PT_SUB.SUBS_GAMBLE_SELECT_CLOSE_WINDOW:
                    // Closing the gamble sets the wallet to the server's coins, clears the win and
                    // zeroes the stake before the page is left.
                    m_PlayerInfoScp.SetCoin(message.GambleMessage.curJetton);
                    m_PlayerInfoScp.SetWin(0L);
                    _lGambleAmount = 0L;
                    LeaveGamblePage();
                    break;
                case Dragons5Proto.PT_SUB.SUBS_REFRESH_BALANCE:
                    m_PlayerInfoScp.SetCoin(message.BalanceMessage.curJetton);
                    break;
            }
        }

        /// <summary>The gamble opens: the last win at stake.</summary>
        private void OnGambleStart(Dragons5Proto.SC_SUBS_GAMBLE_SELECT gamble)
        {
            // State and the player's bar update even when the gamble page is not open. Double and
            // quadruple come from the stake: 150 shows 300 and 600. Card -1 shows the card back.
            _lGambleAmount = gamble.GambleAmount;
            SetGameState(GameState.enGameState_In_GAMBLE);
            if (m_GambleScp != null)
            {
                m_GambleScp.SetCardHistory(gamble.cardColorHistory);
                m_GambleScp.SetShowCard(-1);
                m_GambleScp.SetGambleAmount(gamble.GambleAmount);
                m_GambleScp.SetDoubleAmount(gamble.GambleAmount * 2L);
                m_GambleScp.SetQuadrupleAmount(gamble.GambleAmount * 4L);
            }
            m_PlayerInfoScp.SetWin(gamble.GambleAmount);
        }

        /// <summary>A guess's card: a right guess stakes the new amount, a wrong one ends the gamble.</summary>
        private void OnGambleResult(Dragons5Proto.SC_SUBS_GAMBLE_SELECT gamble)
        {
            _lGambleAmount = gamble.GambleAmount;
            if (m_GambleScp != null)
            {
                // ShowResult recomputes double and quadruple from the new amount, and disables the
                // guess buttons when that amount is 0 or less.
                m_GambleScp.ShowResult(gamble.card, gamble.win, gamble.GambleAmount);
                m_GambleScp.SetCardHistory(gamble.cardColorHistory);
            }
            m_PlayerInfoScp.SetWin(gamble.GambleAmount);
            m_PlayerInfoScp.SetCoin(gamble.curJetton);
            PlaySoundEffect(gamble.win ? FiveDragonNewSoundID.FIVEDRAGON_GAMBLE_WIN : FiveDragonNewSoundID.FIVEDRAGON_GAMBLE_LOSE, true);
            // The result is drawn first; only on a loss is the page then left.
            if (!gamble.win)
            {
                LeaveGamblePage();
            }
        }

        private IEnumerator freeGameTriggerCor(bool resetLogic)
        {
            // Plays the trigger sound. After StageDelay it clears the pending flag and moves to
            // the dragon-choice state.
            PlaySoundEffect(FiveDragonNewSoundID.FIVEDRAGON_FREEGAME_TRIGGER, true);
            yield return new WaitForSeconds(Game17NewConfig.StageDelay);
            _bIsFreeGameWill = false;
            _freeGameTriggerCor = null;
            SetGameState(GameState.enGameState_In_Select_Dragons);
        }

        /// <summary>The free games are over: their total shows, then the main game comes back.</summary>
        private IEnumerator freeGameWinCor()
        {
            // The free-game total is shown while m_FreeWinRoot is active. After the delay, the
            // lianhua stops, the free texts clear, the main game returns and the buttons redraw.
            if (m_FreeWinRoot != null)
            {
                m_FreeWinRoot.SetActive(true);
            }
            m_GameTextScp.SetTotalWin(_lFreeGameTotalWin);
            yield return new WaitForSeconds(Game17NewConfig.StageDelay);
            _freeGameWinCor = null;
            PlayLianhua(false);
            m_GameTextScp.ClearFreeTimes();
            SetGameState(GameState.enGameState_In_CommonGame);
            m_GameButtonScp.RefreshButtons(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
            m_GameButtonScp.SetGambleButtonVisible(_lFreeGameTotalWin > 0 && CanOpenGamble());
            // Here only _bIsAuto is checked, so a paused auto play also schedules the next spin.
            if (_bIsAuto)
            {
                DoAutoSpin(false);
            }
        }

        private IEnumerator hideLianhuaCor()
        {
            // After the delay, hides both lianhua roots and stops every frame animation.
            yield return new WaitForSeconds(Game17NewConfig.StageDelay);
            _freeGameShowLianhuaCor = null;
            if (m_FreeLianhuaRoot != null)
            {
                m_FreeLianhuaRoot.SetActive(false);
            }
            if (m_FreeLianhuaRootV != null)
            {
                m_FreeLianhuaRootV.SetActive(false);
            }
            StopFrameAni();
        }

        private IEnumerator ShowLianhuaDelay()
        {
            yield return new WaitForSeconds(Game17NewConfig.StageDelay);
            // Shares its handle with hideLianhuaCor.
            _freeGameShowLianhuaCor = null;
            ShowLianhua(true);
        }

        private IEnumerator jackpotTriggerCor(bool resetLogic)
        {
            // After the delay, clears the pending jackpot flag and moves to the dragon turn-over
            // state.
            yield return new WaitForSeconds(Game17NewConfig.StageDelay);
            _jackpotTriggerCor = null;
            _bIsJackpotWIll = false;
            SetGameState(GameState.enGameState_In_TURNOVER_DRAGON);
        }

        private IEnumerator jackpotWinCor(long totalWin, long jackpotScore)
        {
            // Shows the total win at once; the main game state returns after StageDelay.
            m_GameTextScp.SetTotalWin(totalWin);
            yield return new WaitForSeconds(Game17NewConfig.StageDelay);
            _jackpotWinCor = null;
            SetGameState(GameState.enGameState_In_CommonGame);
        }

        private IEnumerator gambleLeaveCor()
        {
            // After the delay, closes the page, returns to the main game state, then redraws the
            // buttons.
            yield return new WaitForSeconds(Game17NewConfig.StageDelay);
            _gambleLeaveCor = null;
            CloseGamblePage();
            SetGameState(GameState.enGameState_In_CommonGame);
            m_GameButtonScp.RefreshButtons(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
        }
    }
}
