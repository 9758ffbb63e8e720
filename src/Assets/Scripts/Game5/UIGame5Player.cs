/*
 * Drives one seat of a card table UI. It forwards each game event to one of two poker views,
 * chosen by the seat's mode, and switches the seat between occupied, invite and sit-down states.
 * Most public methods check mMode, call the same method on the Game or the Watch view, and skip
 * the call when that view is null. A few methods pick the view by which one is active instead.
 * Per-seat state lives in fields that the table sets through SetMode, ReInitSelfPlayer, the
 * setters and HistoryJetton. InitRoomInfo must run before StartPlayerMove, because the move path
 * is built from the room count and position that it stores.
 */
namespace Game5
{
    using ClientProto;
    using DG.Tweening;
    using DominoProto;
    using IxlaRio;
    using System.Collections.Generic;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    /// <summary>
    /// The serialized references are wired in the scene and cleared by Init on destroy. Most
    /// methods null-check them before use, so a missing reference usually turns a call into a
    /// no-op.
    /// </summary>
    public class UIGame5Player : MonoBehaviour
    {
        /// <summary>
        /// Starts at -1 and is set only by ReInitSelfPlayer. It is passed to the take-coin page
        /// when sitting down and written into log lines.
        /// </summary>
        private int mChairID = -1;
        /// <summary>
        /// ID and name come from the RoomMember in ReInitSelfPlayer, and InitData sets both back to
        /// empty.
        /// </summary>
        private string mID = string.Empty;
        private string mName = string.Empty;
        [SerializeField]
        private UIPointPlayerPoker mUIGame4PlayerPokerGame;
        [SerializeField]
        private UIPointPlayerPoker mUIGame4PlayerPokerWatch;
        [SerializeField]
        private GameObject mPokerRootObj;
        [SerializeField]
        private GameObject mInviteRootObj;
        [SerializeField]
        private GameObject mSitdownRootObj;
        [SerializeField]
        private Button mInviteButton;
        [SerializeField]
        private Button mSitdownButton;
        [SerializeField]
        private UIPointTalk mTalk;
        /// <summary>
        /// Chip stack used when no poker view carries the chips. HistoryJetton and
        /// ReCleanPokerGameToNotPlaying fill it, FlyChip moves it when the seat is not playing, and
        /// ResetPlayer clears it.
        /// </summary>
        [SerializeField]
        private UIPointPlayerChip mPlayerStartUpChip;
        /// <summary>
        /// Chooses the Game or Watch view for mode-dispatched calls. With any other value, those
        /// calls do nothing and the getters return 0 or null.
        /// </summary>
        [SerializeField]
        private EnPlayerMode mMode;
        /// <summary>
        /// Set by ReInitSelfPlayer and sent with the sit-down request in OnSitdownBtnClick.
        /// </summary>
        private string mRoomID;
        /// <summary>
        /// Running chip total for the current turn. HistoryJetton adds to it, SetGold and
        /// SetTurnChip overwrite it, and InitData and ResetTurnChip zero it. The one-argument
        /// FlyChip does nothing while it is zero.
        /// </summary>
        private long mTurnAllChip;
        /// <summary>
        /// Last bet slot, stored as the int value of EnBetState by HistoryJetton or SetBetState.
        /// ResetBetState puts it back to 0.
        /// </summary>
        private int mBetState;
        [SerializeField]
        private bool mIsPlaying;
        [SerializeField]
        private bool isPlayerFold;
        /// <summary>
        /// Room seat count and this seat's chair index, both stored by InitRoomInfo and -1 until
        /// then. StartPlayerMove does nothing while the position is negative.
        /// </summary>
        private int mCurRoomCount = -1;
        private int mCurPosition = -1;
        /// <summary>
        /// Total time budget of a StartPlayerMove walk. It is divided by the number of collected
        /// anchors to get the time of each step.
        /// </summary>
        private float PLAYER_MOVE_TIME = 0.5f;
        [SerializeField]
        private Transform playerFivePosition;
        [SerializeField]
        private Transform playerSevenPosition;
        private Coroutine mPlayerMoveCor;

        public bool IsFold
        {
            get
            {
                return this.isPlayerFold;
            }
            set
            {
                this.isPlayerFold = value;
            }
        }

        /// <summary>
        /// True only in Game mode for the GameObject named exactly "PlayerInfo_0 (0)". Renaming
        /// that object in the scene changes which seat this returns true for.
        /// </summary>
        public bool IsSelfPlayer
        {
            get
            {
                return (this.mMode == EnPlayerMode.enPlayerMode_Game) && (base.gameObject.name == "PlayerInfo_0 (0)");
            }
        }

        public int ChairID
        {
            get
            {
                return this.mChairID;
            }
        }

        /// <summary>
        /// ResetPlayer calls this as its first step, before the views are reset.
        /// </summary>
        public void CleanPlayerStartUpChip()
        {
            this.mPlayerStartUpChip.Init(true);
        }

        /// <summary>
        /// Forwards to the view that matches mMode. It does nothing if that view is null or if the
        /// mode is neither Game nor Watch.
        /// </summary>
        public void CompareAnimaition(CmpPlayer cmplayer, int[] newLowCard)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.CompareAnimaition(cmplayer, newLowCard);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.CompareAnimaition(cmplayer, newLowCard);
            }
        }

        /// <summary>
        /// Logs an error when separate Game and Watch views exist, then still deals through the
        /// view for the current mode. The log does not stop the deal.
        /// </summary>
        public void DispatchNewCard(int[] dices, bool isOpen)
        {
            if (this.HasWatchPoker())
            {
                object[] args = new object[] { "该Player是0的玩家:", this.mChairID, ":", this.mID, ":" };
                Debug.LogError(string.Concat(args));
            }
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.DispatchNewCard(dices, isOpen);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.DispatchNewCard(dices, isOpen);
            }
        }

        /// <summary>
        /// Logs when the two view references are the same or both null. A folded seat then returns
        /// before dealing, so it gets no new cards. Otherwise the cards and timing options go to
        /// the view for the mode.
        /// </summary>
        public void DispatchSelfCurrCards(int[] cards, bool direct = false, float delayTime = 0f, bool onlyShowDispatchEffect = false, int index = -1)
        {
            if (!this.HasWatchPoker())
            {
                object[] args = new object[] { "该Player不是0的玩家:", this.mChairID, ":", this.mID, ":" };
                Debug.LogError(string.Concat(args));
            }
            if (this.IsFold)
            {
                return;
            }
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                this.mUIGame4PlayerPokerGame.DispatchCurrCards(cards, direct, delayTime, onlyShowDispatchEffect);
            }
            else if (this.mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                this.mUIGame4PlayerPokerWatch.DispatchCurrCards(cards, direct, delayTime, onlyShowDispatchEffect);
            }
        }

        /// <summary>
        /// Calls the two-argument overload with now set to true, but only when chips were recorded
        /// this turn. A call with only a slot binds to this overload, because C# prefers the
        /// candidate that needs no default arguments.
        /// </summary>
        public void FlyChip(UIPointPlayerChip.Slot slot)
        {
            if (this.mTurnAllChip != 0L)
            {
                this.FlyChip(slot, true);
            }
        }

        /// <summary>
        /// A seat that is not in the hand moves its start-up chip stack toward the slot, and only
        /// when that stack's y scale is exactly 1. A playing seat hands the move to the view for
        /// its mode.
        /// </summary>
        public void FlyChip(UIPointPlayerChip.Slot slot, bool now = false)
        {
            if (!this.mIsPlaying)
            {
                if (this.mPlayerStartUpChip.transform.localScale.y == 1f)
                {
                    this.mPlayerStartUpChip.PlayChipMoveTo(false, 0L, slot, now);
                }
            }
            else if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.FlyChip(slot, now);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.FlyChip(slot, now);
            }
        }

        /// <summary>
        /// With show true, returns the tween from the view for the mode, or null when there is no
        /// such view. With show false, both views are told to hide whatever the mode, and null is
        /// returned.
        /// </summary>
        public Tween ShowFlyChipTween(bool show, Transform target, bool now = false)
        {
            if (show)
            {
                if (this.mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (this.mUIGame4PlayerPokerGame != null)
                    {
                        return this.mUIGame4PlayerPokerGame.ShowFlyChipTween(true, target, now);
                    }
                }
                else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
                {
                    return this.mUIGame4PlayerPokerWatch.ShowFlyChipTween(true, target, now);
                }
            }
            else
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowFlyChipTween(false, null, false);
                }
                if (this.mUIGame4PlayerPokerWatch != null)
                {
                    this.mUIGame4PlayerPokerWatch.ShowFlyChipTween(false, null, false);
                }
            }
            return null;
        }

        public int GetBetState()
        {
            return this.mBetState;
        }

        public long GetTurnChip()
        {
            return this.mTurnAllChip;
        }

        public string GetID()
        {
            return this.mID;
        }

        public string GetName()
        {
            return this.mName;
        }

        public bool IsPlaying()
        {
            return this.mIsPlaying;
        }

        /// <summary>
        /// Checks activeSelf, not activeInHierarchy, so a seat under an inactive parent can still
        /// report true.
        /// </summary>
        public bool IsActivePlaying()
        {
            bool flag = false;
            if (base.gameObject.activeSelf && this.mIsPlaying)
            {
                flag = true;
            }
            return flag;
        }

        /// <summary>
        /// True when the Game and Watch fields point at different objects, including when exactly
        /// one of them is null. False when they are the same component or both null.
        /// </summary>
        public bool HasWatchPoker()
        {
            if (this.mUIGame4PlayerPokerWatch != this.mUIGame4PlayerPokerGame)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        public bool IsAutoPlay()
        {
            return false;
        }

        /// <summary>
        /// GetMyAllCoin and GetMyAllJetton both return GetJettonCoin from the view for the current
        /// mode, or 0 when there is no such view.
        /// </summary>
        public long GetMyAllCoin()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    return this.mUIGame4PlayerPokerGame.GetJettonCoin();
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                return this.mUIGame4PlayerPokerWatch.GetJettonCoin();
            }
            return 0L;
        }

        public long GetMyAllJetton()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    return this.mUIGame4PlayerPokerGame.GetJettonCoin();
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                return this.mUIGame4PlayerPokerWatch.GetJettonCoin();
            }
            return 0L;
        }

        /// <summary>
        /// Returns the chip fly-to transform of the view for the mode, or null, so callers must
        /// handle null.
        /// </summary>
        public Transform GetMyFlyChipTransform()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    return this.mUIGame4PlayerPokerGame.GetFlyChipTransform();
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                return this.mUIGame4PlayerPokerWatch.GetFlyChipTransform();
            }
            return null;
        }

        /// <summary>
        /// SendCardAllPlayerCard and StopSendCardAnimation get the animation through this method,
        /// so a null result makes both of them do nothing.
        /// </summary>
        public UIPointSendCardAnimation GetMyUIGame4SendCardAnimation()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    return this.mUIGame4PlayerPokerGame.GetSendCardAnimation();
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                return this.mUIGame4PlayerPokerWatch.GetSendCardAnimation();
            }
            return null;
        }

        /// <summary>
        /// Forwards to the view for the mode with fixed flags: Game passes true, true and Watch
        /// passes true, false.
        /// </summary>
        public void HighLightItem(float timeCount = 0f, int eleid = 0)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                this.mUIGame4PlayerPokerGame.HighLightItem(timeCount, eleid, true, true);
            }
            else if (this.mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                this.mUIGame4PlayerPokerWatch.HighLightItem(timeCount, eleid, true, false);
            }
        }

        /// <summary>
        /// Records one bet. If neither view's object is active, a positive amount is first added to
        /// the start-up chip stack. The amount is then added to mTurnAllChip, and the view receives
        /// the new running total rather than the single bet: with 100 already recorded and jetton
        /// 50, the view gets 150.
        /// </summary>
        public void HistoryJetton(EnBetState jettonSlot, long jetton, bool now = false)
        {
            bool flag = true;
            // flag stays true only when both views are missing or inactive.
            if ((this.mUIGame4PlayerPokerGame != null) && this.mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                flag = false;
            }
            if ((this.mUIGame4PlayerPokerWatch != null) && this.mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                flag = false;
            }
            if (flag && (jetton > 0L))
            {
                this.mPlayerStartUpChip.FillChip(EnChipOpType.FOLD, jetton, false);
            }
            Debug.LogError("AddTurnChip：" + jetton);
            // Added before the view call, so the total passed below already includes this bet.
            this.mTurnAllChip += jetton;
            this.mBetState = (int) jettonSlot;
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.HistoryJetton(jettonSlot, this.mTurnAllChip, now);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.HistoryJetton(jettonSlot, this.mTurnAllChip, now);
            }
        }

        /// <summary>
        /// Picks the view by which one is active rather than by mode, and prefers the Game view.
        /// Only the Game view is told whether this is the self seat; the Watch view always gets
        /// false.
        /// </summary>
        internal void HiteWiner(int position)
        {
            if ((this.mUIGame4PlayerPokerGame != null) && this.mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                this.mUIGame4PlayerPokerGame.ShowResultByPosition(this.IsSelfPlayer, position);
            }
            else if ((this.mUIGame4PlayerPokerWatch != null) && this.mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                this.mUIGame4PlayerPokerWatch.ShowResultByPosition(false, position);
            }
        }

        /// <summary>
        /// Clears the serialized references on destroy, so later calls see null and most forwards
        /// become no-ops.
        /// </summary>
        private void Init()
        {
            this.mUIGame4PlayerPokerGame = null;
            this.mUIGame4PlayerPokerWatch = null;
            this.mPokerRootObj = null;
            this.mInviteRootObj = null;
            this.mSitdownRootObj = null;
            this.mInviteButton = null;
            this.mSitdownButton = null;
            this.mPlayerMoveCor = null;
        }

        /// <summary>
        /// Clears ID, name, turn total and playing flag. Bet state, fold flag, chair and room stay
        /// unchanged.
        /// </summary>
        private void InitData()
        {
            this.mID = string.Empty;
            this.mName = string.Empty;
            this.mTurnAllChip = 0L;
            this.mIsPlaying = false;
        }

        /// <summary>
        /// Places the seat for the room size. A gameCount of -1 reads the count from
        /// RootForIxlaRio. The position is stored as the start of the walk that StartPlayerMove
        /// animates later.
        /// </summary>
        public void InitRoomInfo(int chairID = -1, int gameCount = -1)
        {
            this.mCurRoomCount = (gameCount != -1) ? gameCount : RootForIxlaRio.GetInstance().GetRoomCount();
            this.mCurPosition = chairID;
            switch (this.mCurRoomCount)
            {
                case 5:
                    // A chairID of -1 puts the seat on its own home anchor. Any other chairID puts
                    // it on that seat's table anchor, so the later walk starts there.
                    if (this.playerFivePosition == null)
                    {
                        base.gameObject.SetActive(false);
                    }
                    else
                    {
                        base.transform.position = (chairID == -1) ? this.playerFivePosition.position : RootForIxlaRio.GetInstance().GetFivePosition(chairID).transform.position;
                    }
                    break;

                case 7:
                    if (this.playerSevenPosition == null)
                    {
                        base.gameObject.SetActive(false);
                    }
                    else
                    {
                        base.transform.position = (chairID == -1) ? this.playerSevenPosition.position : RootForIxlaRio.GetInstance().GetSevenPosition(chairID).transform.position;
                    }
                    break;

                // Only 5 and 7 seats are placed. Any other count is logged and leaves the position
                // as it was, but the layout refresh below still runs for a chairID of -1.
                default:
                    Debug.LogError("error player postion count :" + this.mCurRoomCount);
                    break;
            }
            // When the seat starts on another seat's anchor, this layout refresh is left to the
            // last step of StartPlayerMove.
            if (chairID == -1)
            {
                if (this.mPlayerStartUpChip != null)
                {
                    this.mPlayerStartUpChip.RefreshHigh(this.mCurRoomCount);
                }
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.RefreshWithRoomCount(this.mCurRoomCount, this.mIsPlaying);
                }
                if (this.mUIGame4PlayerPokerWatch != null)
                {
                    this.mUIGame4PlayerPokerWatch.RefreshWithRoomCount(this.mCurRoomCount, this.mIsPlaying);
                }
            }
        }

        /// <summary>
        /// InitData runs before the mode changes, so ID, name, turn total and playing flag are
        /// cleared on every call. SetActive then triggers OnEnable or OnDisable, which attach or
        /// detach the button listeners.
        /// </summary>
        public void SetMode(EnPlayerMode mode, bool isActive)
        {
            this.InitData();
            this.mMode = mode;
            base.gameObject.SetActive(isActive);
        }

        private void OnDestroy()
        {
            this.Init();
        }

        /// <summary>
        /// Removing with a new delegate works because delegates compare equal by target and method.
        /// Pairing this with OnEnable stops a button from gaining an extra listener on each disable
        /// and enable cycle.
        /// </summary>
        private void OnDisable()
        {
            if (this.mInviteButton != null)
            {
                this.mInviteButton.onClick.RemoveListener(new UnityAction(this.OnInviteBtnClick));
            }
            if (this.mSitdownButton != null)
            {
                this.mSitdownButton.onClick.RemoveListener(new UnityAction(this.OnSitdownBtnClick));
            }
        }

        private void OnEnable()
        {
            if (this.mInviteButton != null)
            {
                this.mInviteButton.onClick.AddListener(new UnityAction(this.OnInviteBtnClick));
            }
            if (this.mSitdownButton != null)
            {
                this.mSitdownButton.onClick.AddListener(new UnityAction(this.OnSitdownBtnClick));
            }
        }

        /// <summary>
        /// Only plays the click sound and logs.
        /// </summary>
        private void OnInviteBtnClick()
        {
            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            Debug.Log("邀请好友");
        }

        /// <summary>
        /// fixRoomPrivate from the room-enter body is parsed as JSON into FixRoomTexasInfo. If the
        /// account coin is below minGold, only a tip is shown. Otherwise the take-coin page opens
        /// with the account coin, min and max gold, game ID, room ID and this chair.
        /// </summary>
        private void OnSitdownBtnClick()
        {
            SC_CMD_ROOM_ENTER_body data = LobbyManager.GetInstance().GetRoomEnterBody();
            DominoProto.FixRoomTexasInfo info = JsonUtility.FromJson<DominoProto.FixRoomTexasInfo>(data.roomInfo.fixRoomPrivate);
            if (LoginManager.GetInstance().GetAccountBaseInfo().coin < info.minGold)
            {
                RootForIxlaRio.GetInstance().ShowTips(LocManager.GetInstance().GetText(LocKey.KEY_GAME5_SITDOWN_MONEY_NOT_ENOUGH));
            }
            else
            {
                Debug.Log("坐下:" + this.mChairID);
                SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
                long coin = LoginManager.GetInstance().GetAccountBaseInfo().coin;
                GameObject obj3 = UIManager.OpenUI(UIManager.TakeCoinUI, false);
                if (obj3 != null)
                {
                    UITakeCoinPage component = obj3.GetComponent<UITakeCoinPage>();
                    if (component != null)
                    {
                        component.OpenTakeCoinPage(coin, info.minGold, info.maxGold, data.gameid, this.mRoomID, 1, this.mChairID, true, 0L);
                    }
                }
                // Takes the seat number from the second space-separated token of the object name
                // with the parentheses removed: "PlayerInfo_0 (3)" gives "(3)", then 3, written
                // straight into mCurSitNum. The name must contain a space. If the token is not a
                // number, TryParse sets the field to 0 and returns false.
                if (int.TryParse(base.gameObject.name.Split(new char[] { ' ' })[1].Replace("(", string.Empty).Replace(")", string.Empty), out RootForIxlaRio.GetInstance().mCurSitNum))
                {
                    MonoBehaviour.print("cur Click is " + RootForIxlaRio.GetInstance().mCurSitNum);
                }
            }
        }

        /// <summary>
        /// Chat goes to mTalk whatever the mode or playing state.
        /// </summary>
        public void PlayChatMsg(bool isImg, string msgkey, Sprite[] sprites)
        {
            this.mTalk.PlayChatMsg(isImg, msgkey, sprites);
        }

        /// <summary>
        /// Passes the win amount to DrawGold on the view for the mode, always with true as the
        /// second argument.
        /// </summary>
        public void PlayDestroyObjAnim(long winCoin)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.DrawGold(winCoin, true);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.DrawGold(winCoin, true);
            }
        }

        public void PlayAllInEffect()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.PlayAllInEffect();
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.PlayAllInEffect();
            }
        }

        /// <summary>
        /// Only Watch mode forwards this; in Game mode the call does nothing.
        /// </summary>
        public void RefreshWatchCard(int index)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                this.mUIGame4PlayerPokerWatch.RefreshWatchCard(index);
            }
        }

        public void ShowCardPoint(int first, int second)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowCardPoint(first, second);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ShowCardPoint(first, second);
            }
        }

        /// <summary>
        /// Sends the current playing flag along with the coin and the now flag to the view for the
        /// mode.
        /// </summary>
        public void RefreshCoin(long coin, bool now = false)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.RefreshCoin(coin, this.mIsPlaying, now);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.RefreshCoin(coin, this.mIsPlaying, now);
            }
        }

        /// <summary>
        /// Runs only for the self seat with its Game view active. The Watch view is never used
        /// here.
        /// </summary>
        public void ShowSelfOperate()
        {
            if (((this.mUIGame4PlayerPokerGame != null) && this.mUIGame4PlayerPokerGame.gameObject.activeSelf) && this.IsSelfPlayer)
            {
                this.mUIGame4PlayerPokerGame.ShowSelfOperate();
            }
        }

        /// <summary>
        /// Tips show only in Game mode, and only when separate Game and Watch views exist.
        /// </summary>
        public void ShowTips(string text, float time = -1f)
        {
            if ((this.mUIGame4PlayerPokerGame != this.mUIGame4PlayerPokerWatch) && (this.mMode == EnPlayerMode.enPlayerMode_Game))
            {
                this.mUIGame4PlayerPokerGame.ShowTips(text, time);
            }
        }

        /// <summary>
        /// PlayFold and PlayGiveUp both mark the seat folded, but only when the view for the mode
        /// exists. Otherwise IsFold keeps its old value, and DispatchSelfCurrCards will still deal
        /// to this seat.
        /// </summary>
        public void PlayFold()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowFold(true);
                    this.IsFold = true;
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ShowFold(true);
                this.IsFold = true;
            }
        }

        public void PlayGiveUp()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.GiveUp();
                    this.IsFold = true;
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.GiveUp();
                this.IsFold = true;
            }
        }

        public void ShowWinEffect()
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowWinEffect();
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ShowWinEffect();
            }
        }

        public void ShowPotCompare(PotCmpRes res)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowPotCompare(res);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ShowPotCompare(res);
            }
        }

        public void ShowSettleResult(long first, long second, long third)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.ShowSettleResult(first, second, third);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ShowSettleResult(first, second, third);
            }
        }

        /// <summary>
        /// Like HiteWiner, picks the active view, Game first, instead of going by mode.
        /// </summary>
        public void ShowCardResult()
        {
            if ((this.mUIGame4PlayerPokerGame != null) && this.mUIGame4PlayerPokerGame.gameObject.activeSelf)
            {
                this.mUIGame4PlayerPokerGame.ShowCardResult();
            }
            else if ((this.mUIGame4PlayerPokerWatch != null) && this.mUIGame4PlayerPokerWatch.gameObject.activeSelf)
            {
                this.mUIGame4PlayerPokerWatch.ShowCardResult();
            }
        }

        public void SetOperateActive(bool isActive)
        {
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.SetOperateActive(isActive);
                }
            }
            else if ((this.mMode == EnPlayerMode.enPlayerMode_Watch) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.SetOperateActive(isActive);
            }
        }

        /// <summary>
        /// Shows the sit-down root and enables the button in both branches. The child named
        /// "jiantou" is shown only when the account coin is at least twice the blind: with a blind
        /// of 50, a coin of 99 hides it and 100 shows it.
        /// </summary>
        public void PlaySitdownAnimation()
        {
            if (this.mSitdownRootObj != null)
            {
                this.mSitdownRootObj.gameObject.SetActive(true);
                if (LoginManager.GetInstance().GetAccountBaseInfo().coin < (RootForIxlaRio.GetInstance().GetBlind() * 2))
                {
                    this.mSitdownButton.enabled = true;
                    this.mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(false);
                }
                else
                {
                    this.mSitdownButton.enabled = true;
                    this.mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Returns the seat to an empty state after a hand. Game mode then shows invite and Watch
        /// mode shows sit-down. Deal animations stop before InitData wipes ID, name and turn total.
        /// </summary>
        public void ReCleanPokerGameToNotPlaying(long coin)
        {
            this.mIsPlaying = false;
            if (this.mPokerRootObj != null)
            {
                this.mPokerRootObj.gameObject.SetActive(false);
            }
            if (this.mMode == EnPlayerMode.enPlayerMode_Game)
            {
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(true);
                }
                if (this.mSitdownRootObj != null)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                }
            }
            else if (this.mMode == EnPlayerMode.enPlayerMode_Watch)
            {
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(false);
                }
                if (this.mSitdownRootObj != null)
                {
                    this.PlaySitdownAnimation();
                }
            }
            this.StopDispatchCardAnim();
            this.InitData();
            Debug.LogError("iTurnJetton:" + coin);
            // A positive coin refills the start-up stack with true as the third argument, where
            // HistoryJetton passes false.
            if (coin > 0L)
            {
                this.mPlayerStartUpChip.FillChip(EnChipOpType.FOLD, coin, true);
            }
            if (this.mUIGame4PlayerPokerWatch != null)
            {
                this.mUIGame4PlayerPokerWatch.ResetToNotPlaying();
            }
            // The Game view is reset only when it is a different object from the Watch view, so a
            // shared component is reset once. The Watch view is hidden last.
            if (this.mUIGame4PlayerPokerGame != this.mUIGame4PlayerPokerWatch)
            {
                this.mUIGame4PlayerPokerGame.ResetToNotPlaying();
            }
            if (this.mUIGame4PlayerPokerWatch != null)
            {
                this.mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Rebuilds a seat from a history record. The Game view is shown and the Watch view hidden
        /// whatever the mode. bIsSet chooses between an occupied seat, re-initialised from
        /// playerInfo, and an empty seat showing invite, with the Game view's hand cleared.
        /// </summary>
        public void ReCleanPokerGameToPlaying(hisMemberInfo playerInfo, bool isWatch, bool isInit = true)
        {
            if (this.mUIGame4PlayerPokerWatch != null)
            {
                this.mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
            if (this.mUIGame4PlayerPokerGame != null)
            {
                this.mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (playerInfo.bIsSet)
            {
                if (this.mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(true);
                }
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(false);
                }
                if (this.mSitdownRootObj != null)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                }
                this.mUIGame4PlayerPokerGame.ReInitInfo(playerInfo, isWatch, isInit);
            }
            else
            {
                if (this.mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(false);
                }
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(true);
                }
                if (this.mSitdownRootObj != null)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                }
                this.mUIGame4PlayerPokerGame.ClearPokerHand();
            }
        }

        /// <summary>
        /// Chair and room are stored, and ResetPlayer runs before anything is shown, so chips and
        /// animations from the previous state do not carry over.
        /// </summary>
        public void ReInitSelfPlayer(RoomMember member, int chairID, string roomID)
        {
            this.mChairID = chairID;
            this.mRoomID = roomID;
            this.ResetPlayer();
            // A member shows the poker root and the view for the mode, initialised from the
            // member, and clears the fold flag. A null member hides both views and shows invite in
            // Game mode or sit-down in Watch mode.
            if (member != null)
            {
                this.mID = member.id;
                this.mName = member.name;
                if (this.mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(true);
                }
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(false);
                }
                if (this.mSitdownRootObj != null)
                {
                    this.mSitdownRootObj.gameObject.SetActive(false);
                }
                if (this.mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (this.mUIGame4PlayerPokerWatch != null)
                    {
                        this.mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                    }
                    if (this.mUIGame4PlayerPokerGame != null)
                    {
                        this.mUIGame4PlayerPokerGame.gameObject.SetActive(true);
                        this.mUIGame4PlayerPokerGame.ReInitInfo(member);
                        this.IsFold = false;
                    }
                }
                else if (this.mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (this.mUIGame4PlayerPokerGame != null)
                    {
                        this.mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                    }
                    if (this.mUIGame4PlayerPokerWatch != null)
                    {
                        this.mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                        this.mUIGame4PlayerPokerWatch.ReInitInfo(member);
                        this.IsFold = false;
                    }
                }
            }
            else
            {
                if (this.mPokerRootObj != null)
                {
                    this.mPokerRootObj.gameObject.SetActive(false);
                }
                if (this.mUIGame4PlayerPokerGame != null)
                {
                    this.mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }
                if (this.mUIGame4PlayerPokerWatch != null)
                {
                    this.mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (this.mMode == EnPlayerMode.enPlayerMode_Game)
                {
                    if (this.mInviteRootObj != null)
                    {
                        this.mInviteRootObj.gameObject.SetActive(true);
                    }
                    if (this.mSitdownRootObj != null)
                    {
                        this.mSitdownRootObj.gameObject.SetActive(false);
                    }
                }
                else if (this.mMode == EnPlayerMode.enPlayerMode_Watch)
                {
                    if (this.mInviteRootObj != null)
                    {
                        this.mInviteRootObj.gameObject.SetActive(false);
                    }
                    if (this.mSitdownRootObj != null)
                    {
                        this.PlaySitdownAnimation();
                    }
                }
            }
        }

        /// <summary>
        /// Swaps between the two empty-seat prompts, but only when the prompt being hidden is
        /// currently active. True swaps invite for sit-down, and false swaps sit-down for invite.
        /// </summary>
        public void ReInitSelfShowInvite(bool isInvite)
        {
            if (isInvite)
            {
                if ((this.mInviteRootObj != null) && this.mInviteRootObj.gameObject.activeSelf)
                {
                    this.mInviteRootObj.gameObject.SetActive(false);
                    if (this.mSitdownRootObj != null)
                    {
                        this.PlaySitdownAnimation();
                    }
                }
            }
            else if ((this.mSitdownRootObj != null) && this.mSitdownRootObj.gameObject.activeSelf)
            {
                this.mSitdownRootObj.gameObject.SetActive(false);
                if (this.mInviteRootObj != null)
                {
                    this.mInviteRootObj.gameObject.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Resets positions on every part that is present, whatever the mode.
        /// </summary>
        public void ResetCardPosition()
        {
            if (this.mUIGame4PlayerPokerGame != null)
            {
                this.mUIGame4PlayerPokerGame.ResetCardPosition();
            }
            if (this.mUIGame4PlayerPokerWatch != null)
            {
                this.mUIGame4PlayerPokerWatch.ResetCardPosition();
            }
            if (this.mPlayerStartUpChip != null)
            {
                this.mPlayerStartUpChip.ResetPosition();
            }
        }

        /// <summary>
        /// Clears the start-up chips and resets the Game view. The Watch view is reset only when it
        /// is a separate, non-null object. Then the stored coroutine, if any, and the views' deal
        /// animations are stopped. ID, turn total and flags are left for InitData to clear.
        /// </summary>
        public void ResetPlayer()
        {
            this.CleanPlayerStartUpChip();
            if (this.mUIGame4PlayerPokerGame != null)
            {
                this.mUIGame4PlayerPokerGame.ResetToNotPlaying();
            }
            if ((this.mUIGame4PlayerPokerWatch != this.mUIGame4PlayerPokerGame) && (this.mUIGame4PlayerPokerWatch != null))
            {
                this.mUIGame4PlayerPokerWatch.ResetToNotPlaying();
            }
            if (this.mPlayerMoveCor != null)
            {
                base.StopCoroutine(this.mPlayerMoveCor);
            }
            this.StopDispatchCardAnim();
        }

        /// <summary>
        /// Plays the deal animation of the view for the mode, and does nothing when
        /// GetMyUIGame4SendCardAnimation returns null.
        /// </summary>
        public void SendCardAllPlayerCard()
        {
            UIPointSendCardAnimation sendCardAnimation = this.GetMyUIGame4SendCardAnimation();
            if (sendCardAnimation != null)
            {
                sendCardAnimation.PlaySendCardAniamtion();
            }
        }

        public void StopSendCardAnimation()
        {
            UIPointSendCardAnimation sendCardAnimation = this.GetMyUIGame4SendCardAnimation();
            if (sendCardAnimation != null)
            {
                sendCardAnimation.StopSendCardAniamtion();
            }
        }

        public void SetBetState(int setState)
        {
            this.mBetState = setState;
        }

        public void ResetBetState()
        {
            this.mBetState = 0;
        }

        /// <summary>
        /// SetGold and SetTurnChip both overwrite mTurnAllChip, while HistoryJetton adds to it.
        /// </summary>
        public void SetGold(long gold)
        {
            Debug.LogError("SetTurnChip：" + gold);
            this.mTurnAllChip = gold;
        }

        public void SetIsPlaying(bool isPlaying)
        {
            this.mIsPlaying = isPlaying;
        }

        public void SetTurnChip(long newTurnChip)
        {
            Debug.LogError("SetTurnChip：" + newTurnChip);
            this.mTurnAllChip = newTurnChip;
        }

        public void ResetTurnChip()
        {
            this.mTurnAllChip = 0L;
        }

        private void Start()
        {
        }

        /// <summary>
        /// Animates the seat from its current chair anchor around the table to its home anchor.
        /// Seats are collected from mCurPosition up to the last seat and then from 0, until one
        /// seat's position equals the home anchor for the room size. With no match, every seat is
        /// collected. Example: five seats, position 3, home equal to seat 1 gives seats 3, 4, 0, 1,
        /// so three moves.
        /// </summary>
        public void StartPlayerMove()
        {
            if (this.mCurPosition >= 0)
            {
                List<Transform> list = new List<Transform>();
                bool flag = false;
                // The starting seat is checked too, so a seat already at home yields a single
                // entry and no tween is built.
                for (int i = this.mCurPosition; (i < this.mCurRoomCount) && !flag; i++)
                {
                    // Any count other than 5 uses the seven-seat anchors.
                    list.Add((this.mCurRoomCount == 5) ? RootForIxlaRio.GetInstance().GetFivePosition(i).transform : RootForIxlaRio.GetInstance().GetSevenPosition(i).transform);
                    if (list[list.Count - 1].position == ((this.mCurRoomCount == 5) ? this.playerFivePosition.position : this.playerSevenPosition.position))
                    {
                        flag = true;
                    }
                }
                for (int j = 0; (j < this.mCurPosition) && !flag; j++)
                {
                    list.Add((this.mCurRoomCount == 5) ? RootForIxlaRio.GetInstance().GetFivePosition(j).transform : RootForIxlaRio.GetInstance().GetSevenPosition(j).transform);
                    if (list[list.Count - 1].position == ((this.mCurRoomCount == 5) ? this.playerFivePosition.position : this.playerSevenPosition.position))
                    {
                        flag = true;
                    }
                }
                if (list.Count > 1)
                {
                    // The step time divides by the number of entries, not the number of moves. In
                    // the five-seat example each move takes 0.5 / 4 = 0.125 s, so the three moves
                    // take 0.375 s in total.
                    float num3 = this.PLAYER_MOVE_TIME / list.Count;
                    Sequence s = DOTween.Sequence();
                    // The ID "Move" plus the starting position is what KillPlayerMove uses to stop
                    // this sequence.
                    s.SetId<Sequence>("Move" + this.mCurPosition);
                    for (int k = 1; k < list.Count; k++)
                    {
                        // Copies of k and of the last-step test are captured per iteration for the
                        // callback.
                        int index = k;
                        bool isLast = index == (list.Count - 1);
                        // Each step appends a linear move. OnComplete is set on the sequence again
                        // on every iteration, so the callback from the last step, where isLast is
                        // true, runs after the whole walk and refreshes layouts with playing set
                        // to false.
                        s.Append(base.transform.DOMove(list[index].position, num3, false).SetEase<Tweener>(Ease.Linear)).OnComplete(delegate {
                            if (isLast)
                            {
                                if (this.mPlayerStartUpChip != null)
                                {
                                    this.mPlayerStartUpChip.RefreshHigh(this.mCurRoomCount);
                                }
                                if (this.mUIGame4PlayerPokerGame != null)
                                {
                                    this.mUIGame4PlayerPokerGame.RefreshWithRoomCount(this.mCurRoomCount, false);
                                }
                                if (this.mUIGame4PlayerPokerWatch != null)
                                {
                                    this.mUIGame4PlayerPokerWatch.RefreshWithRoomCount(this.mCurRoomCount, false);
                                }
                            }
                        });
                    }
                }
                list.Clear();
                list = null;
            }
        }

        /// <summary>
        /// Stops deal animations on both views whatever the mode. ResetPlayer and
        /// ReCleanPokerGameToNotPlaying call it.
        /// </summary>
        public void StopDispatchCardAnim()
        {
            if (this.mUIGame4PlayerPokerGame != null)
            {
                this.mUIGame4PlayerPokerGame.StopDispatchCardAnim();
            }
            if (this.mUIGame4PlayerPokerWatch != null)
            {
                this.mUIGame4PlayerPokerWatch.StopDispatchCardAnim();
            }
        }

        /// <summary>
        /// Kills the sequences with IDs Move0 to Move6, which covers every starting position in a
        /// seven-seat room, so it stops the walks of all seats, not only this one. Passing false
        /// stops them in place without completing them, so the layout refresh in StartPlayerMove's
        /// callback does not run.
        /// </summary>
        public void KillPlayerMove()
        {
            DOTween.Kill("Move1", false);
            DOTween.Kill("Move2", false);
            DOTween.Kill("Move3", false);
            DOTween.Kill("Move4", false);
            DOTween.Kill("Move5", false);
            DOTween.Kill("Move6", false);
            DOTween.Kill("Move0", false);
        }
    }
}
