/*
 * Drives one seat's display at a card table. It keeps the seat's player data: chair, id, name, bet
 * state, the chip total for the turn, and the playing and fold flags. Most display calls go to one
 * of two seat views: the game view when mMode is enPlayerMode_Game, the watch view when it is
 * enPlayerMode_Watch. A seat is first placed for a 5- or 7-seat table by InitPosition or
 * InitRoomInfo, then filled by ReInitPlayer or ReInitSelfPlayer with a member or left empty with
 * an invite or sitdown panel. During a hand, AddTurnChip or HistoryJetton add to the chip total,
 * and ClearSeat or ReCleanPokerGameToNotPlaying return the seat to its empty state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using IxlaRio;

namespace IxlaRio
{
    /// <summary>
    /// One seat's controller; it holds the seat's own state and picks which of its two seat views
    /// receives each display call.
    /// </summary>
    public class UIPointPlayer : MonoBehaviour
    {
        /// <summary>
        /// View used while mMode is enPlayerMode_Game; it also receives the self-operate and self
        /// watch-card calls.
        /// </summary>
        [SerializeField] UIPointPlayerPoker mUIGame4PlayerPokerGame;
        /// <summary>
        /// View used while mMode is enPlayerMode_Watch. Several methods compare it with the game
        /// view by reference, so pointing both fields at one object changes their behaviour.
        /// </summary>
        [SerializeField] UIPointPlayerPoker mUIGame4PlayerPokerWatch;
        /// <summary>
        /// Root shown while a member occupies the seat and hidden when the seat is empty.
        /// </summary>
        [SerializeField] GameObject mPokerRootObj;
        /// <summary>
        /// Panel shown on an empty seat in game mode, in place of the sitdown panel.
        /// </summary>
        [SerializeField] GameObject mInviteRootObj;
        /// <summary>
        /// Panel shown on an empty seat in watch mode; PlaySitdownAnimation activates it.
        /// </summary>
        [SerializeField] GameObject mSitdownRootObj;
        [SerializeField] Button mInviteButton;
        [SerializeField] Button mSitdownButton;
        [SerializeField] UIPointTalk mTalk;
        [SerializeField] UIPointPlayerChip mPlayerStartUpChip;
        /// <summary>
        /// Selects the view that the dispatching methods use; any value other than the two handled
        /// modes makes them do nothing or return their default.
        /// </summary>
        [SerializeField] EnPlayerMode mMode;
        string mRoomID;
        /// <summary>
        /// -1 means no chair is assigned; ReInitPlayer and ReInitSelfPlayer set it, and
        /// ResetChairID and ClearChairID restore -1.
        /// </summary>
        int mChairID = -1;
        string mID = string.Empty;
        string mName = string.Empty;
        /// <summary>
        /// Running chip total for the current turn; AddTurnChip and HistoryJetton add to it, and
        /// ResetTurnChip, ClearTurnChip and ClearPlayerData zero it.
        /// </summary>
        long mTurnAllChip;
        /// <summary>
        /// Stores an EnBetState cast to int; ResetBetState and ClearBetState set it back to 0.
        /// </summary>
        int mBetState;
        /// <summary>
        /// Passed to the views' RefreshCoin and RefreshWithRoomCount, so it affects how coins and
        /// layout are drawn.
        /// </summary>
        [SerializeField] bool mIsPlaying = false;
        [SerializeField] bool isPlayerFold = false;
        /// <summary>
        /// Both stay -1 until InitPosition or InitRoomInfo runs; -1 for the position means the
        /// seat's own serialized anchor.
        /// </summary>
        int mCurRoomCount = -1;
        int mCurPosition = -1;
        //移动
        [SerializeField] Transform playerFivePosition;
        /// <summary>
        /// Anchor for a 7-seat table, used the same way as the 5-seat one.
        /// </summary>
        [SerializeField] Transform playerSevenPosition;

        /// <summary>
        /// Stopped by ResetPlayer and ResetUIState when it is not null.
        /// </summary>
        Coroutine mPlayerMoveCor;

        float PLAYER_MOVE_TIME = 0.5f;


        /// <summary>
        /// Asks the view for the current mode to draw the chip amount with the true flag. Nothing
        /// happens if that view is null.
        /// </summary>
        public void PlayDestroyObjAnim(long chip)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.DrawGold(chip, true);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.DrawGold(chip, true);
                }
            }
        }
        /// <summary>
        /// Runs only when the two view fields refer to different objects and the seat is in game
        /// mode; in watch mode the text is not shown.
        /// </summary>
        public void ShowTips(string text, float duration = -1f)
        {
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                if (mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    mUIGame4PlayerPokerGame.ShowTips(text, duration);
                }
            }
        }

        /// <summary>
        /// Forwards the two point values to the view for the current mode.
        /// </summary>
        public void ShowCardPoint(int first, int second)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowCardPoint(first, second);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowCardPoint(first, second);
                }
            }
        }

        public int GetChairID()
        {
            return mChairID;
        }

        /// <summary>
        /// Clears identity, turn chips and the playing flag. The chair id, room id, bet state and
        /// fold flag are left as they are, so callers that need a full reset must clear those
        /// separately.
        /// </summary>
        void ClearPlayerData()
        {
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0;
            mIsPlaying = false;
        }

        void ResetChairID()
        {
            mChairID = -1;
        }

        /// <summary>
        /// Chat bubbles go through mTalk whatever the mode.
        /// </summary>
        public void PlayChatMsg(bool show, string text, Sprite[] sprites)
        {
            mTalk.PlayChatMsg(show, text, sprites);
        }

        public void SetBetState(int state)
        {
            mBetState = state;
        }

        /// <summary>
        /// Removes the same handlers that OnEnable adds. This keeps each button at one listener per
        /// enable cycle, so repeated enable/disable does not stack handlers.
        /// </summary>
        void OnDisable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.RemoveListener(OnInviteClick);
            }
            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.RemoveListener(OnSitdownClick);
            }
        }

        public bool IsPlaying()
        {
            return mIsPlaying;
        }

        public string GetName()
        {
            return mName;
        }


        public bool IsFold()
        {
            return isPlayerFold;
        }


        /// <summary>
        /// Activates the sitdown panel and enables its button. The button is enabled whatever the
        /// coin check against twice the blind gives.
        /// </summary>
        public void PlaySitdownAnimation()
        {
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);
                if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < RootForIxlaRio.GetInstance().GetBlind() * 2)
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        //玩家离开进游戏
        public void ReCleanPokerGameToNotPlaying(long turnChip)
        {
            // Marking the seat as not playing first means the RefreshCoin calls made after this
            // see the seat as idle.
            mIsPlaying = false;
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }
            // An empty game-mode seat offers the invite panel; an empty watch-mode seat offers the
            // sitdown panel instead.
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    PlaySitdownAnimation();
                }
            }
            // Card dispatch animations are stopped before the player data and views are reset, so
            // no running animation acts on a cleared seat.
            StopDispatchCardAnim();
            ClearPlayerData();
            Debug.LogError("iTurnJetton:" + turnChip);

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetToNotPlaying();
            }
            // Skips the second reset when both fields hold the same view, so one object is not
            // reset twice.
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.ResetToNotPlaying();
            }
            // The watch view is hidden last; the game view stays active after the reset.
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Forwards the all-in effect to the view for the current mode.
        /// </summary>
        public void PlayAllInEffect()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.PlayAllInEffect();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.PlayAllInEffect();
                }
            }
        }

        public int GetBetState()
        {
            return mBetState;
        }

        /// <summary>
        /// Only acts when this turn's chip total is not zero. Passing the bool explicitly selects
        /// the two-parameter overload rather than calling this method again.
        /// </summary>
        public void FlyChip(UIPointPlayerChip.Slot chipType)
        {
            if (mTurnAllChip != 0)
            {
                FlyChip(chipType, true);
            }
        }

        public void SetFold(bool fold)
        {
            isPlayerFold = fold;
        }

        public void CleanPlayerStartUpChip()
        {
        }

        //得到初始筹码
        public void RefreshCoin(long chip, bool refresh = false)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.RefreshCoin(chip, mIsPlaying, refresh);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.RefreshCoin(chip, mIsPlaying, refresh);
                }
            }
        }

        public long GetTurnChip()
        {
            return mTurnAllChip;
        }

        public void SetTurnChip(long chip)
        {

            Debug.LogError("SetTurnChip：" + chip);
            mTurnAllChip = chip;
        }

        /// <summary>
        /// True only when this seat's own GameObject is active (activeSelf, not activeInHierarchy)
        /// and mIsPlaying is set.
        /// </summary>
        public bool IsActivePlaying()
        {
            bool result = false;
            if (gameObject.activeSelf && mIsPlaying)
            {
                result = true;
            }
            return result;
        }


        /// <summary>
        /// With show true, returns the tween created by the current mode's view, or null if that
        /// view is missing. With show false, both views are told to hide and null is returned, so
        /// callers must allow for a null result.
        /// </summary>
        public Tween ShowFlyChipTween(bool show, Transform target, bool option = false)
        {
            if (show)
            {
                if (mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.ShowFlyChipTween(true, target, option);
                    }
                }
                else if (mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.ShowFlyChipTween(true, target, option);
                    }
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowFlyChipTween(false, null, false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowFlyChipTween(false, null, false);
                }
            }
            return null;
        }

        public void ResetTurnChip()
        {
            mTurnAllChip = 0;
        }

        /// <summary>
        /// Reads the chip value from the view for the current mode and returns 0 when that view is
        /// missing or the mode is neither handled value.
        /// </summary>
        public long GetMyAllCoin()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetJettonCoin();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetJettonCoin();
                }
            }
            return 0;
        }

        //更新UI状态
        public void ResetUIState()
        {
            // Resets both views, stops any move coroutine and stops card dispatch; the seat's
            // player data fields are not touched.
            CleanPlayerStartUpChip();

            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetToNotPlaying();
            }
            // The inner comparison stops the same view from being reset twice when both fields
            // refer to it.
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ResetToNotPlaying();
                }
            }

            // The field is not set to null after stopping, so a later call stops the same
            // coroutine reference again.
            if (mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }

            StopDispatchCardAnim();
        }

        /// <summary>
        /// True whenever the two fields refer to different objects, including when only one of them
        /// is null. False when both are null or both are the same view.
        /// </summary>
        public bool HasWatchPoker()
        {
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same lookup as GetMyAllCoin: the current mode's view's chip value, or 0.
        /// </summary>
        public long GetMyAllJetton()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetJettonCoin();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetJettonCoin();
                }
            }
            return 0;
        }

        /// <summary>
        /// Drops the serialized and coroutine references when the component is destroyed.
        /// </summary>
        private void OnDestroy()
        {
            mUIGame4PlayerPokerGame = null;
            mUIGame4PlayerPokerWatch = null;
            mPokerRootObj = null;
            mInviteRootObj = null;
            mSitdownRootObj = null;
            mInviteButton = null;
            mSitdownButton = null;
            mPlayerMoveCor = null;
        }

        /// <summary>
        /// Swaps one empty-seat panel for the other, but only when the panel being replaced is
        /// currently active. If the invite panel is already hidden, a request to show sitdown does
        /// nothing.
        /// </summary>
        public void ReInitSelfShowInvite(bool showSitdown)
        {
            if (showSitdown)
            {
                if (mInviteRootObj != null)
                {
                    if (mInviteRootObj.gameObject.activeSelf)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                        if (mSitdownRootObj != null)
                        {
                            PlaySitdownAnimation();
                        }
                    }
                }
            }
            else
            {
                if (mSitdownRootObj != null)
                {

                    if (mSitdownRootObj.gameObject.activeSelf)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                        if (mInviteRootObj != null)
                        {
                            mInviteRootObj.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }

        public void ResetBetState()
        {
            mBetState = 0;
        }

        /// <summary>
        /// Returns the send-card animation of the current mode's view, or null; the play and stop
        /// helpers below check for that null.
        /// </summary>
        public UIPointSendCardAnimation GetMyUIGame4SendCardAnimation()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetSendCardAnimation();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetSendCardAnimation();
                }
            }
            return null;
        }

        /// <summary>
        /// DOTween.Kill with an id stops every tween carrying that id, so this stops the move
        /// tweens of all seats, not only this one.
        /// </summary>
        public void KillPlayerMove()
        {
            DOTween.Kill("Move1");
            DOTween.Kill("Move2");
            DOTween.Kill("Move3");
            DOTween.Kill("Move4");
            DOTween.Kill("Move5");
            DOTween.Kill("Move6");
            DOTween.Kill("Move0");
        }

        /// <summary>
        /// Plays the deal animation on the current mode's view if it has one.
        /// </summary>
        public void SendCardAllPlayerCard()
        {
            UIPointSendCardAnimation sendCard = GetMyUIGame4SendCardAnimation();
            if (sendCard != null)
            {
                sendCard.PlaySendCardAniamtion();
            }
        }

        /// <summary>
        /// Shows the action controls only when the game view exists, is active and this seat is the
        /// local player's seat.
        /// </summary>
        public void ShowSelfOperate()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                if (mUIGame4PlayerPokerGame.gameObject.activeSelf)
                {
                    // IsSelfPlayer already requires game mode, so a watch-mode seat never reaches
                    // this call.
                    if (IsSelfPlayer())
                    {
                        mUIGame4PlayerPokerGame.ShowSelfOperate();
                    }
                }
            }
        }

        void ResetPlayerData()
        {
            mID = string.Empty;
            mName = string.Empty;
            mTurnAllChip = 0;
            mIsPlaying = false;
        }

        public void ofd()
        {
        }

        /// <summary>
        /// Player data is cleared before the mode changes, and the GameObject's visibility is set
        /// last. Chair id, bet state and fold flag are kept.
        /// </summary>
        public void SetPlayerMode(EnPlayerMode mode, bool visible)
        {
            ClearPlayerData();
            mMode = mode;
            gameObject.SetActive(visible);
        }

        /// <summary>
        /// Same rule as ShowTips: only in game mode and only when the two view fields differ.
        /// </summary>
        public void ShowGameTips(string text, float duration = -1f)
        {
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                if (mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    mUIGame4PlayerPokerGame.ShowTips(text, duration);
                }
            }
        }

        /// <summary>
        /// Adds chip to the running turn total and passes the new total, not the single bet, to the
        /// view. Example: total 100, chip 50, so the view receives 150.
        /// </summary>
        public void HistoryJetton(EnBetState betType, long chip, bool option = false)
        {
            bool noPokerShown = true;
            if (mUIGame4PlayerPokerGame != null)
            {
                if (mUIGame4PlayerPokerGame.gameObject.activeSelf)
                {
                    noPokerShown = false;
                }
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                if (mUIGame4PlayerPokerWatch.gameObject.activeSelf)
                {
                    noPokerShown = false;
                }
            }
            // The running total and bet state are updated before the mode check, so they change
            // even when no view is available.
            mTurnAllChip += chip;
            mBetState = (int)betType;
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.HistoryJetton(betType, mTurnAllChip, option);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.HistoryJetton(betType, mTurnAllChip, option);
                }
            }
        }

        /// <summary>
        /// A seat counts as the local player's seat only in game mode and only when its GameObject
        /// is named exactly "PlayerInfo_0 (0)"; renaming that object in the scene changes this
        /// result.
        /// </summary>
        public bool IsSelfSeat()
        {
            return mMode == EnPlayerMode.enPlayerMode_Game && gameObject.name == "PlayerInfo_0 (0)";
        }

        /// <summary>
        /// Same test as IsSelfSeat; ShowSelfOperate, ShowMyOperate and the watch-card methods rely
        /// on it.
        /// </summary>
        public bool IsSelfPlayer()
        {
            return mMode == EnPlayerMode.enPlayerMode_Game && gameObject.name == "PlayerInfo_0 (0)";
        }

        public int ChairID()
        {
            return mChairID;
        }

        /// <summary>
        /// Sets only the fold flag, and only if the current mode's view exists; it shows no fold
        /// visual, unlike PlayFold.
        /// </summary>
        public void PlayGiveUp()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    SetFold(true);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    SetFold(true);
                }
            }
        }


        /// <summary>
        /// Returns the chip anchor transform of the current mode's view, or null when none applies.
        /// </summary>
        public Transform GetMyFlyChipTransform()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetFlyChipTransform();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetFlyChipTransform();
                }
            }
            return null;
        }

        /// <summary>
        /// Passes the comparison player record and card values to the current mode's view for its
        /// compare animation.
        /// </summary>
        public void CompareAnimaition(DominoProto.CmpPlayer player, int[] cards)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.CompareAnimaition(player, cards);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.CompareAnimaition(player, cards);
                }
            }
        }

        void UpdatePlayStatus()
        {
        }

        /// <summary>
        /// Stops card dispatch on both views regardless of mode, so a seat that switched mode does
        /// not keep a running dispatch.
        /// </summary>
        public void StopDispatchCardAnimation()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.StopDispatchCardAnim();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.StopDispatchCardAnim();
            }
        }

        /// <summary>
        /// Stops the deal animation on the current mode's view if it has one.
        /// </summary>
        public void StopSendCardAnimation()
        {
            UIPointSendCardAnimation sendCard = GetMyUIGame4SendCardAnimation();
            if (sendCard != null)
            {
                sendCard.StopSendCardAniamtion();
            }
        }

        /// <summary>
        /// Mirror of AddButtonListeners; the two should be called in matched pairs so no button
        /// collects duplicate handlers.
        /// </summary>
        void RemoveButtonListeners()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.RemoveListener(OnInviteClick);
            }
            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.RemoveListener(OnSitdownClick);
            }
        }

        /// <summary>
        /// Asks the current mode's view to reveal its card result.
        /// </summary>
        public void ShowCardResults()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowCardResult();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowCardResult();
                }
            }
        }

        /// <summary>
        /// Same effect as PlayGiveUp: sets the fold flag when the current mode's view exists.
        /// </summary>
        public void GiveUp()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    SetFold(true);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    SetFold(true);
                }
            }
        }

        /// <summary>
        /// Same steps as SendCardAllPlayerCard.
        /// </summary>
        public void PlaySendCardAnimation()
        {
            UIPointSendCardAnimation sendCard = GetMyUIGame4SendCardAnimation();
            if (sendCard != null)
            {
                sendCard.PlaySendCardAniamtion();
            }
        }

        /// <summary>
        /// Hands the pot comparison result to the view for the current mode.
        /// </summary>
        public void ShowPotCompare(DominoProto.PotCmpRes result)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowPotCompare(result);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowPotCompare(result);
                }
            }
        }

        public int GetCurBetState()
        {
            return mBetState;
        }

        /// <summary>
        /// Same forwarding as RefreshCoin, including the current mIsPlaying flag.
        /// </summary>
        public void UpdateCoin(long chip, bool refresh = false)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.RefreshCoin(chip, mIsPlaying, refresh);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.RefreshCoin(chip, mIsPlaying, refresh);
                }
            }
        }

        public string GetPlayerName()
        {
            return mName;
        }

        public bool IsAutoPlay()
        {
            bool result = false;
            return result;
        }

        public string GetID()
        {
            return mID;
        }

        /// <summary>
        /// Same steps as HistoryJetton: adds chip to the running total and sends the new total with
        /// the bet type to the current mode's view.
        /// </summary>
        public void AddTurnChip(EnBetState betType, long chip, bool option = false)
        {
            bool noPokerShown = true;
            if (mUIGame4PlayerPokerGame != null)
            {
                if (mUIGame4PlayerPokerGame.gameObject.activeSelf)
                {
                    noPokerShown = false;
                }
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                if (mUIGame4PlayerPokerWatch.gameObject.activeSelf)
                {
                    noPokerShown = false;
                }
            }
            mTurnAllChip += chip;
            mBetState = (int)betType;
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.HistoryJetton(betType, mTurnAllChip, option);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.HistoryJetton(betType, mTurnAllChip, option);
                }
            }

        }

        /// <summary>
        /// Resets card positions on both views, whichever mode is set.
        /// </summary>
        public void ResetCardPosition()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetCardPosition();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetCardPosition();
            }
        }


        /// <summary>
        /// Places the seat for the table size. A roomCount of -1 reads the count from
        /// RootForIxlaRio. A position of -1 uses this seat's own anchor; any other position uses
        /// the table's anchor at that index.
        /// </summary>
        public void InitRoomInfo(int position = -1, int roomCount = -1)
        {

            // Example: InitRoomInfo(2) with a table count of 7 moves the seat to
            // GetSevenPosition(2) and skips the view refresh below.
            mCurRoomCount = roomCount == -1 ? RootForIxlaRio.GetInstance().GetRoomCount() : roomCount;
            mCurPosition = position;

            switch (mCurRoomCount)
            {
                case 5:
                    // A missing anchor means this seat is not used at that table size, so the
                    // whole seat is hidden.
                    if (playerFivePosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = position == -1 ? playerFivePosition.position : RootForIxlaRio.GetInstance().GetFivePosition(position).transform.position;

                    }
                    break;
                case 7:
                    if (playerSevenPosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = position == -1 ? playerSevenPosition.position : RootForIxlaRio.GetInstance().GetSevenPosition(position).transform.position;
                    }
                    break;

                // Any count other than 5 or 7 only logs; the transform stays where it was, and the
                // refresh below still runs with that count.
                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }

            //自己进行偏移
            if (position == -1)
            {
                // Only the seat placed by its own anchor refreshes its views' layout for the room
                // count, using the current playing flag.
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.RefreshWithRoomCount(mCurRoomCount, mIsPlaying);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.RefreshWithRoomCount(mCurRoomCount, mIsPlaying);
                }
            }
        }

        /// <summary>
        /// Same placement as InitRoomInfo: room count from the argument or RootForIxlaRio, then a
        /// 5- or 7-seat anchor, then a layout refresh when no position index was given.
        /// </summary>
        public void InitPosition(int position = -1, int roomCount = -1)
        {
            mCurRoomCount = roomCount == -1 ? RootForIxlaRio.GetInstance().GetRoomCount() : roomCount;
            mCurPosition = position;

            switch (mCurRoomCount)
            {
                case 5:
                    if (playerFivePosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = position == -1 ? playerFivePosition.position : RootForIxlaRio.GetInstance().GetFivePosition(position).transform.position;
                    }
                    break;
                case 7:
                    if (playerSevenPosition == null)
                    {
                        gameObject.SetActive(false);
                    }
                    else
                    {
                        transform.position = position == -1 ? playerSevenPosition.position : RootForIxlaRio.GetInstance().GetSevenPosition(position).transform.position;
                    }
                    break;

                default:
                    Debug.LogError("error player postion count :" + mCurRoomCount);
                    break;
            }

            if (position == -1)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.RefreshWithRoomCount(mCurRoomCount, mIsPlaying);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.RefreshWithRoomCount(mCurRoomCount, mIsPlaying);
                }
            }
        }

        /// <summary>
        /// Plays the click sound and logs; no invite request is sent here.
        /// </summary>
        void OnInviteClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            Debug.Log("邀请好友");
        }

        /// <summary>
        /// Same forwarding as PlayDestroyObjAnim: draw the chip amount on the current mode's view.
        /// </summary>
        public void DrawGold(long chip)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.DrawGold(chip, true);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.DrawGold(chip, true);
                }
            }
        }

        public bool GetIsPlaying()
        {
            return mIsPlaying;
        }

        void ClearChairID()
        {
            mChairID = -1;
        }

        /// <summary>
        /// Same lookup as GetMyFlyChipTransform.
        /// </summary>
        public Transform GetFlyChipTransform()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetFlyChipTransform();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetFlyChipTransform();
                }
            }
            return null;
        }

        public bool IsPlayerFold()
        {
            return isPlayerFold;
        }

        public void SetPlayerFold(bool fold)
        {
            isPlayerFold = fold;
        }

        public void SetIsPlaying(bool playing)
        {
            mIsPlaying = playing;
        }

        /// <summary>
        /// Same steps as SetPlayerMode: clear player data, set the mode, then set visibility.
        /// </summary>
        public void SetMode(EnPlayerMode mode, bool visible)
        {
            ClearPlayerData();
            mMode = mode;
            gameObject.SetActive(visible);
        }

        /// <summary>
        /// Shows or hides the action controls on the current mode's view.
        /// </summary>
        public void SetOperateActive(bool show)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetOperateActive(show);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetOperateActive(show);
                }
            }
        }

        public void FlyChip(UIPointPlayerChip.Slot chipType, bool option = false)
        {
        }

        public void PlayChipMove(UIPointPlayerChip.Slot chipType, bool option = false)
        {
        }

        /// <summary>
        /// Attaches the click handlers; OnEnable does the same when the component becomes enabled.
        /// </summary>
        void AddButtonListeners()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.AddListener(OnInviteClick);
            }
            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.AddListener(OnSitdownClick);
            }
        }

        void OnInviteFriendClick()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            Debug.Log("邀请好友");
        }

        public void ShowSettleResult(long first, long second, long third)
        {
        }

        /// <summary>
        /// Same as StopDispatchCardAnimation: both views stop dispatch, whatever the mode.
        /// </summary>
        public void StopDispatchCardAnim()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.StopDispatchCardAnim();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.StopDispatchCardAnim();
            }

        }

        void Start()
        {
        }

        /// <summary>
        /// Pairs with OnDisable, so each enable adds one handler per button.
        /// </summary>
        void OnEnable()
        {
            if (mInviteButton != null)
            {
                mInviteButton.onClick.AddListener(OnInviteClick);
            }
            if (mSitdownButton != null)
            {
                mSitdownButton.onClick.AddListener(OnSitdownClick);
            }
        }

        public void bnud()
        {
        }

        public void bnty()
        {
        }

        //游戏玩家静态界面 是否显示邀请玩家
        public void ShowSitdownOrInvite(bool showSitdown)
        {
            if (showSitdown)
            {
                if (mInviteRootObj != null)
                {
                    if (mInviteRootObj.gameObject.activeSelf)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                        if (mSitdownRootObj != null)
                        {
                            PlaySitdownAnimation();
                        }
                    }
                }
            }
            else
            {
                if (mSitdownRootObj != null)
                {

                    if (mSitdownRootObj.gameObject.activeSelf)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                        if (mInviteRootObj != null)
                        {
                            mInviteRootObj.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }

        //玩家进入隐藏界面
        public void ReInitSelfPlayer(ClientProto.RoomMember member, int chairID, string roomID)
        {
            mChairID = chairID;
            mRoomID = roomID;

            ResetPlayer();
            // A null member means the seat is empty. Every view is hidden and the mode decides
            // whether invite or sitdown is offered. mID and mName are not changed on this path.
            if (member != null)
            {
                mID = member.id;
                mName = member.name;

                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                // In game mode the watch view is hidden and the game view is filled and unfolded;
                // in watch mode the reverse view is shown, and the fold flag is not reset.
                if (mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.ReInitInfo(member);
                        SetFold(false);
                    }
                }
                else if (mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.ReInitInfo(member);
                    }
                }
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }
                    if (mSitdownRootObj != null)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                    }
                    if (mSitdownRootObj != null)
                    {
                        PlaySitdownAnimation();
                    }
                }
            }
        }



        /// <summary>
        /// Restores a seat from saved member info, always through the game view whatever mMode is.
        /// When info.bIsSet is set, the poker root is shown and the view is refilled; otherwise the
        /// seat shows the invite panel and the view's hand is cleared.
        /// </summary>
        public void ReCleanPokerGameToPlaying(DominoProto.hisMemberInfo info, bool option, bool refresh = true)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (info.bIsSet)
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
                mUIGame4PlayerPokerGame.ReInitInfo(info, option, refresh);
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
                mUIGame4PlayerPokerGame.ClearPokerHand();
            }
        }

        public void ogo()
        {
        }

        /// <summary>
        /// Same steps as ReCleanPokerGameToNotPlaying: mark not playing, show the empty-seat panel
        /// for the mode, stop dispatch, clear data, reset both views and hide the watch view.
        /// </summary>
        public void ClearSeat(long turnChip)
        {
            mIsPlaying = false;
            if (mPokerRootObj != null)
            {
                mPokerRootObj.gameObject.SetActive(false);
            }
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    PlaySitdownAnimation();
                }
            }
            StopDispatchCardAnim();
            ClearPlayerData();
            Debug.LogError("iTurnJetton:" + turnChip);

            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetToNotPlaying();
            }
            if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
            {
                mUIGame4PlayerPokerGame.ResetToNotPlaying();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Same forwarding as ShowPotCompare.
        /// </summary>
        public void ShowPotCompareResult(DominoProto.PotCmpRes result)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowPotCompare(result);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowPotCompare(result);
                }
            }
        }

        /// <summary>
        /// Same steps as ReCleanPokerGameToPlaying: the game view is shown and filled or cleared
        /// depending on info.bIsSet.
        /// </summary>
        public void ReCleanPokerToPlaying(DominoProto.hisMemberInfo info, bool option, bool refresh = true)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (info.bIsSet)
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
                mUIGame4PlayerPokerGame.ReInitInfo(info, option, refresh);
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(true);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }
                mUIGame4PlayerPokerGame.ClearPokerHand();
            }
        }

        public void ClearTurnChip()
        {
            mTurnAllChip = 0;

        }

        /// <summary>
        /// Coroutine that only waits one second and then ends.
        /// </summary>
        IEnumerator WaitRoundAnimation()
        {
            yield return new WaitForSeconds(1.0f);
        }

        /// <summary>
        /// Sitdown flow. The room's minimum and maximum gold are read from the JSON in the lobby's
        /// room enter body. If the account coin is below the minimum, a localized tip is shown and
        /// nothing else happens. Otherwise the coin take page opens with the coin, limits, game id,
        /// room id and this chair id.
        /// </summary>
        void OnSitdownClick()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            // JsonUtility fills only the fields FixRoomTexasInfo declares; those absent from the
            // JSON keep their default values.
            DominoProto.FixRoomTexasInfo roomInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(enterBody.roomInfo.fixRoomPrivate);

            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < roomInfo.minGold)
            {
                RootForIxlaRio.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            else
            {
                Debug.Log("坐下:" + mChairID);
                LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);

                long coin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
                GameObject pageObj = UIManager.OpenUI(UIManager.TakeCoinUI, false);
                if (pageObj != null)
                {
                    UITakeCoinPage takeCoinPage = pageObj.GetComponent<UITakeCoinPage>();
                    if (takeCoinPage != null)
                    {
                        takeCoinPage.OpenTakeCoinPage(coin, roomInfo.minGold, roomInfo.maxGold, enterBody.gameid, mRoomID, 1, mChairID, true, 0);
                    }
                }

                // Reads the seat number from the GameObject name. Example: "PlayerInfo_3 (3)"
                // splits on spaces to "(3)", the brackets are removed to give "3", and mCurSitNum
                // becomes 3. If parsing fails, TryParse sets mCurSitNum to 0.
                if ((int.TryParse(gameObject.name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty), out RootForIxlaRio.GetInstance().mCurSitNum)))
                {
                    print("cur Click is " + RootForIxlaRio.GetInstance().mCurSitNum);
                }
            }
        }

        /// <summary>
        /// Same steps as OnSitdownClick: coin check against the room minimum, coin take page, then
        /// the seat number parsed from the object name.
        /// </summary>
        void OnSitdownRequest()
        {
            ClientProto.SC_CMD_ROOM_ENTER_body enterBody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            DominoProto.FixRoomTexasInfo roomInfo = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(enterBody.roomInfo.fixRoomPrivate);

            if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < roomInfo.minGold)
            {
                RootForIxlaRio.GetInstance().ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
                return;
            }
            Debug.Log("坐下:" + mChairID);
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);

            long coin = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin;
            GameObject pageObj = UIManager.OpenUI(UIManager.TakeCoinUI, false);
            if (pageObj != null)
            {
                UITakeCoinPage takeCoinPage = pageObj.GetComponent<UITakeCoinPage>();
                if (takeCoinPage != null)
                {
                    takeCoinPage.OpenTakeCoinPage(coin, roomInfo.minGold, roomInfo.maxGold, enterBody.gameid, mRoomID, 1, mChairID, true, 0);
                }
            }

            if (int.TryParse(gameObject.name.Split(' ')[1].Replace("(", string.Empty).Replace(")", string.Empty), out RootForIxlaRio.GetInstance().mCurSitNum))
            {
                print("cur Click is " + RootForIxlaRio.GetInstance().mCurSitNum);
            }
        }

        public void UpdateBetState(int state)
        {
            mBetState = state;
        }


        /// <summary>
        /// Same behaviour as ShowFlyChipTween, including the null return when show is false.
        /// </summary>
        public Tween PlayFlyChipTween(bool show, Transform target, bool option = false)
        {
            if (show)
            {
                if (mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        return mUIGame4PlayerPokerGame.ShowFlyChipTween(true, target, option);
                    }
                }
                else if (mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        return mUIGame4PlayerPokerWatch.ShowFlyChipTween(true, target, option);
                    }
                }
            }
            else
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowFlyChipTween(false, null, false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowFlyChipTween(false, null, false);
                }
            }
            return null;
        }

        /// <summary>
        /// Same as PlaySitdownAnimation: activate the sitdown panel and enable its button.
        /// </summary>
        public void ShowSitdown()
        {
            if (mSitdownRootObj != null)
            {
                mSitdownRootObj.gameObject.SetActive(true);
                if (LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin < RootForIxlaRio.GetInstance().GetBlind() * 2)
                {
                    mSitdownButton.enabled = true;
                }
                else
                {
                    mSitdownButton.enabled = true;
                }
            }
        }

        /// <summary>
        /// Like WaitRoundAnimation, only waits one second.
        /// </summary>
        IEnumerator DelayRoundAnimation()
        {
            yield return new WaitForSeconds(1.0f);
        }

        /// <summary>
        /// Same forwarding as SetOperateActive.
        /// </summary>
        public void ShowOperate(bool show)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.SetOperateActive(show);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.SetOperateActive(show);
                }
            }
        }

        /// <summary>
        /// Same steps as ReInitSelfPlayer: store chair and room, reset the views, then show the
        /// member in the mode's view or show the empty-seat panel.
        /// </summary>
        public void ReInitPlayer(ClientProto.RoomMember member, int chairID, string roomID)
        {
            mChairID = chairID;
            mRoomID = roomID;
            ResetPlayer();
            if (member != null)
            {
                mID = member.id;
                mName = member.name;

                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(true);
                }
                if (mInviteRootObj != null)
                {
                    mInviteRootObj.gameObject.SetActive(false);
                }
                if (mSitdownRootObj != null)
                {
                    mSitdownRootObj.gameObject.SetActive(false);
                }

                if (mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        mUIGame4PlayerPokerGame.ReInitInfo(member);
                        // Unfolds the seat only in game mode; a watch-mode seat keeps its previous
                        // fold flag.
                        SetFold(false);
                    }
                }
                else if (mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (mUIGame4PlayerPokerGame != null)
                    {
                        mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }
                    if (mUIGame4PlayerPokerWatch != null)
                    {
                        mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        mUIGame4PlayerPokerWatch.ReInitInfo(member);
                    }
                }
            }
            else
            {
                if (mPokerRootObj != null)
                {
                    mPokerRootObj.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(true);
                    }
                    if (mSitdownRootObj != null)
                    {
                        mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (mInviteRootObj != null)
                    {
                        mInviteRootObj.gameObject.SetActive(false);
                    }
                    if (mSitdownRootObj != null)
                    {
                        PlaySitdownAnimation();
                    }
                }
            }

        }

        /// <summary>
        /// Same lookup as GetMyUIGame4SendCardAnimation.
        /// </summary>
        public UIPointSendCardAnimation GetSendCardAnimation()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    return mUIGame4PlayerPokerGame.GetSendCardAnimation();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    return mUIGame4PlayerPokerWatch.GetSendCardAnimation();
                }
            }
            return null;
        }

        /// <summary>
        /// Same comparison as HasWatchPoker: true whenever the two view fields refer to different
        /// objects.
        /// </summary>
        public bool HasTwoPokers()
        {
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Same checks as ShowSelfOperate: game view present and active, and this is the local
        /// player's seat.
        /// </summary>
        public void ShowMyOperate()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                if (mUIGame4PlayerPokerGame.gameObject.activeSelf)
                {
                    if (IsSelfPlayer())
                    {
                        mUIGame4PlayerPokerGame.ShowSelfOperate();
                    }
                }
            }
        }

        public void ClearBetState()
        {
            mBetState = 0;
        }

        public string GetPlayerID()
        {
            return mID;
        }

        /// <summary>
        /// Same as ResetCardPosition: both views reset their cards.
        /// </summary>
        public void ResetCardPositions()
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetCardPosition();
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.ResetCardPosition();
            }
        }

        public void ShowChatMsg(bool show, string text, Sprite[] sprites)
        {
            mTalk.PlayChatMsg(show, text, sprites);
        }

        public void bnvj()
        {
        }

        /// <summary>
        /// Same as StopSendCardAnimation.
        /// </summary>
        public void StopSendCardAnim()
        {
            UIPointSendCardAnimation sendCard = GetMyUIGame4SendCardAnimation();
            if (sendCard != null)
            {
                sendCard.StopSendCardAniamtion();
            }
        }

        //返回该玩家是否参与此局游戏
        public bool IsInThisRound()
        {
            bool result = false;
            if (gameObject.activeSelf && mIsPlaying)
            {
                result = true;
            }
            return result;
        }

        public long GetTurnAllChip()
        {
            return mTurnAllChip;
        }

        /// <summary>
        /// Same forwarding as ShowCardPoint.
        /// </summary>
        public void RefreshCardPoint(int first, int second)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowCardPoint(first, second);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowCardPoint(first, second);
                }
            }
        }

        public bool IsAutoPlaying()
        {
            return false;
        }

        /// <summary>
        /// Same forwarding as PlayAllInEffect.
        /// </summary>
        public void ShowAllInEffect()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.PlayAllInEffect();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.PlayAllInEffect();
                }
            }
        }

        /// <summary>
        /// Same forwarding as CompareAnimaition.
        /// </summary>
        public void CompareCards(DominoProto.CmpPlayer player, int[] cards)
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.CompareAnimaition(player, cards);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.CompareAnimaition(player, cards);
                }
            }
        }

        /// <summary>
        /// Same as KillPlayerMove: kills every tween with ids Move0 to Move6, across all seats.
        /// </summary>
        public void KillMoveTweens()
        {
            DOTween.Kill("Move1");

            DOTween.Kill("Move2");

            DOTween.Kill("Move3");

            DOTween.Kill("Move4");

            DOTween.Kill("Move5");

            DOTween.Kill("Move6");

            DOTween.Kill("Move0");
        }

        public void ShowSettle(long first, long second, long third)
        {
        }

        /// <summary>
        /// Same rule as FlyChip(slot): only acts when the turn total is not zero.
        /// </summary>
        public void FlyTurnChip(UIPointPlayerChip.Slot chipType)
        {
            if (mTurnAllChip != 0)
            {
                FlyChip(chipType, true);
            }
        }

        /// <summary>
        /// Overwrites the running turn total instead of adding to it, the same as SetTurnChip.
        /// </summary>
        public void SetGold(long chip)
        {
            Debug.LogError("SetTurnChip：" + chip);
            mTurnAllChip = chip;
        }

        /// <summary>
        /// Picks the view by which one is active, not by mMode. The game view passes the real self
        /// flag; the watch view always passes false. If neither view is active, nothing happens.
        /// </summary>
        internal void RefreshWatchCard(int value)
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerGame.RefreshWatchCard(IsSelfPlayer(), value);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.RefreshWatchCard(false, value);
            }
        }

        /// <summary>
        /// Same selection and call as RefreshWatchCard.
        /// </summary>
        internal void ShowWatchCard(int value)
        {
            if (mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerGame.RefreshWatchCard(IsSelfPlayer(), value);
            }
            else if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                mUIGame4PlayerPokerWatch.RefreshWatchCard(false, value);
            }
        }

        /// <summary>
        /// Same forwarding as ShowCardResults.
        /// </summary>
        public void ShowCardResult()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowCardResult();
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowCardResult();
                }
            }

        }

        /// <summary>
        /// Same reference clearing as OnDestroy, available to call directly.
        /// </summary>
        void ReleaseReferences()
        {
            mUIGame4PlayerPokerGame = null;
            mUIGame4PlayerPokerWatch = null;
            mPokerRootObj = null;
            mInviteRootObj = null;
            mSitdownRootObj = null;
            mInviteButton = null;
            mSitdownButton = null;
            mPlayerMoveCor = null;
        }



        public void SetPlaying(bool playing)
        {
            mIsPlaying = playing;
        }

        /// <summary>
        /// Clears the views and stops motion without touching the seat's id, name or chip fields.
        /// ReInitPlayer and ReInitSelfPlayer call it before applying new member data.
        /// </summary>
        public void ResetPlayer()
        {
            CleanPlayerStartUpChip();
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.ResetToNotPlaying();
            }
            // Resets the watch view only when it is a separate object from the game view.
            if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ResetToNotPlaying();
                }
            }

            if (mPlayerMoveCor != null)
            {
                StopCoroutine(mPlayerMoveCor);
            }

            StopDispatchCardAnim();
        }

        //广播玩家坐下
        public void PlayFold()
        {
            // Shows the fold mark on the current mode's view and sets the fold flag; with no view
            // for the mode, the flag stays unchanged.
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowFold(true);
                    SetFold(true);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowFold(true);
                    SetFold(true);
                }
            }
        }

        /// <summary>
        /// Same steps as PlayFold.
        /// </summary>
        public void ShowFold()
        {
            if (mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.ShowFold(true);
                    SetFold(true);
                }
            }
            else if (mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.ShowFold(true);
                    SetFold(true);
                }
            }
        }


    }
}
