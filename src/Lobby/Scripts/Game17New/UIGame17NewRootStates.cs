/*
 * Runs the game-state and spin flow for the root UI of a slot table. Server handlers such as
 * HandleGameStart and OnSelectDragon store the bet, line, win and pending-feature fields from each
 * message. They then call SetGameState, which hides the mode roots and shows the ones the new
 * state needs. Player actions go the other way: the Send and Request methods check _bIsMyPlayNow
 * and the current state, serialize a Dragons5Proto request to JSON and pass it to
 * JokerPokerHandle.Send with a numeric sub-command. Scroll-state callbacks keep _bIsWhirlingNow
 * current, and that flag gates both the spin button and new spin requests.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    /// <summary>
    /// Five dragon game UI root
    /// </summary>
    internal sealed partial class UIGame17NewRoot : MonoBehaviour
    {
        private void InitRoot()
        {
        }

        /// <summary>
        /// Returns true only when this client is the active player and the state is Init or
        /// In_CommonGame. A spectator always gets false. StopAutoPlay passes this result to
        /// RefreshButtons as the can-play flag.
        /// </summary>
        internal bool IsInCommonGame()
        {
            bool result = false;
            if (!_bIsMyPlayNow)
            {
                return false;
            }
            if (GetGameState() == GameState.enGameState_Init || GetGameState() == GameState.enGameState_In_CommonGame)
            {
                result = true;
            }
            return result;
        }

        /// <summary>
        /// When the page root is already cached, it is only reactivated, and SetDragonSelectOpening
        /// is not called again. On the first call, the UI is opened through UIManager, and both the
        /// root and its page component are cached. The method returns false when either lookup
        /// yields null; SetGameState uses that result to skip the choose-dragon music.
        /// </summary>
        internal bool ShowSelectDragonPage()
        {
            if (m_SelectDragonRoot != null)
            {
                m_SelectDragonRoot.SetActive(true);
                return true;
            }
            m_SelectDragonRoot = UIManager.OpenUI(UIManager.Game17SelectDragonUI, false);
            if (m_SelectDragonRoot != null)
            {
                m_SelectDragonPage = m_SelectDragonRoot.GetComponent<UIGame17NewChoiceDragonPage>();
                if (m_SelectDragonPage != null)
                {
                    // _iFreeGameAllowTimes must already hold the server's count here, which is why
                    // OnSelectDragon assigns it before calling SetGameState.
                    m_SelectDragonPage.SetDragonSelectOpening(_iFreeGameAllowTimes);
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Zeroes the auto count through SetAutoTimes, re-enables the bet buttons, and redraws them
        /// with the current flags. SendSpinRequest calls this when coins run short during auto
        /// play.
        /// </summary>
        internal void StopAutoPlay()
        {
            SetAutoTimes(0);
            m_GameButtonScp.EnableBetButtons();
            bool canPlay = IsInCommonGame();
            m_GameButtonScp.RefreshButtons(canPlay, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
        }

        /// <summary>
        /// Play the gamble win sound for a card result between 0 and 4
        /// </summary>
        internal void ShowFreeGameWinCoinText(string value)
        {
            int num = -1;
            // The parse must succeed and the value must lie in 0..4 inclusive. For example, "3"
            // plays the sound, while "5", "-1" or "abc" play nothing. The && short-circuit keeps a
            // failed parse from reaching the range test.
            if (int.TryParse(value, out num) && 0 <= num && num <= 4)
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySE(FiveDragonNewSoundID.FIVEDRAGON_GAMBLE_WIN);
            }
        }

        /// <summary>
        /// Tears down first, then builds up. The select page, the gamble page and the Lianhua roots
        /// are closed only when the target state is not theirs. The gamble button and the main,
        /// jackpot, free and free-win roots are always hidden, and the switch below re-enables only
        /// what the new state needs. Each root and its optional "V" twin are handled together, with
        /// null checks on the V objects only.
        /// </summary>
        private void SetGameState(GameState state)
        {
            if (state != GameState.enGameState_In_Select_Dragons)
            {
                HideSelectDragonPage();
            }
            if (state != GameState.enGameState_In_GAMBLE)
            {
                CloseGamblePage();
            }
            if (state != GameState.enGameState_In_SmallGame)
            {
                if (m_FreeLianhuaRoot != null)
                {
                    m_FreeLianhuaRoot.SetActive(false);
                }
                if (m_FreeLianhuaRootV != null)
                {
                    m_FreeLianhuaRootV.SetActive(false);
                }
            }
            // No case in the switch shows the gamble button again, so it is hidden after every
            // state change.
            m_GameButtonScp.SetGambleButtonVisible(false);
            m_MainGameRoot.SetActive(false);
            if (m_MainGameRootV != null)
            {
                m_MainGameRootV.SetActive(false);
            }
            m_JackpotRoot.SetActive(false);
            m_FreeGameRoot.SetActive(false);
            if (m_FreeGameRootV != null)
            {
                m_FreeGameRootV.SetActive(false);
            }
            m_FreeWinRoot.SetActive(false);
            if (m_FreeWinRootV != null)
            {
                m_FreeWinRootV.SetActive(false);
            }
            // SendChangeBet and RequestChangeBet compare this field against the small-game state
            // to block bet changes.
            _curGameStatus = state;
            switch (state)
            {
                case GameState.enGameState_Init:
                case GameState.enGameState_In_CommonGame:
                    LMMonoSingleton<SoundManager>.GetInstance().PlayBGM(FiveDragonNewSoundID.FIVEDRAGON_BG_DRAGON);
                    m_MainGameRoot.SetActive(true);
                    // The parent object is activated as well, because in Unity a child marked
                    // active stays invisible while any ancestor is inactive.
                    m_MainGameRoot.transform.parent.gameObject.SetActive(true);
                    if (m_MainGameRootV != null)
                    {
                        m_MainGameRootV.SetActive(true);
                        m_MainGameRootV.transform.parent.gameObject.SetActive(true);
                    }
                    m_GameButtonScp.SetMainGameMode(true);
                    break;
                case GameState.enGameState_In_SmallGame:
                    LMMonoSingleton<SoundManager>.GetInstance().PlayBGM(FiveDragonNewSoundID.FIVEDRAGON_BG_FREEGAME);
                    m_FreeGameRoot.SetActive(true);
                    m_FreeGameRoot.transform.parent.gameObject.SetActive(true);
                    if (m_FreeGameRootV != null)
                    {
                        m_FreeGameRootV.SetActive(true);
                        m_FreeGameRootV.transform.parent.gameObject.SetActive(true);
                    }
                    m_GameButtonScp.SetMainGameMode(false);
                    break;
                // Keeps the main board visible behind the select page. The choose-dragon music
                // starts only if ShowSelectDragonPage reports that the page is open.
                case GameState.enGameState_In_Select_Dragons:
                    m_MainGameRoot.SetActive(true);
                    m_MainGameRoot.transform.parent.gameObject.SetActive(true);
                    if (m_MainGameRootV != null)
                    {
                        m_MainGameRootV.SetActive(true);
                        m_MainGameRootV.transform.parent.gameObject.SetActive(true);
                    }
                    if (ShowSelectDragonPage())
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().PlayBGM(FiveDragonNewSoundID.FIVEDRAGON_BG_CHOOSEDRAGON);
                    }
                    break;
                // Only the jackpot root comes back here; the main board stays hidden from the
                // teardown above.
                case GameState.enGameState_In_TURNOVER_DRAGON:
                    LMMonoSingleton<SoundManager>.GetInstance().PlayBGM(FiveDragonNewSoundID.FIVEDRAGON_BG_GAMBLE);
                    m_JackpotRoot.SetActive(true);
                    m_JackpotScp.Show();
                    break;
                case GameState.enGameState_In_GAMBLE:
                    LMMonoSingleton<SoundManager>.GetInstance().PlayBGM(FiveDragonNewSoundID.FIVEDRAGON_BG_DRAGON);
                    OpenGamblePage();
                    break;
                // For any state not listed, every root handled above stays hidden and the music is
                // left unchanged.
                default:
                    break;
            }
        }

        /// <summary>
        /// Refuses to leave while the active player is in the free game and shows a tip instead.
        /// Otherwise each press toggles the exit box. If _gTuichuBox is held, the press closes the
        /// box. If not, it opens an OK/Cancel box whose answer goes to OnExitMessageBox.
        /// </summary>
        internal void OnBackButton()
        {
            if (IsMyPlayNow && GetGameState() == GameState.enGameState_In_SmallGame)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_EVROLIA_FREEGAME_LEAVE_LIMIT));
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
                // If the component is missing, _gTuichuBox still holds the opened UI, so the next
                // back press closes it.
                UIMessageBoxPage messageBox = _gTuichuBox.GetComponent<UIMessageBoxPage>();
                if (messageBox != null)
                {
                    messageBox.ShowBoxContent(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BACKPAGE_BACK_MAKESURE), OnExitMessageBox);
                }
            }
        }

        internal void ShowLianhua(bool immediately)
        {
            Debug.Log("---------------SHow lian hua --------------------");
            // Returns early when neither Lianhua root is assigned.
            if (m_FreeLianhuaRoot == null && m_FreeLianhuaRootV == null)
            {
                Debug.Log("App error");
                return;
            }
            // Also returns early when every assigned root is already active; an unassigned root
            // counts as active for this test. For example, if the landscape root is active and the
            // V root is null, nothing happens. If the landscape root is inactive, the method goes
            // on.
            if ((m_FreeLianhuaRoot == null || m_FreeLianhuaRoot.activeSelf) && (m_FreeLianhuaRootV == null || m_FreeLianhuaRootV.activeSelf))
            {
                return;
            }
            // The immediate path activates the roots, tells both frame animators, and shows the
            // m_FreeMuliteRoot pair in the same frame.
            if (immediately)
            {
                if (m_FreeLianhuaRoot != null)
                {
                    m_FreeLianhuaRoot.SetActive(true);
                }
                if (m_FreeLianhuaRootV != null)
                {
                    m_FreeLianhuaRootV.SetActive(true);
                }
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.ShowLianhua(true);
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.ShowLianhua(true);
                }
                if (m_FreeMuliteRoot != null)
                {
                    m_FreeMuliteRoot.SetActive(true);
                }
                if (m_FreeMuliteRootV != null)
                {
                    m_FreeMuliteRootV.SetActive(true);
                }
            }
            else
            {
                // Any pending ShowLianhuaDelay coroutine is stopped before a new one starts, so
                // repeated calls leave at most one running.
                if (_freeGameShowLianhuaCor != null)
                {
                    StopCoroutine(_freeGameShowLianhuaCor);
                }
                _freeGameShowLianhuaCor = StartCoroutine(ShowLianhuaDelay());
            }
        }

        /// <summary>
        /// Returns the same _iLineCount as LineCount below.
        /// </summary>
        internal int GetLineCount
        {
            get
            {
                return this._iLineCount;
            }
        }

        /// <summary>
        /// Sends a CS_SUBS_GAMBLE_SELECT with its fields left at their defaults under sub-command
        /// 14, while SendGambleSelect sets a suit and uses 13. Unlike the other senders, this one
        /// does not call IncreaseCmdSequence.
        /// </summary>
        internal void SendGambleCollect()
        {
            if (_bIsMyPlayNow)
            {
                Dragons5Proto.CS_SUBS_GAMBLE_SELECT request = new Dragons5Proto.CS_SUBS_GAMBLE_SELECT();
                string json = JsonUtility.ToJson(request);
                int subCommand = 14;
                JokerPokerHandle.Send (GameId, subCommand, json);
            }
        }

        /// <summary>
        /// OnSelectDragon hands this method to the select page as its completion callback. It moves
        /// to the free game and turns auto play off, as OnSelectDragonDone does.
        /// </summary>
        private void OnSelectDragonFinished()
        {
            SetGameState(GameState.enGameState_In_SmallGame);
            SetAutoPlay(false);
        }

        /// <summary>
        /// Returns false when the V animator is not assigned; otherwise it returns that animator's
        /// own result.
        /// </summary>
        internal bool PlayFrameAnimationV(int index, UIGame17NewFrameAnimation.AnimationType type)
        {
            bool played = false;
            if (m_FrameAniScpV != null)
            {
                played = m_FrameAniScpV.PlayAnimation(index, type);
            }
            return played;
        }

        private int GetCurrentRoomIndex()
        {
            return GetRoomIndex();
        }

        /// <summary>
        /// Advances the spin by one phase, based only on the landscape scroller's state. Scrolling
        /// stops the reels, ScrollEnd skips the end phase, and Settlement stops both frame
        /// animators and then skips settlement. The V scroller follows the same step. Idle and any
        /// other state do nothing.
        /// </summary>
        internal void SkipScroll()
        {
            UIGame17NewScrollWhirlScp.ScrollState state = m_ScrollWhirlScp.GetState();
            if (state == UIGame17NewScrollWhirlScp.ScrollState.Scrolling)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.StopScroll();
                }
                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.StopScroll();
                }
            }
            else if (state == UIGame17NewScrollWhirlScp.ScrollState.ScrollEnd)
            {
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.SkipScrollEnd();
                }
                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.SkipScrollEnd();
                }
            }
            else if (state == UIGame17NewScrollWhirlScp.ScrollState.Settlement)
            {
                if (m_FrameAniScp != null)
                {
                    m_FrameAniScp.StopAll();
                }
                if (m_FrameAniScpV != null)
                {
                    m_FrameAniScpV.StopAll();
                }
                if (m_ScrollWhirlScp != null)
                {
                    m_ScrollWhirlScp.SkipSettlement();
                }
                if (m_ScrollWhirlScpV != null)
                {
                    m_ScrollWhirlScpV.SkipSettlement();
                }
            }
        }

        /// <summary>
        /// Maps scroll states to _bIsWhirlingNow. Idle clears the flag; Scrolling, ScrollEnd and
        /// Settlement set it; any other state leaves it unchanged.
        /// </summary>
        private void OnScrollStateChanged(UIGame17NewScrollWhirlScp.ScrollState state)
        {
            if (state == UIGame17NewScrollWhirlScp.ScrollState.Idle)
            {
                _bIsWhirlingNow = false;
            }
            else if (state == UIGame17NewScrollWhirlScp.ScrollState.Scrolling
                || state == UIGame17NewScrollWhirlScp.ScrollState.ScrollEnd
                || state == UIGame17NewScrollWhirlScp.ScrollState.Settlement)
            {
                _bIsWhirlingNow = true;
            }
            // Spin is enabled only for the active player with idle reels. For example, a spectator
            // whose reels are idle still gets DisableSpin.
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
        /// Redraws the buttons and, while _iAutoTimes is above zero, chains the next auto spin
        /// through DoAutoSpin. OnSpinComplete does the same work.
        /// </summary>
        internal void OnSpinFinished()
        {
            m_GameButtonScp.EnableBetButtons();
            m_GameButtonScp.RefreshButtons(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
            if (_iAutoTimes > 0)
            {
                DoAutoSpin(false);
            }
        }

        /// <summary>
        /// Only code inside this class can assign the tag.
        /// </summary>
        internal string GameTag
        {
            get
            {
                return _sGameTag;
            }
            private set
            {
                _sGameTag = value;
            }
        }

        /// <summary>
        /// Refuses to spin for a spectator, while the reels move, or while the last game-start
        /// reply flagged a pending free game or jackpot. These flags are set in HandleGameStart and
        /// OnGameStart.
        /// </summary>
        internal bool SendSpinRequest()
        {
            if (!_bIsMyPlayNow || _bIsWhirlingNow || _bIsFreeGameWill || _bIsJackpotWIll)
            {
                return false;
            }
            // The cost is the bet times the lines times RoomType. For example, a bet of 0.5 on 25
            // lines with a RoomType of 100 needs 1250 coins. A shortfall also ends auto play
            // before the tip appears.
            if (!m_PlayerInfoScp.HasEnoughCoin(Convert.ToInt64(_iBetCount * _iLineCount * RoomType)))
            {
                if (_bIsAuto)
                {
                    StopAutoPlay();
                }
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_EVROLIA_TIPS_COIN_SHORTAGE));
                return false;
            }
            // The buttons are redrawn as not playable and whirling before the request goes out, so
            // the UI shows a spin in progress before any reply arrives.
            m_GameButtonScp.RefreshButtons(false, true, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
            // Each auto spin uses up one count. With 3 remaining, this spin leaves 2. At 0, auto
            // mode switches off, and this spin is still sent, with bIsAuto false.
            if (_bIsAuto)
            {
                if (_iAutoTimes <= 0)
                {
                    _iAutoTimes = 0;
                    _bIsAuto = false;
                }
                else
                {
                    _iAutoTimes--;
                }
            }
            // The bet is sent in tenths: 0.5 goes out as 5, and the reply handlers divide iBet by
            // 10f to get it back.
            Dragons5Proto.CS_SUBS_GAME_START request = new Dragons5Proto.CS_SUBS_GAME_START
            {
                LineCount = _iLineCount,
                iBet = Convert.ToInt32(_iBetCount * 10f),
                bIsAuto = _bIsAuto
            };
            string json = JsonUtility.ToJson(request);
            int subCommand = 1;
            JokerPokerHandle.Send (GameId, subCommand, json);
            IncreaseCmdSequence();
            // Sets a deadline RequestInterval seconds from now; the game-start handlers reset it
            // to -1 when the reply arrives.
            _fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + Game17NewConfig.RequestInterval;
            return true;
        }

        /// <summary>
        /// Does the same one-phase skip as SkipScroll, written as a switch; it also reads only the
        /// landscape scroller's state.
        /// </summary>
        internal void SkipScrollStep()
        {
            UIGame17NewScrollWhirlScp.ScrollState scrollState = m_ScrollWhirlScp.GetState();
            switch (scrollState)
            {
                case UIGame17NewScrollWhirlScp.ScrollState.Scrolling:
                    if (m_ScrollWhirlScp != null)
                    {
                        m_ScrollWhirlScp.StopScroll();
                    }
                    if (m_ScrollWhirlScpV != null)
                    {
                        m_ScrollWhirlScpV.StopScroll();
                    }
                    break;
                case UIGame17NewScrollWhirlScp.ScrollState.ScrollEnd:
                    if (m_ScrollWhirlScp != null)
                    {
                        m_ScrollWhirlScp.SkipScrollEnd();
                    }
                    if (m_ScrollWhirlScpV != null)
                    {
                        m_ScrollWhirlScpV.SkipScrollEnd();
                    }
                    break;
                case UIGame17NewScrollWhirlScp.ScrollState.Settlement:
                    if (m_FrameAniScp != null)
                    {
                        m_FrameAniScp.StopAll();
                    }
                    if (m_FrameAniScpV != null)
                    {
                        m_FrameAniScpV.StopAll();
                    }
                    if (m_ScrollWhirlScp != null)
                    {
                        m_ScrollWhirlScp.SkipSettlement();
                    }
                    if (m_ScrollWhirlScpV != null)
                    {
                        m_ScrollWhirlScpV.SkipSettlement();
                    }
                    break;
            }
        }

        /// <summary>
        /// Handles the server's dragon-select step. Frame animations are cleared first. The
        /// remaining count is stored before SetGameState, because opening the select page reads
        /// _iFreeGameAllowTimes.
        /// </summary>
        private void OnSelectDragon(Dragons5Proto.SC_SUBS_GAME_SMALLGAME_SELECT_DRAGON message)
        {
            ClearFrameAni();
            _iFreeGameAllowTimes = message.rmaindSelectDragonTimes;
            SetGameState(GameState.enGameState_In_Select_Dragons);
            if (m_SelectDragonPage != null)
            {
                // If the page could not be opened, no callback is registered and the state stays
                // on dragon select.
                m_SelectDragonPage.SetDragonSelectProduce(message.SelectWildName, new Action(OnSelectDragonFinished));
            }
            m_GameTextScp.SetPayLineNum(message.PayLineNum);
            m_GameTextScp.SetRemainingSelectTimes(message.rmaindSelectDragonTimes);
            // The message bet is in tenths, so dividing by 10f restores the display value; for
            // example, 5 shows as 0.5.
            m_GameTextScp.SetBetAndLine(message.iBet / 10f, _iLineCount);
            MsgUpdateCoinPoolFun(message.GrandScore, message.MajorScore, message.MinorScore, message.MiniScore, false);
            m_GameTextScp.SetFreeTimes(message.curFreeTimes, message.curTotalFreeTimes);
            // The running free-game win is divided by RoomType before it is formatted through
            // Dragons5Utt.HHPoXiao5.
            m_GameTextScp.SetTotalWin(Dragons5Utt.HHPoXiao5(_lFreeGameTotalWin / RoomType));
            SetSelectWildName(message.SelectWildName);
            _iFreeGameAllowTimes = message.rmaindSelectDragonTimes;
            _bOpenGamble = message.bOpenGamble;
        }

        private void OnCommonGameScene(string json)
        {
            Dragons5Proto.CommonGame_Show_Scene scene = JsonUtility.FromJson<Dragons5Proto.CommonGame_Show_Scene>(json);
            DoAutoSpin(false);
        }

        /// <summary>
        /// On OK, returns to the lobby. On any other answer, closes the box and clears _gTuichuBox,
        /// so the next back press opens a fresh box. OnExitConfirm applies the same rule.
        /// </summary>
        private void OnExitMessageBox(MessageButtonType result)
        {
            if (result == MessageButtonType.OK)
            {
                BackToLobby();
            }
            else
            {
                UIManager.CloseUI(UIManager.GetMessageBoxUI());
                _gTuichuBox = null;
            }
        }

        /// <summary>
        /// Loads the gamble scene: card history, the shown card, and the amounts.
        /// </summary>
        private void OnGambleScene(string json)
        {
            Dragons5Proto.Gamble_Scene scene = JsonUtility.FromJson<Dragons5Proto.Gamble_Scene>(json);
            if (m_GambleScp != null)
            {
                m_GambleScp.SetCardHistory(scene.cardColorHistory);
                m_GambleScp.SetShowCard(scene.haveShowCard);
                // The shown amount is the gamble amount divided by RoomType and passed through
                // HHPoXiao5. The quadruple and double figures derive from it; for example, 50
                // gives 200 and 100.
                long amount = Dragons5Utt.HHPoXiao5(scene.GambleAmount / RoomType);
                m_GambleScp.SetGambleAmount(amount);
                m_GambleScp.SetQuadrupleAmount(amount * 4L);
                m_GambleScp.SetDoubleAmount(amount * 2L);
            }
            // The player info and _lGambleAmount keep the raw, undivided GambleAmount;
            // SendGambleSelect checks _lGambleAmount before sending.
            m_PlayerInfoScp.SetBetAmount(scene.GambleAmount);
            _lGambleAmount = scene.GambleAmount;
        }

        /// <summary>
        /// Clears the frame animations before switching back, so no effects carry over into the
        /// main game.
        /// </summary>
        internal void BackToCommonGame()
        {
            ClearFrameAni();
            SetGameState(GameState.enGameState_In_CommonGame);
        }

        internal void OnSpinComplete()
        {
            m_GameButtonScp.EnableBetButtons();
            m_GameButtonScp.RefreshButtons(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
            if (_iAutoTimes > 0)
            {
                DoAutoSpin(false);
            }
        }

        /// <summary>
        /// Both animators receive the same positions. The red-bag sound plays even when neither
        /// animator is assigned.
        /// </summary>
        internal void PlayRedBagAnimation(int[][] positions)
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.PlayRedBag(positions);
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.PlayRedBag(positions);
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(FiveDragonNewSoundID.FIVEDRAGON_WIN_REDBAG_FREEGAME);
        }

        /// <summary>
        /// Switches the widgets between player and spectator modes. Player roots follow isMyPlay
        /// and view roots take its inverse; for example, false shows the view roots and disables
        /// spin. Each object is null-checked, so any missing one is skipped.
        /// </summary>
        internal void SetMyPlayNow(bool isMyPlay)
        {
            _bIsMyPlayNow = isMyPlay;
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
        /// Returns false when the landscape animator is not assigned; otherwise it returns that
        /// animator's result.
        /// </summary>
        internal bool PlayFrameAnimation(int index, UIGame17NewFrameAnimation.AnimationType type)
        {
            bool played = false;
            if (m_FrameAniScp != null)
            {
                played = m_FrameAniScp.PlayAnimation(index, type);
            }
            return played;
        }

        /// <summary>
        /// Stricter than IsInCommonGame: it also needs auto play off and the landscape scroller
        /// Idle. The bet-change methods rely on it.
        /// </summary>
        internal bool IsIdleInCommonGame()
        {
            bool result = false;
            if (!IsMyPlayNow)
            {
                return false;
            }
            if (_bIsAuto)
            {
                return false;
            }
            if (GetGameState() == GameState.enGameState_Init || GetGameState() == GameState.enGameState_In_CommonGame)
            {
                if (m_ScrollWhirlScp.GetState() == UIGame17NewScrollWhirlScp.ScrollState.Idle)
                {
                    result = true;
                }
            }
            return result;
        }

        internal bool IsReady()
        {
            return true;
        }

        private static UIGame17NewRoot _instance = null;

        /// <summary>
        /// Forwards the same pair of values to both frame animators.
        /// </summary>
        internal void SetFrameAnimation(int first, int second)
        {
            if (m_FrameAniScp != null)
            {
                m_FrameAniScp.SetAnimation(first, second);
            }
            if (m_FrameAniScpV != null)
            {
                m_FrameAniScpV.SetAnimation(first, second);
            }
        }

        /// <summary>
        /// Only the active player with a loaded bet array can change the bet. During the free game,
        /// or when not idle in the main game, it only redraws the bet buttons and sends nothing.
        /// Otherwise it sends the bet value at betIndex under sub-command 10.
        /// </summary>
        internal void SendChangeBet(int betIndex)
        {
            if (!_bIsMyPlayNow || _iBetAray == null)
            {
                return;
            }
            if (_curGameStatus == GameState.enGameState_In_SmallGame || !IsIdleInCommonGame())
            {
                m_GameButtonScp.RefreshBetButtons();
                return;
            }
            Dragons5Proto.CS_SUBS_BROAD_CHANGE_BET request = new Dragons5Proto.CS_SUBS_BROAD_CHANGE_BET { bet = _iBetAray[betIndex] };
            string json = JsonUtility.ToJson(request);
            int subCommand = 10;
            JokerPokerHandle.Send (GameId, subCommand, json);
            IncreaseCmdSequence();
        }

        /// <summary>
        /// Stores the count before turning auto mode on, then redraws the buttons with both values.
        /// </summary>
        private void StartAutoPlay(int times)
        {
            SetAutoTimes(times);
            SetAutoPlay(true);
            m_GameButtonScp.RefreshButtons(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
        }

        /// <summary>
        /// Applies the same checks as SendChangeBet one by one, then sends the same sub-command 10
        /// request.
        /// </summary>
        internal void RequestChangeBet(int betIndex)
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            if (_iBetAray == null)
            {
                return;
            }
            if (_curGameStatus == GameState.enGameState_In_SmallGame)
            {
                m_GameButtonScp.RefreshBetButtons();
                return;
            }
            if (!IsIdleInCommonGame())
            {
                m_GameButtonScp.RefreshBetButtons();
                return;
            }
            Dragons5Proto.CS_SUBS_BROAD_CHANGE_BET changeBet = new Dragons5Proto.CS_SUBS_BROAD_CHANGE_BET();
            changeBet.bet = _iBetAray[betIndex];
            JokerPokerHandle.Send (GameId, 10, JsonUtility.ToJson(changeBet));
            IncreaseCmdSequence();
        }

        private void OnEnable()
        {
        }

        /// <summary>
        /// Applies a game-start reply; its steps match HandleGameStart.
        /// </summary>
        private void OnGameStart(Dragons5Proto.SC_SUBS_GAME_START result, bool isResend)
        {
            m_GameButtonScp.RefreshBetButtons();
            m_PlayerInfoScp.SetCoin(result.curJetton);
            _lFreeGameTotalWin = 0L;
            SetSelectWildName(string.Empty);
            // -1 clears the deadline that SendSpinRequest set.
            _fLocalResendOrRecetStartTime = -1f;
            // A resent reply does not move _lLastServerTimestamp; only a fresh reply updates it.
            if (!isResend)
            {
                _lLastServerTimestamp = result.timestamp;
            }
            ClearFrameAni();
            // iBet arrives in tenths: 5 becomes 0.5. The displayed total bet is bet times lines,
            // and the player's bet amount also multiplies by RoomType.
            _iBetCount = result.iBet / 10f;
            _iLineCount = result.iLineCnt;
            _lCurTotalWin = result.iTotalWinScore;
            m_GameTextScp.SetTotalWin(0L);
            SetGameState(GameState.enGameState_In_CommonGame);
            MsgUpdateCoinPoolFun(result.GrandScore, result.MajorScore, result.MinorScore, result.MiniScore, true);
            m_GameTextScp.SetTotalBet(Convert.ToInt64(_iBetCount * _iLineCount));
            m_PlayerInfoScp.SetBetAmount(Convert.ToInt64(_iBetCount * _iLineCount * RoomType));
            // The same symbol grid and win lines are loaded into each scroller before its
            // StartScroll, and the V scroller gets them only when assigned.
            string[,] symbols = ToSymbolGrid(result.iLineBolck);
            m_ScrollWhirlScp.SetSymbols(symbols, false);
            m_ScrollWhirlScp.SetWinLines(result.winPayLineInfo, _lCurTotalWin, _lCurTotalWin);
            m_ScrollWhirlScp.StartScroll(result.timestamp, _bIsTurbo);
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.SetSymbols(symbols, false);
                m_ScrollWhirlScpV.SetWinLines(result.winPayLineInfo, _lCurTotalWin, _lCurTotalWin);
                m_ScrollWhirlScpV.StartScroll(result.timestamp, _bIsTurbo);
            }
            // These flags make SendSpinRequest refuse new spins until they are cleared.
            // PrepareFreeGame runs only when a free game is flagged.
            _bIsJackpotWIll = result.bHaveJackPot;
            _bIsFreeGameWill = result.bHaveSmallGame;
            if (_bIsFreeGameWill)
            {
                PrepareFreeGame();
            }
            m_GameButtonScp.RefreshButtons(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, true);
            m_GameTextScp.SetPeriod(result.periode.ToString());
            m_GameTextScp.SetPeriod(result.periode.ToString());
            _bOpenGamble = result.bOpenGamble;
            // A null win list leaves the earlier history text unchanged.
            if (result.winPayLineInfo != null)
            {
                string history = string.Empty;
                // Writes five labelled rows per winning line, plus a separator. Odds is winScore
                // times SelectMultiplier, and Win total is odds times GetLineBet(); for example, a
                // score of 10, a multiplier of 2 and a line bet of 0.5 give odds 20 and a win of
                // 10.
                for (int i = 0; i < result.winPayLineInfo.Length; i++)
                {
                    var winLine = result.winPayLineInfo[i];
                    history = history + "Periode : " + result.periode.ToString() + "\n";
                    history = history + "Line : " + winLine.iLineNum.ToString() + "\n";
                    history = history + "combination : " + winLine.WinSymbol.ToString() + "\n";
                    history = history + "Bet amount : " + GetLineBet().ToString() + "\n";
                    history = history + "Odds : " + (winLine.winScore * winLine.SelectMultiplier).ToString() + "\n";
                    history = history + "Win total : " + (winLine.winScore * winLine.SelectMultiplier * GetLineBet()).ToString() + "\n";
                    history += "......................................\n";
                }
                m_GameTextScp.SetHistoryText(history);
            }
        }

        /// <summary>
        /// Acts only when the current state script is "CStateGame". It switches to CStateHome and
        /// shows _sKnickReason, passed through GameManager.tran twice, as a tip.
        /// </summary>
        private void ReturnToHome()
        {
            if (__StateStack._NowStateScriptName() == "CStateGame")
            {
                __StateStack.SwitchState("CStateHome", false);
                GameManager.tran(GameManager.tran(_sKnickReason), GameManager.MsgType.enType_Tip);
            }
        }

        /// <summary>
        /// Applies a game-start reply: it resets the free-game totals and the resend deadline,
        /// stores the bet, lines and win, and switches to the main game. It then starts both
        /// scrollers and records any pending free game or jackpot.
        /// </summary>
        private void HandleGameStart(Dragons5Proto.SC_SUBS_GAME_START message, bool isResend)
        {
            m_GameButtonScp.RefreshBetButtons();
            m_PlayerInfoScp.SetCoin(message.curJetton);
            _lFreeGameTotalWin = 0L;
            SetSelectWildName(string.Empty);
            _fLocalResendOrRecetStartTime = -1f;
            if (!isResend)
            {
                _lLastServerTimestamp = message.timestamp;
            }
            ClearFrameAni();
            _iBetCount = message.iBet / 10f;
            _iLineCount = message.iLineCnt;
            _lCurTotalWin = message.iTotalWinScore;
            m_GameTextScp.SetTotalWin(0L);
            SetGameState(GameState.enGameState_In_CommonGame);
            MsgUpdateCoinPoolFun(message.GrandScore, message.MajorScore, message.MinorScore, message.MiniScore, true);
            m_GameTextScp.SetTotalBet(Convert.ToInt64(_iBetCount * _iLineCount));
            m_PlayerInfoScp.SetBetAmount(Convert.ToInt64(_iBetCount * _iLineCount * RoomType));
            string[,] grid = ToSymbolGrid(message.iLineBolck);
            m_ScrollWhirlScp.SetSymbols(grid, false);
            m_ScrollWhirlScp.SetWinLines(message.winPayLineInfo, _lCurTotalWin, _lCurTotalWin);
            m_ScrollWhirlScp.StartScroll(message.timestamp, _bIsTurbo);
            if (m_ScrollWhirlScpV != null)
            {
                m_ScrollWhirlScpV.SetSymbols(grid, false);
                m_ScrollWhirlScpV.SetWinLines(message.winPayLineInfo, _lCurTotalWin, _lCurTotalWin);
                m_ScrollWhirlScpV.StartScroll(message.timestamp, _bIsTurbo);
            }
            _bIsJackpotWIll = message.bHaveJackPot;
            _bIsFreeGameWill = message.bHaveSmallGame;
            if (_bIsFreeGameWill)
            {
                PrepareFreeGame();
            }
            m_GameButtonScp.RefreshButtons(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, true);
            string period = message.periode.ToString();
            m_GameTextScp.SetPeriod(period);
            m_GameTextScp.SetPeriod(period);
            _bOpenGamble = message.bOpenGamble;
            // Returns before the history is built when the win list is null, so the old history
            // text stays.
            if (message.winPayLineInfo == null)
            {
                return;
            }
            string text = string.Empty;
            // The per-line rows and sums match OnGameStart; odds is computed once per line and
            // reused for the win total.
            foreach (var payLine in message.winPayLineInfo)
            {
                var odds = payLine.winScore * payLine.SelectMultiplier;
                text = text + "Periode : " + period + "\n";
                text = text + "Line : " + payLine.iLineNum.ToString() + "\n";
                text = text + "combination : " + payLine.WinSymbol.ToString() + "\n";
                text = text + "Bet amount : " + GetLineBet().ToString() + "\n";
                text = text + "Odds : " + odds.ToString() + "\n";
                text = text + "Win total : " + (odds * GetLineBet()).ToString() + "\n";
                text += "......................................\n";
            }
            m_GameTextScp.SetHistoryText(text);
        }

        /// <summary>
        /// Needs a positive _lGambleAmount, which OnGambleScene sets; zero or less shows the
        /// coin-shortage tip. The chosen suit is sent as its int value under sub-command 13.
        /// </summary>
        internal void SendGambleSelect(CardSuit suit)
        {
            if (!_bIsMyPlayNow)
            {
                return;
            }
            if (_lGambleAmount <= 0L)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_EVROLIA_TIPS_COIN_SHORTAGE));
                return;
            }
            Dragons5Proto.CS_SUBS_GAMBLE_SELECT request = new Dragons5Proto.CS_SUBS_GAMBLE_SELECT { selectNextCardSuit = (int)suit };
            string json = JsonUtility.ToJson(request);
            int subCommand = 13;
            JokerPokerHandle.Send (GameId, subCommand, json);
            IncreaseCmdSequence();
        }

        private void OnSelectDragonDone()
        {
            SetGameState(GameState.enGameState_In_SmallGame);
            SetAutoPlay(false);
        }

        /// <summary>
        /// Sends the request with its fields left at their defaults under sub-command 3. No auto
        /// count is set on it here.
        /// </summary>
        internal void SendSetAutoTimes()
        {
            Dragons5Proto.CS_SUBS_SET_AUTO_TIMES request = new Dragons5Proto.CS_SUBS_SET_AUTO_TIMES();
            string json = JsonUtility.ToJson(request);
            int subCommand = 3;
            JokerPokerHandle.Send (GameId, subCommand, json);
            IncreaseCmdSequence();
        }

        internal int LineCount
        {
            get
            {
                return _iLineCount;
            }
        }

        /// <summary>
        /// Any answer other than OK closes the box and clears _gTuichuBox; OK returns to the lobby.
        /// </summary>
        private void OnExitConfirm(MessageButtonType result)
        {
            if (result != MessageButtonType.OK)
            {
                UIManager.CloseUI(UIManager.GetMessageBoxUI());
                _gTuichuBox = null;
                return;
            }
            BackToLobby();
        }
    }
}
