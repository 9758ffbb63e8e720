/*
 * Runs the client side of a three-dice betting table as a MonoBehaviour. EnterRoom loads the room
 * snapshot, player actions go out as JSON game messages tagged with a subcommand number, and
 * server broadcasts come back through OnGameMessage, which checks a sequence number before handing
 * each subcommand to its handler. Bets are kept per table cell (0 to 51) in three dictionaries:
 * the player's unconfirmed amounts, the player's confirmed amounts and every player's confirmed
 * amounts. ConvertToBetType and ConvertToTableIndex translate between a cell and the (odds type,
 * start) pair the server uses. Awake must run first, then MyStart or bayh, whose EnterRoom sets
 * the limits, game id and CurPlayerInfo that later calls read.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Game7;


namespace Game13
{
    /// <summary>
    /// Scene root for the table UI: it owns references to every panel script, holds round state in
    /// plain fields, and is reachable through the static GetInstance or baws once Awake has run.
    /// </summary>
    public class UIGame13Root : MonoBehaviour
    {

        /// <summary>
        /// Text panel that shows the player name and balance, the confirmed bet, the limits, the
        /// win or loss, the countdown and the period id.
        /// </summary>
        [SerializeField]
        private UIGame13TextInfo mTextInfoScp;

        /// <summary>
        /// Dice history panel; OnQueryBallHistory fills it, and ShowDefaultHistory opens it in
        /// landscape.
        /// </summary>
        [SerializeField]
        private UIGame13DataHistory m_DataHishtoryScp;

        /// <summary>
        /// Record panel; OnQueryHistory fills it, and MyStart calls its Init after room entry.
        /// </summary>
        [SerializeField]
        private UIGame13DataRecord m_DataRecordScp;

        [SerializeField]
        private UIGame13DataRule m_DataRuleScp;

        /// <summary>
        /// Orientation manager: GetCurScenceStatus reports the current layout, and Update asks
        /// ChangeWhirl to switch when the accelerometer tilts past 0.8.
        /// </summary>
        [SerializeField]
        private UIGame7WhirlManager mWhirlMgScp;

        /// <summary>
        /// Draws the chips on each table cell through SetOneBet(cell, all-player confirmed, own
        /// unconfirmed, own confirmed, red flag); callers pass -1 in the amount slots they are not
        /// updating.
        /// </summary>
        [SerializeField]
        private UIGame13TableChips mTableChipsScp;

        [SerializeField]
        private UIGame13TableButtons mTableButtonsScp;

        /// <summary>
        /// Prompt used for every tip, showing either a sprite or a text string for a given duration
        /// in seconds.
        /// </summary>
        [SerializeField]
        private UIGame7Prompt mTableTipsScp;

        /// <summary>
        /// Confirmation box for leaving the room; Escape in Update opens it or closes it again.
        /// </summary>
        [SerializeField]
        private UIGame7Box mBoxInfoScp;

        [SerializeField]
        private UIGame13Resulet mResultScp;

        [SerializeField]
        private Game7.UIGame7FloatingBox m_FloatingBox;

        [SerializeField]
        private UIGame13PayHistroyItem mHistoryDetail;

        /// <summary>
        /// Payment panel; OnQueryRowHistory fills it with the player's per-round bet rows.
        /// </summary>
        [SerializeField]
        private UIGame13Payment m_DataHishtorysScp;

        [SerializeField]
        private UIGame7LiveStream m_LiveStreamScp;

        [SerializeField]
        private Sprite mArtFontBetConfirmSpt;

        /// <summary>
        /// Sprite shown by ShowTipsWithTime0 and bbao, together with the no-more-bets sound.
        /// </summary>
        [SerializeField]
        private Sprite mArtFontChipsBugouSpt;

        /// <summary>
        /// Sprite shown by OnGameStart when betting opens.
        /// </summary>
        [SerializeField]
        private Sprite mArtFontPlaceBetsSpt;

        /// <summary>
        /// Sprite shown when SetGameState enters the dealing state.
        /// </summary>
        [SerializeField]
        private Sprite mArtFontStartdealingSpt;

        #region 富贵赌博代码
        /// <summary>
        /// Assigned to mLocalOddsList by EnterRoom and read by OpenFLoatBoxWillChipsPressDown at
        /// the index (int)enSicBoOddsType. Its 21 entries cover type values 0 to 20.
        /// </summary>
        private int[] _localOdds = new int[] { 1, 30, 180, 5, 1, 1, 10, 50, 30, 18, 12, 8, 6, 6, 6, 6, 8, 12, 18, 30, 50 };
        #endregion

        #region 富贵赌博用到的字段
        /// <summary>
        /// Returned as-is by GetSingleOdds and baxp; 14 entries.
        /// </summary>
        private float[] _singleODDS = new float[] { 50, 30, 18, 12, 8, 6, 6, 6, 6, 8, 12, 18, 30, 50 };
        #endregion

        #region 历史界面用到的物体
        /// <summary>
        /// Card type sprites, read 1-based by GetCardTypeSprite and bbar.
        /// </summary>
        [SerializeField]
        private Sprite[] m_CardTypeSpt;
        #endregion


        /// <summary>
        /// Replaced by the room's blindMin on every EnterRoom.
        /// </summary>
        private long BaseOneChip = 1000;
        /// <summary>
        /// Guards the one-time table setup inside EnterRoom; MyStart and bayh set it back to true
        /// so a fresh start repeats that setup.
        /// </summary>
        private bool IsFirst = true;
        /// <summary>
        /// Odds types whose room odds are at least 10, filled in EnterRoom; OnGameResult plays the
        /// luck sound when a winning bet has one of these types.
        /// </summary>
        private List<enSicBoOddsType> CurTenWinType = new List<enSicBoOddsType>();
        #region 内部内容
        /// <summary>
        /// Set in Awake and cleared in OnDestroy, so GetInstance returns null outside that
        /// lifetime.
        /// </summary>
        private static UIGame13Root _instances = null;
        /// <summary>
        /// Player balance as displayed. EnterRoom subtracts the unconfirmed bets from the server
        /// value, and ClearUnConfirmBets resets it from CurPlayerInfo.jetton.
        /// </summary>
        private long mJetton;
        /// <summary>
        /// Running total of the player's bets this round that are not yet confirmed. OnBetConfirm
        /// zeroes it, and ClearUnConfirmBets reduces it with a floor of 0.
        /// </summary>
        private long mCurBet;
        /// <summary>
        /// Amount each cell click sends. Only SetOneChips and bazf change it, and they accept only
        /// positive values.
        /// </summary>
        private long mOneChipValue;
        #endregion
        private long mConfirmBet;
        #region 内部内容
        /// <summary>
        /// Sum of the player's unconfirmed bet amounts; SendExternClickBet subtracts it from
        /// mJetton to decide whether one more chip is affordable.
        /// </summary>
        private long mUnConfirmBet;
        private int mBlindMin;
        private long mMarkValue;
        /// <summary>
        /// Chip values taken from the room and passed to mTableButtonsScp.Init.
        /// </summary>
        private int[] mBlindShow;
        /// <summary>
        /// Per odds type maximum bet, indexed by (int)enSicBoOddsType; EnterRoom fills it with
        /// blindMax when the room sends zeros.
        /// </summary>
        private int[] mBlindMaxList;
        private int[] mBlindMinList;
        private int[] mLocalOddsList;
        /// <summary>
        /// Holds -1 when the last cell touched by AddBet is within its limits; otherwise it holds
        /// the int value of that bet's odds type. SendConfirmBet and bazj refuse to confirm while
        /// it is not -1.
        /// </summary>
        private int mErrorBetType;
        private int mBlindMax;
        private long mWinLose;
        private string mGameId;
        private string mRoomId;
        /// <summary>
        /// Sequence number of the last accepted broadcast. CheckLogicSeq sets it to -1 on a gap,
        /// and OnReconnect compares it with the server's value.
        /// </summary>
        private int mLogicSeq;
        private string mGameUniqueId;
        #endregion
        /// <summary>
        /// Chair status object from the room snapshot. Its jetton field holds the balance that
        /// ClearUnConfirmBets restores, and OnSendBet and OnBetConfirm keep that field current.
        /// </summary>
        private SICBOProto.ChairStatus CurPlayerInfo = null;
        /// <summary>
        /// Player's unconfirmed amount per table cell, keyed by the cell index from
        /// ConvertToTableIndex.
        /// </summary>
        private Dictionary<int, long> mUnConfirmNumberDic = new Dictionary<int, long>();
        /// <summary>
        /// Player's confirmed amount per table cell.
        /// </summary>
        private Dictionary<int, long> mConfirmBeNumberDic = new Dictionary<int, long>();
        /// <summary>
        /// Confirmed amount per table cell summed over all players, drawn as the cell total.
        /// </summary>
        private Dictionary<int, long> mTotalCofmNumberDIc = new Dictionary<int, long>();
        private SICBOProto.historyBallLists mHistoryBallLists;
        /// <summary>
        /// Cells highlighted by PlayWinEffect in the current round; ResetAllBets clears it.
        /// </summary>
        private List<int> mWinGameBetLst = new List<int>();

        #region 下注次数限制
        private int TotalCount = 80000;
        private int CurCount = 80000;
        #endregion

        #region leoprard  单跟双的独有属性
        /// <summary>
        /// Room rule for three equal dice, read from the snapshot. GetWinIndexes uses it to decide
        /// whether the sum cell still wins, and IsLeopardEatAll and bayq test it.
        /// </summary>
        public enLeopardType leoprardType;
        #endregion

        #region LightEcting
        /// <summary>
        /// Handle of the running PlayWinEffect coroutine. OnGameResult stops it before starting a
        /// new one, ResetAllBets stops it, and PlayWinEffect sets it to null when it finishes.
        /// </summary>
        private Coroutine ShanshuoCor = null;
        #endregion

        #region 内部字段管理
        /// <summary>
        /// Returns the same value as GetCurScenceStatus.
        /// </summary>
        internal enSceneStatus baze()
        {
            return mWhirlMgScp.GetCurScenceStatus();
        }
        /// <summary>
        /// Null until EnterRoom assigns the room's list; bet checks index it with
        /// (int)enSicBoOddsType.
        /// </summary>
        internal int[] GetBlindMinList()
        {
            return mBlindMinList;
        }
        internal long GetMarkValue()
        {
            return mMarkValue;
        }
        internal float[] GetSingleOdds()
        {
            return _singleODDS;
        }
        internal int[] GetBlindMaxList()
        {
            return mBlindMaxList;
        }
        internal long GetOneChipValue()
        {
            return mOneChipValue;
        }
        internal long GetJetton()
        {
            return mJetton;
        }
        internal long GetUnConfirmBet()
        {
            return mUnConfirmBet;
        }
        internal long GetCurBet()
        {
            return mCurBet;
        }
        internal string GetRoomId()
        {
            return mRoomId;
        }
        /// <summary>
        /// baxv, baxi, baxg, bawy and baxr return the same fields as GetWinLose, GetBlindShow,
        /// GetMarkValue, GetOneChipValue and GetErrorBetType.
        /// </summary>
        internal long baxv()
        {
            return mWinLose;
        }
        internal int[] baxi()
        {
            return mBlindShow;
        }
        internal long baxg()
        {
            return mMarkValue;
        }
        internal long bawy()
        {
            return mOneChipValue;
        }
        internal int baxr()
        {
            return mErrorBetType;
        }
        #endregion
        internal void SendLeaveRequest()
        {
            // Opens the leave box with localized title and content, and passes BackToLobby as its
            // callback; nothing is sent until that callback runs.
            mBoxInfoScp.OpenBox(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_BOX_TITLE_LEAVE), LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_BOX_CONTENT_LEAVE), BackToLobby);
        }
        private void SetMarkValue(long value)
        {
            mMarkValue = value;
        }
        internal string bayd()
        {
            return mGameUniqueId;
        }
        /// <summary>
        /// 退回大厅.
        /// </summary>
        private void OnBackLobby(SICBOProto.SC_SUBS_ROOM_BACKLOBBY message)
        {

            // The broadcast reaches every player in the room, so only a message whose
            // levelPlayerId matches the logged-in account is handled.
            if (message.levelPlayerId.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            if (message.result)
            {
                // Balances at or below -999999999 are not written to the account coins.
                if (message.jetton > -999999999)
                {
                    LMMonoSingleton<LoginManager>.GetInstance().setAllCoin(message.jetton);
                }
                // The scene switch and the back reason apply only when the game state is active. A
                // successful reply that arrives in another state only updates the coins.
                if (__StateStack._NowStateScriptName() == "CStateGame")
                {
                    __StateStack.SwitchState("CStateHome", false);
                    LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(string.Empty);
                    // An empty reason or "0" leaves the back reason empty. A numeric reason such
                    // as "12" is looked up as (LocKey)12; any other text is stored unchanged.
                    if (!string.IsNullOrEmpty(message.reason) && message.reason != "0")
                    {
                        int tempResult = 0;
                        if (int.TryParse(message.reason, out tempResult))
                        {
                            LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)tempResult));
                        }
                        else
                        {
                            LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(message.reason);
                        }
                    }
                    Debug.LogError("backReason444:" + LMMonoSingleton<LobbyManager>.GetInstance().GetBackReason() + ":");
                }
            }
            else
            {
                // A refused leave keeps the player at the table and shows the server's reason for
                // 2 seconds.
                ShowTips(message.reason, 2.0F);
            }
        }
        private void SetConfirmBet(long value)
        {
            mConfirmBet = value;
        }
        internal string baxx()
        {
            return mGameId;
        }
        private void SetUnConfirmBet(long value)
        {
            mUnConfirmBet = value;
        }
        /// <summary>
        /// 本轮取消下注.
        /// </summary>
        private void OnBetClear(SICBOProto.SC_SUBS_SEND_BET_CLEAR message)
        {
            // Ignores clears by other players; for the player's own clear with nothing
            // unconfirmed, it only shows a prompt and changes no state.
            if (message.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            if (mUnConfirmNumberDic.Count == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_BET_CLEAR), 2.0F);
                return;
            }
            // Drops the unconfirmed chips and balance changes, then redraws the text without
            // animation delay.
            ClearUnConfirmBets();
            RefreshInfo(true, 0F);
            // The unconfirmed dictionary is empty after the clear, so this choice depends only on
            // whether confirmed bets remain: the start button when there are none, the end button
            // otherwise.
            if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0)
            {
                mTableButtonsScp.SetStartBetButtonShow();
            }
            else
            {
                mTableButtonsScp.SetEndBetButtonShow();
            }
        }
        internal void SendClearBet()
        {
            // Subcommand 4; the server's answer comes back as broadcast case 4 and is applied by
            // OnBetClear.
            SICBOProto.SC_SUBS_SEND_BET_CLEAR request = new SICBOProto.SC_SUBS_SEND_BET_CLEAR();
            string json = JsonUtility.ToJson(request);
            __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 4, data = json }));
        }
        private void AddTotalConfirmBet(SICBOProto.oneBet bet)
        {
            // Adds one confirmed bet to the all-player total of its cell and redraws only the
            // total slot of that cell.
            int convert = ConvertToTableIndex(bet.betType, bet.betStart);

            if (mTotalCofmNumberDIc.ContainsKey(convert))
            {
                mTotalCofmNumberDIc[convert] += bet.betCount;
            }
            else
            {
                mTotalCofmNumberDIc.Add(convert, bet.betCount);
            }

            mTableChipsScp.SetOneBet(convert, mTotalCofmNumberDIc[convert], -1, -1, false);
        }
        private void SetBlindShow(int[] value)
        {
            mBlindShow = value;
        }
        private void SetOneChipValue(long value)
        {
            mOneChipValue = value;
        }
        private void SetJetton(long value)
        {
            mJetton = value;
        }

        private void OnQueryBallHistory(SICBOProto.SC_SUBS_QUERY_BALL_HISTORY message)
        {
            // A reply without a list is ignored and the history panel keeps its previous data.
            if (message == null || message.his == null)
            {
                return;
            }
            // One row of three dice per history entry, plus its period number; count equals the
            // number of entries.
            DiceHistoryData b = new DiceHistoryData()
            {
                dice = new int[message.his.Length, 3],
                periodes = new int[message.his.Length],//哪一期
                count = message.his.Length,
            };
            for (int vi = 0; vi < message.his.Length; vi++)
            {
                // An entry with a null ball array keeps dice 0, 0, 0 and period 0 in its row
                // instead of being skipped.
                if (message.his[vi].ball != null)
                {
                    b.dice[vi, 0] = message.his[vi].ball[0];
                    b.dice[vi, 1] = message.his[vi].ball[1];
                    b.dice[vi, 2] = message.his[vi].ball[2];
                    b.periodes[vi] = message.his[vi].periode;
                }
            }
            m_DataHishtoryScp.SetData(b);
        }
        private void AddBet(bool isUnConfirm, SICBOProto.oneBet bet)
        {
            // Chooses the own unconfirmed or own confirmed dictionary; both are keyed by table
            // cell.
            System.Collections.Generic.Dictionary<int, long> dic = isUnConfirm ? mUnConfirmNumberDic : mConfirmBeNumberDic;
            int convert = ConvertToTableIndex(bet.betType, bet.betStart);
            // An (odds type, start) pair that ConvertToTableIndex does not recognise is not added
            // to the own dictionaries.
            if (convert != -1)
            {
                if (dic.ContainsKey(convert))
                {
                    dic[convert] += bet.betCount;
                }
                else
                {
                    dic.Add(convert, bet.betCount);
                }
            }
            // Confirmed bets also raise the all-player total, so the cell total includes the
            // player's own confirmed chips.
            if (!isUnConfirm)
            {
                AddTotalConfirmBet(bet);
            }
            bool isRed = true;
            // Starts by marking this bet's type as out of range and clears the mark only if the
            // cell passes the limit test below, so the field reflects only the most recent AddBet.
            SetErrorBetType((int)bet.betType);
            long hadeBetMonet = 0L;
            if (mUnConfirmNumberDic.ContainsKey(convert))
            {
                hadeBetMonet += mUnConfirmNumberDic[convert];
            }
            if (mConfirmBeNumberDic.ContainsKey(convert))
            {
                hadeBetMonet += mConfirmBeNumberDic[convert];
            }
            // The test uses the player's unconfirmed plus confirmed amount on the cell. Example:
            // min 10, max 500, 5 unconfirmed and 0 confirmed gives 5 < 10, so the chips are drawn
            // red and the error type stays set.
            if (GetBlindMinList()[(int)bet.betType] <= hadeBetMonet && hadeBetMonet <= GetBlindMaxList()[(int)bet.betType])
            {
                isRed = false;
                SetErrorBetType(-1);
            }
            if (isUnConfirm)
            {
                // Unconfirmed chips carry the red flag; the confirmed redraw sets the total and
                // confirmed slots and is never red.
                mTableChipsScp.SetOneBet(convert, -1, mUnConfirmNumberDic[convert], -1, isRed);
            }
            else
            {
                mTableChipsScp.SetOneBet(convert, mTotalCofmNumberDIc[convert], -1, mConfirmBeNumberDic[convert], false);
            }
        }
        private void OnQueryRowHistory(RouletteProto.SC_SUBS_QUERY_ROW_HISTORY message)
        {
            // A reply without rows leaves the payment panel unchanged.
            if (message.his == null)
                return;
            m_DataHishtorysScp.SetData(message.his);
        }
        /// <summary>
        /// 进入发牌
        /// </summary>
        private void OnGameDealing(SICBOProto.SC_SUBS_GAME_DEALING message)
        {
            // Betting is over once dealing starts, so pending unconfirmed bets are dropped before
            // the text refresh and the state switch.
            ClearBeforeDealing();
            RefreshInfo(false, 0F);
            // Passes the broadcast's state with zero times and no animation; the dealing branch of
            // SetGameState forces no animation anyway.
            SetGameState(message.gameStatus, 0, 0, false);
            SetGameUniqueId(message.gameUniqueId);
            mTextInfoScp.SetPeriodeText(GetGameUniqueId());
        }
        internal int GetErrorBetType()
        {
            return mErrorBetType;
        }
        public SICBOProto.historyBallLists GetHistoryBallLists()
        {
            return mHistoryBallLists;
        }
        /// <summary>
        /// 添加筹码.
        /// </summary>
        internal void SendExternClickBet(int index)
        {
            // Affordability check: balance minus pending bets minus one chip must not go negative.
            // Example: 1000 - 800 - 300 = -100, so the not-enough-chips tip is shown and nothing
            // is sent.
            if (GetJetton() - GetUnConfirmBet() - GetOneChipValue() < 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_CHIPS_NOTENOUGT), 2.0F);
                return;
            }
            enSicBoOddsType mType = enSicBoOddsType.enOdds_1In6;
            // Turns the cell index into the odds type and start value that the server expects; see
            // ConvertToBetType.
            int mStart = ConvertToBetType(out mType, index);
            Debug.LogFormat("bet type is : {0}, bet start is {1}.", mType.ToString(), mStart);
            // The dictionaries use the same cell index, so the lookups below read what the player
            // already has on this cell.
            long mHadeBetMonet = 0;
            if (mUnConfirmNumberDic.ContainsKey(index))
            {
                mHadeBetMonet += mUnConfirmNumberDic[index];
            }
            if (mConfirmBeNumberDic.ContainsKey(index))
            {
                mHadeBetMonet += mConfirmBeNumberDic[index];
            }
            mHadeBetMonet = GetOneChipValue() + mHadeBetMonet;
            // The limit applies to the cell total after this chip. Example: min 10, max 500, 480
            // already placed and a chip of 50 gives 530 > 500, so only the limit prompt is shown.
            if (GetBlindMinList()[(int)mType] > mHadeBetMonet || mHadeBetMonet > GetBlindMaxList()[(int)mType])
            {
                ShowBetLimitPrompt(index);
                return;
            }
            SICBOProto.CS_SUBS_SEND_BET mSendData = new SICBOProto.CS_SUBS_SEND_BET()
            {
                betType = mType,
                betStart = mStart,
                betCount = GetOneChipValue(),
            };
            string mSendJson = JsonUtility.ToJson(mSendData);
            // Subcommand 1. The local totals do not change here; they change when the server's
            // broadcast case 1 reaches OnSendBet.
            __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 1, data = mSendJson }));
        }
        /// <summary>
        /// 显示信息提示框
        /// </summary>
        internal void bban(Sprite sprite, float duration = 2.0F)
        {
            // Shows a sprite tip; the duration defaults to 2 seconds.
            mTableTipsScp.Show(sprite, duration);
        }
        internal int GetBlindMin()
        {
            return mBlindMin;
        }
        private void SetLogicSeq(int value)
        {
            mLogicSeq = value;
        }
        /// <summary>
        /// 切换UI.
        /// </summary>
        internal void bazo(enDataPanel panel, bool toggle = true)
        {
            // Does the same as SendDataRequest. With toggle true it first switches panels and
            // sends nothing when that switch returns false.
            if (toggle && !HandleDataPageShow(panel))
            {
                return;
            }
            if (panel == enDataPanel.History)
            {
                // Subcommand 16 asks for the dice history, which OnQueryBallHistory applies.
                SICBOProto.SC_SUBS_QUERY_BALL_HISTORY request = new SICBOProto.SC_SUBS_QUERY_BALL_HISTORY();
                string json = JsonUtility.ToJson(request);
                __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 16, data = json }));
            }
            else if (panel == enDataPanel.Record)
            {
                // Subcommand 13 asks for the record data, which OnQueryHistory applies.
                SICBOProto.SC_SUBS_QUERY_HISTORY newInfo = new SICBOProto.SC_SUBS_QUERY_HISTORY();
                string sendJson = JsonUtility.ToJson(newInfo);
                __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 13, data = sendJson }));
            }
            // This is a separate if rather than an else branch, but a panel value can match only
            // one of the tests, so at most one request goes out; Rule and CloseAll send none.
            if (panel == enDataPanel.Payment)
            {
                //查询个人投注的每一把的数据
                SICBOProto.SC_SUBS_QUERY_ROW_HISTORY rowRequest = new SICBOProto.SC_SUBS_QUERY_ROW_HISTORY();
                string rowJson = JsonUtility.ToJson(rowRequest);
                __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 14, data = rowJson }));
            }
        }
        private void SetRoomId(string value)
        {
            mRoomId = value;
        }
        internal void AddXiahuaxian(Text text)
        {
            // Stretches the child named "image_underline" to the text's preferred width with a
            // height of 1. If the child is missing the cast yields null, and the resulting
            // exception is caught and logged.
            try
            {
                float left = text.preferredWidth;
                RectTransform temp = text.transform.Find("image_underline") as RectTransform;
                temp.sizeDelta = new Vector2(left, 1.0F);
            }
            catch (System.Exception ex)
            {
                Debug.LogError("add underline error." + "\n" + ex.Message);
            }
        }
        internal int GetBlindMax()
        {
            return mBlindMax;
        }
        private void OnGameResult(SICBOProto.SC_SUBS_GAME_RESULET result)
        {
            // Results reach every player; only the one addressed to this account is applied.
            if (result.nowPlayer.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            // A first die of 0 is how this code recognises a result with no dice yet: it shows the
            // result-later tip and keeps the previous state.
            if (result.ball[0] == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_RESULT_LATER), 2.0F);
                return;
            }
            // Depends on CurPlayerInfo already being set by EnterRoom; EnterRoom calls this method
            // only after assigning it.
            CurPlayerInfo.playerNickName = result.nowPlayer.nickName;
            CurPlayerInfo.playerid = result.nowPlayer.playerid;
            // Takes the round figures straight from the server, so locally tracked confirmed,
            // pending and balance values are overwritten.
            SetConfirmBet(result.nowPlayer.confirmBet);
            SetCurBet(result.nowPlayer.bet);
            SetJetton(result.nowPlayer.totalJetton);
            SetWinLose(result.nowPlayer.winLose);
            // Enters the result state before the panel is filled; that branch of SetGameState does
            // not hide the result panel.
            SetGameState(enGameState.enGameState_result, 0, 0, false);

            // The panel shows a win for any winLose of 0 or more, and the last flag says whether
            // the player had confirmed bets this round.
            mResultScp.SetResult(result.nowPlayer.winLose >= 0.0, result.ball, result.nowPlayer.winLose, result.nowPlayer.confirmBet != 0L);
            mResultScp.Show((result.nowPlayer.confirmBet != 0L) && (result.winBet != null && result.winBet.Length > 0));
            // Only a player with confirmed bets gets payouts added and the win sounds; a spectator
            // sees the balance without animation.
            if (result.nowPlayer.confirmBet != 0L /*自己下注，并且有筹码返回的时候*/)
            {
                if (result.winBet != null)
                {
                    // Each winning bet's winJetton is added to the server's total. Example: a
                    // total of 900 with wins of 100 and 250 shows 1250.
                    for (int vi = 0; vi < result.winBet.Length; vi++)
                    {
                        SetJetton(GetJetton() + result.winBet[vi].winJetton);
                    }
                }
                CurPlayerInfo.jetton = GetJetton();
                mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, GetJetton(), true, 1F);
                mTextInfoScp.SetWinLose(GetWinLose());

                if (result.winBet != null && result.winBet.Length != 0)
                {
                    bool isWinLuck = false;
                    // Plays the luck sound once if any winning bet type is in CurTenWinType,
                    // otherwise the plain win sound; no sound plays when nothing won.
                    for (int vi = 0; vi < result.winBet.Length; vi++)
                    {
                        if (CurTenWinType.Contains(result.winBet[vi].betType))
                        {
                            LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(SicBoSound.SICBO_WIN_LUCK);
                            isWinLuck = true;
                            break;
                        }
                    }
                    if (!isWinLuck)
                    {
                        LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(SicBoSound.SICBO_WIN);
                    }
                }
            }
            else /*自己不下注，其他人下注*/
            {
                mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, GetJetton(), false, 0F);
            }

            // Stops an earlier highlight run so two runs never light the table at the same time.
            if (null != ShanshuoCor)
            {
                StopCoroutine(ShanshuoCor);
                ShanshuoCor = null;
            }
            ShanshuoCor = StartCoroutine(PlayWinEffect(result.ball));
            // Refreshes the history and payment data without toggling panels, since toggle is
            // false.
            SendDataRequest(enDataPanel.History, false);
            SendDataRequest(enDataPanel.Payment, false);
        }
        #region 清理操作
        void OnDestroy()
        {
            // Skips unregistering when GetInstanceWithoutCreate returns no notifier.
            if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
            {
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEvent(EventType.Game13RoomBroadCast, OnGameMessage);
                LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEvent(EventType.GameRoomRevert, OnReconnect);
            }
            // Clears the static instance and drops references; a handler still registered after
            // this point would find null fields.
            _instances = null;
            mTextInfoScp = null;
            m_DataHishtoryScp = null;
            m_DataRuleScp = null;
            mWhirlMgScp = null;
            mTableChipsScp = null;
            mTableButtonsScp = null;
            mTableTipsScp = null;
            mBoxInfoScp = null;
            mResultScp = null;
            CurPlayerInfo = null;
            mUnConfirmNumberDic = null;
            mConfirmBeNumberDic = null;
            mTotalCofmNumberDIc = null;
            CurTenWinType = null;
            mWinGameBetLst = null;
            ShanshuoCor = null;
            mArtFontBetConfirmSpt = null;
            mArtFontChipsBugouSpt = null;
            m_DataHishtorysScp = null;
            m_LiveStreamScp = null;
        }
        #endregion
        //进入房间
        private void EnterRoom()
        {
            // Reads the room snapshot cached by the lobby; without one the method returns and no
            // state is set.
            ClientProto.SC_CMD_ROOM_ENTER_body enterBdbody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (enterBdbody == null)
            {
                return;
            }
            ClientProto.FixRoomInfo mFixroom = enterBdbody.roomInfo;
            if (mFixroom == null)
            {
                Debug.LogError("RoomInfo is null !!");
            }
            string mPrive = mFixroom.fixRoomPrivate;
            if (mPrive == null)
            {
                Debug.LogError("fixRoomPrivate is null!!");
            }
            // The room-specific state arrives as a JSON string inside the generic room info and is
            // parsed here.
            SICBOProto.PveRoomSICBOInfo mRoominfo = JsonUtility.FromJson<SICBOProto.PveRoomSICBOInfo>(mPrive);
            leoprardType = mRoominfo.gameStatus.leopardType;
            // Runs the title, landscape layout with table type T50, and chip table init only once
            // per MyStart, because EnterRoom also runs again on reconnect.
            if (IsFirst)
            {
                IsFirst = false;
                mTextInfoScp.SetTitle(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME13_TITLE));
                mWhirlMgScp.InitWhirl(enTableType.T50, enSceneStatus.HorizontalScreen);
                mTableChipsScp.Init();
            }
            if (mRoominfo.gameStatus.gameStatus == enGameState.enGameState_noStart)
            {
                Debug.Log("<color=#00FF41FF>---------------------------- waite game -----------------</color>");
            }
            // Resets every round scalar from the snapshot before the bet lists below are replayed.
            SetBlindMin(mRoominfo.blindMin);
            SetBlindMax(mRoominfo.blindMax);
            BaseOneChip = mRoominfo.blindMin;
            SetBlindShow(mRoominfo.blindShow);
            SetLogicSeq(mRoominfo.gameStatus.logicSeq);
            CurPlayerInfo = mRoominfo.gameStatus.nowPlayer;
            SetJetton(mRoominfo.gameStatus.nowPlayer.jetton);
            SetGameId(enterBdbody.gameid);
            SetRoomId(enterBdbody.roomid);
            SetConfirmBet(0);
            SetUnConfirmBet(0);
            SetWinLose(0);
            // Guarantees a non-null list for the loop below that replays pending bets.
            if (CurPlayerInfo.notSureBetList == null)
            {
                CurPlayerInfo.notSureBetList = new SICBOProto.oneBet[0];
            }
            // Clears the table and all three dictionaries so the replay below starts from nothing.
            SetMarkValue(-1);
            ResetAllBets();
            mTableChipsScp.ClearAll();
            mTableButtonsScp.Init(mRoominfo.blindShow);
            mTextInfoScp.SetPeriodeText(mRoominfo.gameStatus.gameUniqueId);
            #region 富贵赌博代码
            // Each odds array position is cast to enSicBoOddsType. Example: odds[9] = 12 adds type
            // 9, while odds[5] = 6 adds nothing. The list is not cleared here, so repeated entries
            // may appear, which does not change Contains.
            for (int vi = 0; vi < mRoominfo.odds.Length; vi++)
            {
                if (mRoominfo.odds[vi] >= 10.0F)
                {
                    CurTenWinType.Add((enSicBoOddsType)vi);
                }
            }
            #endregion

            SetBlindMaxList(mRoominfo.blindMaxLists);
            SetBlindMinList(mRoominfo.blindMinLists);

            // A first maximum of 0 is treated as missing per-type limits, and every entry is
            // filled with the room-wide blindMin and blindMax. Example: blindMin 10, blindMax 5000
            // gives [10..5000] for each type. The arrays from the snapshot are changed in place.
            if (GetBlindMaxList()[0] == 0)
            {
                for (int vi = 0; vi < GetBlindMaxList().Length; vi++)
                {
                    GetBlindMaxList()[vi] = GetBlindMax();
                    GetBlindMinList()[vi] = GetBlindMin();
                }
            }
            m_DataHishtoryScp.SetLimits(GetBlindMin(), GetBlindMax(), GetBlindMin(), GetBlindMax());
            // Replays the player's confirmed bets through AddBet(false) to rebuild the confirmed
            // dictionary, the chips and the mConfirmBet total.
            foreach (SICBOProto.oneBet ob in CurPlayerInfo.confirmBetLists)
            {
                SetConfirmBet(GetConfirmBet() + ob.betCount);
                AddBet(false, ob);
            }
            // Clears the totals that the AddBet(false) calls just added, so the all-player totals
            // come only from allConfirmBetLists.
            mTotalCofmNumberDIc.Clear();
            foreach (SICBOProto.oneBet ob in mRoominfo.gameStatus.allConfirmBetLists)
            {
                AddTotalConfirmBet(ob);
            }
            // Pending bets are restored only while betting is open; in any other state they are
            // ignored.
            if (mRoominfo.gameStatus.gameStatus == enGameState.enGameState_bet)
            {

                foreach (SICBOProto.oneBet ob in CurPlayerInfo.notSureBetList)
                {
                    SetUnConfirmBet(GetUnConfirmBet() + ob.betCount);
                    AddBet(true, ob);
                }
            }
            // The displayed balance excludes pending bets. Example: a server jetton of 5000 with
            // 300 pending shows 4700, and mCurBet becomes 300.
            SetCurBet(GetUnConfirmBet());
            SetJetton(GetJetton() - GetUnConfirmBet());
            RefreshInfo(false, 0F);
            enGameState mGamestate = mRoominfo.gameStatus.gameStatus;
            bool mResultShown = false;
            // In the result state, replays the stored result if it is complete; otherwise shows
            // dealing. mResultShown keeps the state chosen by OnGameResult from being overwritten.
            if (mRoominfo.gameStatus.gameStatus == enGameState.enGameState_result)
            {
                if (mRoominfo.gameStatus.lastResult == null || mRoominfo.gameStatus.lastResult.nowPlayer == null/*可能结果已结束，但是还没有显示出来*/)
                {
                    mGamestate = enGameState.enGameState_dealing;
                }
                else
                {
                    OnGameResult(mRoominfo.gameStatus.lastResult);
                    mResultShown = true;
                }
            }
            if (!mResultShown)
            {
                // The total and remaining times are passed in milliseconds; SetGameState divides
                // them by 1000.
                SetGameState(mGamestate, mRoominfo.gameStatus.curOpAllSce, mRoominfo.gameStatus.curOpRemainSec, false);
            }
            SendDataRequest(enDataPanel.History, false);
            SendDataRequest(enDataPanel.Payment, false);
            #region 富贵赌博代码
            SetLocalOddsList(_localOdds);
            #endregion

            // In portrait the history panel starts closed and no data button is highlighted.
            if (!LMMonoSingleton<GameManager>.GetInstance().IsLandscape())
            {
                m_DataHishtoryScp.Close();
                mTableButtonsScp.ShowDataClickImg(enDataPanel.CloseAll);
            }

            if (!string.IsNullOrEmpty(mRoominfo.gameStatus.vedioAddress))
            {
                m_LiveStreamScp.PlayLive(mRoominfo.gameStatus.vedioAddress, true);
            }
        }
        public static UIGame13Root GetInstance()
        {
            // Null before Awake and after OnDestroy.
            return _instances;
        }
        /// <summary>
        /// 刷新界面.
        /// </summary>
        private void RefreshInfo(bool animate = true, float delay = 0)
        {
            print("<color=#FF0D0DFF>开始动画</color>");
            // Stops running text tweens first, so new values are not overwritten by an animation
            // still in progress.
            mTextInfoScp.StopTween();
            mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, GetJetton(), animate, delay);
            mTextInfoScp.SetConfirmBetText(GetConfirmBet(), animate, delay);
            // Shows the room-wide limits rather than the per-type lists.
            mTextInfoScp.SetLimitText(GetBlindMin(), GetBlindMax());
            mTextInfoScp.SetWinLose(GetWinLose());
        }
        private void SetBlindMaxList(int[] value)
        {
            mBlindMaxList = value;
        }
        private void SetBlindMinList(int[] value)
        {
            mBlindMinList = value;
        }
        private void Awake()
        {
            _instances = this;
        }

        /// <summary>
        /// The order matters: listeners are registered before EnterRoom, and the subcommand 16
        /// request comes after it because GetGameId is only set there. Cached lobby messages are
        /// then cleared and the record panel initialised.
        /// </summary>
        internal void MyStart()
        {
            mTableButtonsScp.MyStart();
            m_LiveStreamScp.MyStart();
            LMMonoSingleton<SoundManager>.GetInstance().ChangeBGM(SicBoSound.SICBO_BG);
            ShowDefaultHistory();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.Game13RoomBroadCast, OnGameMessage);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.GameRoomRevert, OnReconnect);
            SetErrorBetType(-1);
            // Allows EnterRoom to repeat the one-time table setup.
            IsFirst = true;
            EnterRoom();
            SICBOProto.SC_SUBS_QUERY_BALL_HISTORY request = new SICBOProto.SC_SUBS_QUERY_BALL_HISTORY();
            string json = JsonUtility.ToJson(request);
            __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 16, data = json }));
            LMMonoSingleton<LobbyManager>.GetInstance().GetCachedGameMessages().Clear();
            m_DataRecordScp.Init();
        }
        internal long GetWinLose()
        {
            return mWinLose;
        }
        internal void SendDataRequest(enDataPanel panel, bool toggle = true)
        {
            // With toggle true the panel is switched first, and no request is sent if opening it
            // returned false; false sends the query without touching panels.
            if (toggle && !HandleDataPageShow(panel))
            {
                return;
            }
            if (panel == enDataPanel.History)
            {
                SICBOProto.SC_SUBS_QUERY_BALL_HISTORY request = new SICBOProto.SC_SUBS_QUERY_BALL_HISTORY();
                string json = JsonUtility.ToJson(request);
                __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 16, data = json }));
            }
            else if (panel == enDataPanel.Record)
            {
                SICBOProto.SC_SUBS_QUERY_HISTORY newInfo = new SICBOProto.SC_SUBS_QUERY_HISTORY();
                string sendJson = JsonUtility.ToJson(newInfo);
                __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 13, data = sendJson }));
            }
            if (panel == enDataPanel.Payment)
            {
                //查询个人投注的每一把的数据
                SICBOProto.SC_SUBS_QUERY_ROW_HISTORY rowRequest = new SICBOProto.SC_SUBS_QUERY_ROW_HISTORY();
                string rowJson = JsonUtility.ToJson(rowRequest);
                __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 14, data = rowJson }));
            }
        }
        internal string GetGameId()
        {
            return mGameId;
        }

        private int GetPairValue(int[] dice)
        {
            // Returns the value shared by any two dice and -1 when all three differ. Example: [2,
            // 5, 2] returns 2; three equal dice return dice[0].
            if (dice[0] == dice[1])
            {
                return dice[0];
            }
            else if (dice[0] == dice[2])
            {
                return dice[0];
            }
            else if (dice[1] == dice[2])
            {
                return dice[1];
            }
            else
            {
                return -1;
            }
        }
        internal long GetConfirmBet()
        {
            return mConfirmBet;
        }
        /// <summary>
        /// 下注相同.
        /// </summary>
        internal void SendSameBet()
        {
            // Subcommand 5; the reply is applied by OnBetSame.
            SICBOProto.SC_SUBS_SEND_SAME_GAME request = new SICBOProto.SC_SUBS_SEND_SAME_GAME();
            string json = JsonUtility.ToJson(request);
            __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 5, data = json }));
        }
        private int ConvertToTableIndex(enSicBoOddsType type, int start)
        {
            // Inverse of ConvertToBetType: an (odds type, start) pair becomes a table cell, and
            // unknown pairs give -1.
            int doReturn = -1;
            // Sum bets use type values 7 to 20 and map to cell start + 13. Example: start 4 gives
            // 17 and start 17 gives 30; none of the switch cases below belongs to this range.
            if (7 <= (int)type && (int)type <= 20)
            {
                doReturn = start + 17 - 4;
            }
            switch (type)
            {
                case enSicBoOddsType.enOdds_BigSmall:
                    {
                        // Small (start 4) is cell 0 and big (start 17) is cell 1; any other start
                        // stays -1.
                        if (start == 4)
                        {
                            doReturn = 0;
                        }
                        else if (start == 17)
                        {
                            doReturn = 1;
                        }
                    }
                    break;
                case enSicBoOddsType.enOdds_OddEven:
                    {
                        // Start 5 gives cell 2 and start 6 gives cell 3.
                        doReturn = start - 3;
                    }
                    break;
                case enSicBoOddsType.enOdds_2sameIn6:
                    {
                        // A pair of face f is cell f + 3, so faces 1 to 6 give cells 4 to 9.
                        doReturn = start + 4 - 1;
                    }
                    break;
                case enSicBoOddsType.enOdds_3sameIn6:
                    {
                        // A specific triple of face f is cell f + 9, so faces 1 to 6 give cells 10
                        // to 15.
                        doReturn = start + 10 - 1;
                    }
                    break;
                case enSicBoOddsType.enOdds_3sameIn1:
                    {
                        doReturn = 16;
                    }
                    break;
                case enSicBoOddsType.enOdds_2In15:
                    {
                        // The start is a two-digit face combination with the smaller face first;
                        // the 15 combinations map in order to cells 31 to 45, and an unlisted
                        // start stays -1.
                        if (start == 12)
                        {
                            doReturn = 31;
                        }
                        else if (start == 13)
                        {
                            doReturn = 32;
                        }
                        else if (start == 14)
                        {
                            doReturn = 33;
                        }
                        else if (start == 15)
                        {
                            doReturn = 34;
                        }
                        else if (start == 16)
                        {
                            doReturn = 35;
                        }
                        else if (start == 23)
                        {
                            doReturn = 36;
                        }
                        else if (start == 24)
                        {
                            doReturn = 37;
                        }
                        else if (start == 25)
                        {
                            doReturn = 38;
                        }
                        else if (start == 26)
                        {
                            doReturn = 39;
                        }
                        else if (start == 34)
                        {
                            doReturn = 40;
                        }
                        else if (start == 35)
                        {
                            doReturn = 41;
                        }
                        else if (start == 36)
                        {
                            doReturn = 42;
                        }
                        else if (start == 45)
                        {
                            doReturn = 43;
                        }
                        else if (start == 46)
                        {
                            doReturn = 44;
                        }
                        else if (start == 56)
                        {
                            doReturn = 45;
                        }
                    }
                    break;
                case enSicBoOddsType.enOdds_1In6:
                    {
                        // A single face f is cell f + 45, so faces 1 to 6 give cells 46 to 51.
                        doReturn = start + 46 - 1;
                    }
                    break;
            }
            return doReturn;
        }
        /// <summary>
        /// 设置游戏状态.
        /// </summary>
        private void SetGameState(enGameState state, int allTime = 0, int remainTime = 0, bool animate = true)
        {
            // Each state sets the 3D table view, the buttons, the countdown and whether bets are
            // accepted. Times are converted from milliseconds to seconds, so 15000 becomes 15.
            switch (state)
            {
                case enGameState.enGameState_noStart:
                    {
                        // Before the game starts the buttons stay hidden, the countdown waits, and
                        // bet input is off.
                        mTableChipsScp.TableTo3D(false, animate);
                        mTableButtonsScp.ShowButtons(false);
                        mTextInfoScp.CountForWaite(allTime / 1000, remainTime / 1000);
                        SetBetButtonsEnabled(false);
                        mResultScp.Hide();
                    }
                    break;
                case enGameState.enGameState_bet:
                    {
                        // Betting state: chip input is enabled, and SetBetButtonsEnabled picks the
                        // button set from the pending and confirmed totals.
                        mTableChipsScp.TableTo3D(false, animate);
                        mTableButtonsScp.ShowButtons(animate);
                        mTextInfoScp.CountForStart(allTime / 1000, remainTime / 1000);
                        SetBetButtonsEnabled(true);
                        mResultScp.Hide();
                    }
                    break;
                case enGameState.enGameState_waitDealing:
                    {
                        mTableChipsScp.TableTo3D(true, animate);
                        mTableButtonsScp.HideButtons(animate);
                        mTextInfoScp.StopCount();
                        SetBetButtonsEnabled(false);
                        mResultScp.Hide();
                    }
                    break;
                case enGameState.enGameState_dealing:
                    {
                        // Dealing always switches without animation, then shows the start-dealing
                        // sprite and plays its sound.
                        mTableChipsScp.TableTo3D(true, false);
                        mTableButtonsScp.HideButtons(false);
                        mTextInfoScp.StartDealing();
                        SetBetButtonsEnabled(false);
                        mResultScp.Hide();

                        ShowTips(mArtFontStartdealingSpt, 2.0F);
                        LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(RouletteSound.ROULETTE_STARTDEALING);
                    }
                    break;
                case enGameState.enGameState_result:
                    {
                        // The result panel is not hidden here, because OnGameResult shows it right
                        // after setting this state.
                        mTableChipsScp.TableTo3D(true, animate);
                        mTableButtonsScp.HideButtons(animate);
                        mTextInfoScp.HideForResult();
                        SetBetButtonsEnabled(false);
                    }
                    break;
                default:
                    // Unknown states only log; the UI keeps whatever it showed.
                    Debug.LogError("Error game status.");
                    break;
            }
        }
        internal void ShowTipsWithTime0()
        {
            // Identical to bbao.
            mTableTipsScp.Show(mArtFontChipsBugouSpt, 2.0F);
            LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(RouletteSound.ROULETTE_NOMOREBET);
        }
        internal void bbao()
        {
            mTableTipsScp.Show(mArtFontChipsBugouSpt, 2.0F);
            LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(RouletteSound.ROULETTE_NOMOREBET);
        }
        private void OnQueryHistory(SICBOProto.SC_SUBS_QUERY_HISTORY message)
        {
            if (GetRoomId() != GetRoomId())
            {
                return;
            }
            RecordData b;
            b = new RecordData();
            // Null even or big lists keep the defaults of the new RecordData; balls is copied as
            // received.
            if (message.bigBallList.evenLists != null)
            {
                b.evenLists = message.bigBallList.evenLists;
            }
            if (message.bigBallList.bigLists != null)
            {
                b.bigLists = message.bigBallList.bigLists;
            }
            b.balls = message.bigBallList.balls;
            m_DataRecordScp.SetData(b);


        }
        private void ClearUnConfirmBets()
        {
            // Redraws each pending cell: where the player also has confirmed chips, the pending
            // slot is zeroed and the confirmed amount kept while the total slot is left alone;
            // otherwise all three slots are zeroed.
            foreach (KeyValuePair<int, long> key in mUnConfirmNumberDic)
            {
                if (mConfirmBeNumberDic.ContainsKey(key.Key))
                {
                    mTableChipsScp.SetOneBet(key.Key, -1, 0, mConfirmBeNumberDic[key.Key], false);
                }
                else
                {
                    mTableChipsScp.SetOneBet(key.Key, 0, 0, 0, false);
                }
            }

            // Removes the pending amount from the round total with a floor of 0. Example: mCurBet
            // 300 and mUnConfirmBet 500 give 0 rather than -200.
            SetCurBet(GetCurBet() - GetUnConfirmBet());
            SetCurBet(GetCurBet() < 0 ? 0 : GetCurBet());
            mUnConfirmNumberDic.Clear();
            SetUnConfirmBet(0);
            // Restores the balance to the last server-reported value, which holds no pending
            // deductions.
            SetJetton(CurPlayerInfo.jetton);
            SetErrorBetType(-1);
        }
        private void ClearBeforeDealing()
        {
            // Called when betting stops and when dealing starts.
            ClearUnConfirmBets();
        }

        public bool bayp(int[] dice)
        {
            // Returns true only for a three-element array with all values equal; same test as
            // IsLeopard.
            if (dice == null || dice.Length != 3)
            {
                return false;
            }
            if (dice[0] == dice[1] && dice[0] == dice[2])
            {
                return true;
            }
            return false;
        }
        internal enSceneStatus GetCurScenceStatus()
        {
            return mWhirlMgScp.GetCurScenceStatus();
        }
        internal void SetOneChips(long value)
        {
            // Zero or negative chip values are ignored, so the previous value stays in use.
            if (value > 0)
            {
                Debug.LogError("setOneChipS:" + value);
                SetOneChipValue(value);
            }
        }
        internal int bayb()
        {
            return mLogicSeq;
        }
        private void OnGameMessage(int id, object data)
        {
            // The cast throws if the event data is not a PBGameRoomBroadCast.
            SICBOProto.PBGameRoomBroadCast message = (SICBOProto.PBGameRoomBroadCast)data;
            bool processResult = false;
            // First pass: for subcommands that carry a sequence number, a gap starts a reconnect
            // and the message is dropped. Replies to queries (12 to 16) skip this check.
            switch (message.subCmd)
            {
                case 1:
                    processResult = CheckLogicSeq(message.SC_SUBS_SEND_BET.logicSeq);
                    break;
                case 6:
                    processResult = CheckLogicSeq(message.SC_SUBS_SEND_BET_2X.logicSeq);
                    break;
                case 8:
                    processResult = CheckLogicSeq(message.SC_SUBS_GAME_START.logicSeq);
                    break;
                case 5:
                    processResult = CheckLogicSeq(message.SC_SUBS_SEND_SAME_GAME.logicSeq);
                    break;
                case 3:
                    processResult = CheckLogicSeq(message.SC_SUBS_SEND_BET_UNDO.logicSeq);
                    break;
                case 7:
                    processResult = CheckLogicSeq(message.SC_SUBS_GAME_RESULT.logicSeq);
                    break;
                case 4:
                    processResult = CheckLogicSeq(message.SC_SUBS_SEND_BET_CLEAR.logicSeq);
                    break;
                case 9:
                    processResult = CheckLogicSeq(message.SC_SUBS_GAME_STOP_BET.logicSeq);
                    break;
                case 10:
                    processResult = CheckLogicSeq(message.SC_SUBS_GAME_DEALING.logicSeq);
                    break;
                case 2:
                    // Confirmations are checked with the player id, because only a gap in the
                    // player's own confirmation triggers a reconnect.
                    processResult = CheckPlayerLogicSeq(message.SC_SUBS_SEND_BET_CONFIRM.logicSeq, message.SC_SUBS_SEND_BET_CONFIRM.playerid);
                    break;
                case 17://GAMING.
                    processResult = CheckLogicSeq(message.SC_SUBS_BET_ERROR.logicSeq);
                    break;
            }
            if (processResult)
            {
                return;
            }
            // Second pass: hands the typed payload to the handler for its subcommand; unknown
            // subcommands are ignored.
            switch (message.subCmd)
            {
                case 1:
                    OnSendBet(message.SC_SUBS_SEND_BET);
                    break;
                case 6:
                    OnBet2X(message.SC_SUBS_SEND_BET_2X);
                    break;
                case 3:
                    OnBetUndo(message.SC_SUBS_SEND_BET_UNDO);
                    break;
                case 4:
                    OnBetClear(message.SC_SUBS_SEND_BET_CLEAR);
                    break;
                case 5:
                    OnBetSame(message.SC_SUBS_SEND_SAME_GAME);
                    break;
                case 8:
                    OnGameStart(message.SC_SUBS_GAME_START);
                    break;
                case 9:
                    OnStopBet(message.SC_SUBS_GAME_STOP_BET);
                    break;
                case 10:
                    OnGameDealing(message.SC_SUBS_GAME_DEALING);
                    break;
                case 2:
                    OnBetConfirm(message.SC_SUBS_SEND_BET_CONFIRM);
                    break;
                case 7:
                    OnGameResult(message.SC_SUBS_GAME_RESULT);
                    break;
                case 16:
                    OnQueryBallHistory(message.SC_SUBS_QUERY_BALL_HISTORY);
                    break;
                case 15:
                    OnQueryHistoryDetail(message.SC_SUBS_QUERY_HISTORY_Detail);
                    break;
                case 12:
                    OnBackLobby(message.SC_SUBS_ROOM_BACKLOBBY);
                    break;
                case 14:
                    OnQueryRowHistory(message.SC_SUBS_QUERY_ROW_HISTORY);
                    break;
                case 13:
                    OnQueryHistory(message.SC_SUBS_QUERY_HISTORY);
                    break;
                case 17://GAMING.
                    OnBetError(message.SC_SUBS_BET_ERROR);
                    break;
            }
        }
        private void SetErrorBetType(int value)
        {
            mErrorBetType = value;
        }

        private void ShowDefaultHistory()
        {
            // Closes the payment panel, opens the dice history in landscape layout, and highlights
            // its button.
            m_DataHishtorysScp.Close();
            m_DataHishtoryScp.Open(false);
            mTableButtonsScp.ShowDataClickImg(enDataPanel.History);
        }
        private void OnSendBet(SICBOProto.SC_SUBS_SEND_BET message)
        {
            // Other players' bets are ignored here; their chips appear only once confirmed,
            // through OnBetConfirm.
            if (message.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            // AddBet runs before the totals update so that it sets or clears mErrorBetType for the
            // tip check below.
            AddBet(true, message.bet);
            // The server's total becomes both the stored and the displayed balance, so a later
            // ClearUnConfirmBets restores this value.
            CurPlayerInfo.jetton = message.totalJetton;
            SetCurBet(GetCurBet() + message.bet.betCount);
            SetUnConfirmBet(GetUnConfirmBet() + message.bet.betCount);
            SetJetton(message.totalJetton);
            mTextInfoScp.SetPlayerInfoText(CurPlayerInfo.playerNickName, GetJetton(), true, 0F);
            mTableButtonsScp.SetMidBetButtonShow();
            LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(SicBoSound.SICBO_CHIPS_ADD);
            // The bet was accepted but its cell is out of range; the tip formats the limits of the
            // flagged type.
            if (GetErrorBetType() != -1)
            {
                string mTipString = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_CONFIRM_ERROR);
                mTipString = string.Format(mTipString, UIGame7Config.GetKg(GetBlindMinList()[GetErrorBetType()]), UIGame7Config.GetKg(GetBlindMaxList()[GetErrorBetType()]));
                ShowTips(mTipString, 2.0F);
            }
        }
        private void OnGameStart(SICBOProto.SC_SUBS_GAME_START message)
        {
            // A new round clears the result, all bets and the highlight effect before the period
            // id and countdown are shown.
            SetWinLose(0);
            ResetAllBets();
            RefreshInfo(false, 0F);
            mResultScp.Hide();
            SetGameUniqueId(message.gameUniqueId);
            mTextInfoScp.SetPeriodeText(GetGameUniqueId());
            print("cur waite time is " + message.waitTime);
            // The wait time is used as both the total and the remaining time.
            SetGameState(enGameState.enGameState_bet, message.waitTime, message.waitTime, true);
            ShowTips(mArtFontPlaceBetsSpt, 2.0F);
            LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(RouletteSound.ROULETTE_PLACEYOURBETS);
            if (!string.IsNullOrEmpty(message.vedioAddress))
            {
                m_LiveStreamScp.PlayLive(message.vedioAddress, true);
            }
        }
        internal void SendHistoryDetail(int index, string text, int historyId)
        {
            // Opens the detail view before the request goes out; the subcommand 15 reply fills it
            // through OnQueryHistoryDetail.
            mHistoryDetail.OpenDetail(index, text);
            //查询个人投注的每一把的数据
            //详情投注历史
            RouletteProto.CS_SUBS_QUERY_HISTORY_DETAIL request = new RouletteProto.CS_SUBS_QUERY_HISTORY_DETAIL()
            {
                historyUniqueId = historyId
            };
            string json = JsonUtility.ToJson(request);
            __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 15, data = json }));
        }

        internal long baww()
        {
            return mCurBet;
        }
        internal Sprite GetCardTypeSprite(int index)
        {
            // 1-based: index 1 returns the first sprite, and 0 is out of range.
            --index;
            return m_CardTypeSpt[index];
        }
        private void OnReconnect(int id, object data)
        {
            ClientProto.SC_CMD_ROOM_ENTER_body enterBdbody = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
            if (enterBdbody == null)
            {
                return;
            }
            // On a reconnect whose server sequence is nonzero and equal to the local one, nothing
            // was missed, so the room is not reloaded.
            if (enterBdbody.isReconnect)
            {
                ClientProto.FixRoomInfo mFixroom = enterBdbody.roomInfo;
                SICBOProto.PveRoomSICBOInfo mRoominfo = JsonUtility.FromJson<SICBOProto.PveRoomSICBOInfo>(mFixroom.fixRoomPrivate);
                if (mRoominfo.gameStatus.logicSeq != 0 && mRoominfo.gameStatus.logicSeq == GetLogicSeq())
                {
                    return;
                }
            }
            // Any other case reloads the full room state; after CheckLogicSeq has set the local
            // sequence to -1, a nonzero server sequence never matches.
            EnterRoom();
        }

        internal long baxa()
        {
            return mConfirmBet;
        }
        internal long baxc()
        {
            return mUnConfirmBet;
        }
        private void SetGameUniqueId(string value)
        {
            mGameUniqueId = value;
        }
        public bool IsLeopard(int[] dice)
        {
            // Three equal dice; a null array or a length other than 3 gives false.
            if (dice == null || dice.Length != 3)
            {
                return false;
            }
            if (dice[0] == dice[1] && dice[0] == dice[2])
            {
                return true;
            }
            return false;
        }
        internal void ShowTips(Sprite sprite, float duration = 2.0f)
        {
            mTableTipsScp.Show(sprite, duration);
        }
        private void OnStopBet(SICBOProto.SC_SUBS_GAME_STOP_BET message)
        {
            // Stopping bets drops pending chips the same way dealing does, then switches with the
            // default arguments: zero times and animation on.
            ClearBeforeDealing();
            RefreshInfo(false, 0);
            SetGameState(message.gameStatus);
            SetGameUniqueId(message.gameUniqueId);
            mTextInfoScp.SetPeriodeText(GetGameUniqueId());
        }
        private bool CheckLogicSeq(int logicSeq)
        {
            Debug.LogError("ISEQ:" + logicSeq + ":" + GetLogicSeq());
            // Accepts the local value, local + 1 or local + 2. Example: local 40 accepts 40, 41
            // and 42, while 43 or 39 is a gap.
            if (GetLogicSeq() != logicSeq && (GetLogicSeq() != (logicSeq - 1)) && (GetLogicSeq() != (logicSeq - 2)))
            {
                //发送重新进入
                Debug.LogError("ProcessNeedRevertGame:" + logicSeq + ":" + GetLogicSeq());
                // On a gap the local sequence becomes -1, the heartbeat time moves 2 seconds past
                // realtimeSinceStartup, and a reconnect is confirmed; returning true tells
                // OnGameMessage to drop the message.
                SetLogicSeq(-1);
                __GameNetManager.SetGetHeartTime(Time.realtimeSinceStartup + 2.0F);
                __GameNetManager.SendReconnectConfirm();
                return true;
            }
            else
            {
                // An accepted message stores its own number, so one skipped message (+2) is
                // tolerated each time.
                SetLogicSeq(logicSeq);
            }
            return false;
        }
        internal int GetLogicSeq()
        {
            return mLogicSeq;
        }
        /// <summary>
        /// 切换UI.
        /// </summary>
        internal bool bazc(enDataPanel panel)
        {
            // Same logic as HandleDataPageShow.
            bool resutl = false;
            bool mVertical = mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen;
            if (panel == enDataPanel.Rule)
            {
                resutl = m_DataRuleScp.Open(mVertical);
            }
            else
            {

                switch (panel)
                {
                    case enDataPanel.History:
                        resutl = m_DataHishtoryScp.Open(mVertical);
                        m_DataRecordScp.Close();
                        m_DataHishtorysScp.Close();
                        break;
                    case enDataPanel.Record:
                        {
                            resutl = m_DataRecordScp.Open(mVertical);
                            m_DataHishtoryScp.Close();
                            m_DataHishtorysScp.Close();
                        }
                        break;
                    case enDataPanel.Payment:
                        {
                            resutl = m_DataHishtorysScp.Open(mVertical);
                            m_DataHishtoryScp.Close();
                            m_DataRecordScp.Close();
                        }
                        break;
                    default:
                        {
                            if (mVertical)
                            {
                                m_DataHishtoryScp.Close();
                                m_DataRecordScp.Close();
                                m_DataHishtorysScp.Close();
                            }
                            m_DataRuleScp.Close();
                        }
                        break;
                }
                mTableButtonsScp.ShowDataClickImg(panel);
            }
            return resutl;
        }
        /// <summary>
        /// 切换UI.
        /// </summary>
        internal bool HandleDataPageShow(enDataPanel panel)
        {
            bool resutl = false;
            bool mVertical = mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen;
            // Rule opens on top of the others and leaves the button highlight alone.
            if (panel == enDataPanel.Rule)
            {
                resutl = m_DataRuleScp.Open(mVertical);
            }
            else
            {

                switch (panel)
                {
                    // History, record and payment are mutually exclusive: opening one closes the
                    // other two, and the result is whatever Open returned.
                    case enDataPanel.History:
                        resutl = m_DataHishtoryScp.Open(mVertical);
                        m_DataRecordScp.Close();
                        m_DataHishtorysScp.Close();
                        break;
                    case enDataPanel.Record:
                        {
                            resutl = m_DataRecordScp.Open(mVertical);
                            m_DataHishtoryScp.Close();
                            m_DataHishtorysScp.Close();
                        }
                        break;
                    case enDataPanel.Payment:
                        {
                            resutl = m_DataHishtorysScp.Open(mVertical);
                            m_DataHishtoryScp.Close();
                            m_DataRecordScp.Close();
                        }
                        break;
                    // Any other value, such as CloseAll, closes the three data panels only in
                    // portrait and always closes the rule panel, returning false.
                    default:
                        {
                            if (mVertical)
                            {
                                m_DataHishtoryScp.Close();
                                m_DataRecordScp.Close();
                                m_DataHishtorysScp.Close();
                            }
                            m_DataRuleScp.Close();
                        }
                        break;
                }
                mTableButtonsScp.ShowDataClickImg(panel);
            }
            return resutl;
        }
        private int ConvertToBetType(out enSicBoOddsType type, int index)
        {
            int doReturn;
            // Cell layout: 0-1 big and small, 2-3 odd and even, 4-9 pairs, 10-15 specific triples,
            // 16 any triple, 17-30 sums, 31-45 two-face combinations, 46-51 single faces.
            if (0 <= index && index < 2)
            {
                type = enSicBoOddsType.enOdds_BigSmall;
                doReturn = index == 0 ? 4 : 17;
            }
            else if (2 <= index && index < 4)
            {
                type = enSicBoOddsType.enOdds_OddEven;
                // Cell 3 sends start 6 and cell 2 sends start 5.
                doReturn = index == 3 ? 6 : 5;
            }
            else if (4 <= index && index < 10)
            {
                type = enSicBoOddsType.enOdds_2sameIn6;
                doReturn = index - 4 + 1;
            }
            else if (10 <= index && index < 16)
            {
                type = enSicBoOddsType.enOdds_3sameIn6;
                doReturn = index - 10 + 1;
            }
            else if (16 <= index && index < 17)
            {
                type = enSicBoOddsType.enOdds_3sameIn1;
                doReturn = 0;
            }
            else if (17 <= index && index < 31)
            {
                // Sum cells map to type values 7 to 20 with start equal to the sum. Example: cell
                // 17 is type 7 with start 4, and cell 30 is type 20 with start 17.
                type = (enSicBoOddsType)(7 + index - 17);
                doReturn = index - 16 + 3;
            }
            else if (index == 31)
            {
                type = enSicBoOddsType.enOdds_2In15;
                doReturn = 12;
            }
            else if (index == 32)
            {
                type = enSicBoOddsType.enOdds_2In15;
                doReturn = 13;
            }
            else if (index == 33)
            {
                type = enSicBoOddsType.enOdds_2In15;
                doReturn = 14;
            }
            else if (index == 34)
            {
                type = enSicBoOddsType.enOdds_2In15;
                doReturn = 15;
            }
            else if (index == 35)
            {
                type = enSicBoOddsType.enOdds_2In15;
                doReturn = 16;
            }
            else if (index == 36)
            {
                type = enSicBoOddsType.enOdds_2In15;
                doReturn = 23;
            }
            else if (index == 37)
            {
                type = enSicBoOddsType.enOdds_2In15;
                doReturn = 24;
            }
            else if (index == 38)
            {
                type = enSicBoOddsType.enOdds_2In15;
                doReturn = 25;
            }
            else if (index == 39)
            {
                type = enSicBoOddsType.enOdds_2In15;
                doReturn = 26;
            }
            else if (index == 40)
            {
                type = enSicBoOddsType.enOdds_2In15;
                doReturn = 34;
            }
            else if (index == 41)
            {
                type = enSicBoOddsType.enOdds_2In15;
                doReturn = 35;
            }
            else if (index == 42)
            {
                type = enSicBoOddsType.enOdds_2In15;
                doReturn = 36;
            }
            else if (index == 43)
            {
                type = enSicBoOddsType.enOdds_2In15;
                doReturn = 45;
            }
            else if (index == 44)
            {
                type = enSicBoOddsType.enOdds_2In15;
                doReturn = 46;
            }
            else if (index == 45)
            {
                type = enSicBoOddsType.enOdds_2In15;
                doReturn = 56;
            }
            else if (46 <= index && index < 52)
            {
                type = enSicBoOddsType.enOdds_1In6;
                doReturn = index - 46 + 1;
            }
            else
            {
                // An index outside 0 to 51 is logged and sent as a single-face bet with start 0.
                Debug.LogError("Error table index " + index);
                doReturn = 0;
                type = enSicBoOddsType.enOdds_1In6;
            }
            return doReturn;
        }
        private void SetLocalOddsList(int[] value)
        {
            mLocalOddsList = value;
        }
        private void ShowBetLimitPrompt(int index)
        {
            enSicBoOddsType mType = enSicBoOddsType.enOdds_1In6;
            int mStart = ConvertToBetType(out mType, index);
            string mTipString = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_CONFIRM_ERROR);
            // Shows the per-type minimum and maximum for the cell, formatted by
            // UIGame7Config.GetKg.
            mTipString = string.Format(mTipString, UIGame7Config.GetKg(GetBlindMinList()[(int)mType]), UIGame7Config.GetKg(GetBlindMaxList()[(int)mType]));
            ShowTips(mTipString, 2.0F);
        }
        internal void bbaq(Text text)
        {
            // Same steps as AddXiahuaxian.
            try
            {
                float left = text.preferredWidth;
                RectTransform temp = text.transform.Find("image_underline") as RectTransform;
                temp.sizeDelta = new Vector2(left, 1.0F);
            }
            catch (System.Exception ex)
            {
                Debug.LogError("add underline error." + "\n" + ex.Message);
            }
        }
        internal int baxt()
        {
            return mBlindMax;
        }
        private void ResetAllBets()
        {
            // Stops the highlight coroutine and the table's win effect before clearing the chips
            // they show.
            if (null != ShanshuoCor)
            {
                StopCoroutine(ShanshuoCor);
                ShanshuoCor = null;
            }
            mTableChipsScp.StopWinEffect();
            // Zeroes every cell in each dictionary. Keys shared with the pending dictionary are
            // removed from the confirmed one first, so those cells are not redrawn twice.
            foreach (KeyValuePair<int, long> key in mUnConfirmNumberDic)
            {
                mTableChipsScp.SetOneBet(key.Key, 0, 0, 0, false);
                mConfirmBeNumberDic.Remove(key.Key);
            }

            foreach (KeyValuePair<int, long> key in mConfirmBeNumberDic)
            {
                mTableChipsScp.SetOneBet(key.Key, 0, 0, 0, false);
            }

            foreach (KeyValuePair<int, long> key in mTotalCofmNumberDIc)
            {
                mTableChipsScp.SetOneBet(key.Key, 0, 0, 0, false);
            }

            mUnConfirmNumberDic.Clear();
            mConfirmBeNumberDic.Clear();
            mTotalCofmNumberDIc.Clear();
            mWinGameBetLst.Clear();
            // The balance is not changed here; only the bet totals and the error mark are reset.
            SetUnConfirmBet(0);
            SetConfirmBet(0);
            SetCurBet(0);
            SetErrorBetType(-1);
        }
        private bool CheckPlayerLogicSeq(int logicSeq, string playerId)
        {
            Debug.LogError("ISEQ:" + logicSeq + ":" + GetLogicSeq());
            // A gap triggers a reconnect only when the message is for this player; another
            // player's message is always accepted and its number stored.
            if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo(playerId) == 0 && (GetLogicSeq() != logicSeq && (GetLogicSeq() != (logicSeq - 1)) && (GetLogicSeq() != (logicSeq - 2))))
            {
                Debug.LogError("ProcessNeedRevertGame:" + logicSeq + ":" + GetLogicSeq());
                SetLogicSeq(-1);
                __GameNetManager.SetGetHeartTime(Time.realtimeSinceStartup + 2.0F);
                __GameNetManager.SendReconnectConfirm();
                return true;
            }
            else
            {
                SetLogicSeq(logicSeq);
            }
            return false;
        }
        /// <summary>
        /// 撤回一轮.
        /// </summary>
        private void OnBetUndo(SICBOProto.SC_SUBS_SEND_BET_UNDO message)
        {
            if (message.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            // Undo with nothing pending only shows a prompt.
            if (mUnConfirmNumberDic.Count == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_BET_UNDO), 2.0F);
                return;
            }
            // newBetLists is the server's pending list after the undo, so the local pending state
            // is cleared and rebuilt from it.
            ClearUnConfirmBets();
            foreach (SICBOProto.oneBet ob in message.newBetLists)
            {
                SetCurBet(GetCurBet() + ob.betCount);
                SetUnConfirmBet(GetUnConfirmBet() + ob.betCount);
                AddBet(true, ob);
            }
            LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(SicBoSound.SICBO_CHIPS_ADD);
            // No bets at all shows the start button and only confirmed bets shows the end button;
            // while bets are still pending the button set is left as it was.
            if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0)
            {
                mTableButtonsScp.SetStartBetButtonShow();
            }
            else if (mUnConfirmNumberDic.Count == 0)
            {
                mTableButtonsScp.SetEndBetButtonShow();
            }
            // Checks each remaining pending cell on its pending amount alone and shows the prompt
            // for the first cell out of range.
            foreach (KeyValuePair<int, long> ob in mUnConfirmNumberDic)
            {
                enSicBoOddsType mType = enSicBoOddsType.enOdds_1In6;
                int mStart = ConvertToBetType(out mType, ob.Key);
                if (GetBlindMinList()[(int)mType] > ob.Value || ob.Value > GetBlindMaxList()[(int)mType])
                {
                    ShowBetLimitPrompt(ob.Key);
                    return;
                }
            }
        }
        private void SetBetButtonsEnabled(bool enable)
        {
            if (enable)
            {
                // Priority: any pending bets show the middle buttons, then confirmed bets show the
                // end buttons, otherwise the start buttons.
                if (GetUnConfirmBet() != 0)
                {
                    mTableButtonsScp.SetMidBetButtonShow();
                }
                else if (GetConfirmBet() != 0)
                {
                    mTableButtonsScp.SetEndBetButtonShow();
                }
                else
                {
                    mTableButtonsScp.SetStartBetButtonShow();
                }
                mTableChipsScp.StartBet();
            }
            else
            {
                // Outside betting the end buttons are shown and chip input stops.
                mTableButtonsScp.SetEndBetButtonShow();
                mTableChipsScp.StopBet();
            }
        }
        internal void bazf(long value)
        {
            // Same behaviour as SetOneChips.
            if (value > 0)
            {
                Debug.LogError("setOneChipS:" + value);
                SetOneChipValue(value);
            }
        }
        internal void bazh()
        {
            // A destroyed or unassigned box reads as false in Unity, so nothing is closed.
            if (m_FloatingBox)
            {
                m_FloatingBox.Close();
            }
        }
        internal void bazj()
        {
            // Confirmation is sent only while no cell is flagged; otherwise the limits of the
            // flagged type are shown. Same logic as SendConfirmBet.
            if (GetErrorBetType() == -1)
            {
                SICBOProto.SC_SUBS_SEND_BET_CONFIRM request = new SICBOProto.SC_SUBS_SEND_BET_CONFIRM();
                string json = JsonUtility.ToJson(request);
                __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 2, data = json }));
            }
            else
            {
                string mTipString = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_CONFIRM_ERROR);
                mTipString = string.Format(mTipString, UIGame7Config.GetKg(GetBlindMinList()[GetErrorBetType()]), UIGame7Config.GetKg(GetBlindMaxList()[GetErrorBetType()]));
                ShowTips(mTipString, 2.0F);
            }
        }
        internal void SendConfirmBet()
        {
            // Subcommand 2; the broadcast reply is applied by OnBetConfirm.
            if (GetErrorBetType() == -1)
            {
                SICBOProto.SC_SUBS_SEND_BET_CONFIRM request = new SICBOProto.SC_SUBS_SEND_BET_CONFIRM();
                string json = JsonUtility.ToJson(request);
                __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 2, data = json }));
            }
            else
            {
                string mTipString = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_CONFIRM_ERROR);
                mTipString = string.Format(mTipString, UIGame7Config.GetKg(GetBlindMinList()[GetErrorBetType()]), UIGame7Config.GetKg(GetBlindMaxList()[GetErrorBetType()]));
                ShowTips(mTipString, 2.0F);
            }
        }
        internal void Send2XBet()
        {
            // Every pending cell must stay within limits when doubled; the first failure shows the
            // prompt and sends nothing. Example: 300 pending with a max of 500 gives 600 > 500.
            foreach (KeyValuePair<int, long> ob in mUnConfirmNumberDic)
            {
                enSicBoOddsType mType;
                ConvertToBetType(out mType, ob.Key);
                if (GetBlindMinList()[(int)mType] > ob.Value * 2 || ob.Value * 2 > GetBlindMaxList()[(int)mType])
                {
                    ShowBetLimitPrompt(ob.Key);
                    return;
                }
            }
            // Subcommand 6; the server's new list is applied by OnBet2X.
            SICBOProto.SC_SUBS_SEND_BET_2X request = new SICBOProto.SC_SUBS_SEND_BET_2X();
            string json = JsonUtility.ToJson(request);
            __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 6, data = json }));
        }
        internal void bazn()
        {
            // Same check and request as Send2XBet.
            foreach (KeyValuePair<int, long> ob in mUnConfirmNumberDic)
            {
                enSicBoOddsType mType;
                ConvertToBetType(out mType, ob.Key);
                if (GetBlindMinList()[(int)mType] > ob.Value * 2 || ob.Value * 2 > GetBlindMaxList()[(int)mType])
                {
                    ShowBetLimitPrompt(ob.Key);
                    return;
                }
            }
            SICBOProto.SC_SUBS_SEND_BET_2X request = new SICBOProto.SC_SUBS_SEND_BET_2X();
            string json = JsonUtility.ToJson(request);
            __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 6, data = json }));
        }
        internal bool bayq(enLeopardType type)
        {
            bool result = false;
            // True unless the room's leoprardType is EAT_EXCEPT_DICE or EAT_EXCEPT_NUMBER_DICE.
            if (leoprardType != enLeopardType.EAT_EXCEPT_DICE && leoprardType != enLeopardType.EAT_EXCEPT_NUMBER_DICE)
            {
                result = true;
            }
            return result;
        }
        internal bool IsLeopardEatAll(enLeopardType type)
        {
            bool result = false;
            // Same test as bayq; the result depends only on the leoprardType field.
            if (leoprardType != enLeopardType.EAT_EXCEPT_DICE && leoprardType != enLeopardType.EAT_EXCEPT_NUMBER_DICE)
            {
                result = true;
            }
            return result;
        }
        internal int[] baxm()
        {
            return mBlindMinList;
        }
        internal int baxe()
        {
            return mBlindMin;
        }
        internal void bayh()
        {
            // Runs the same start sequence as MyStart, in the same order.
            mTableButtonsScp.MyStart();
            m_LiveStreamScp.MyStart();
            LMMonoSingleton<SoundManager>.GetInstance().ChangeBGM(SicBoSound.SICBO_BG);
            ShowDefaultHistory();
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.Game13RoomBroadCast, OnGameMessage);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.GameRoomRevert, OnReconnect);
            SetErrorBetType(-1);
            IsFirst = true;
            EnterRoom();
            SICBOProto.SC_SUBS_QUERY_BALL_HISTORY request = new SICBOProto.SC_SUBS_QUERY_BALL_HISTORY();
            string json = JsonUtility.ToJson(request);
            __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 16, data = json }));
            LMMonoSingleton<LobbyManager>.GetInstance().GetCachedGameMessages().Clear();
            m_DataRecordScp.Init();
        }
        internal void bazk()
        {
            // Subcommand 4; same request as SendClearBet.
            SICBOProto.SC_SUBS_SEND_BET_CLEAR request = new SICBOProto.SC_SUBS_SEND_BET_CLEAR();
            string json = JsonUtility.ToJson(request);
            __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 4, data = json }));
        }
        internal void bazp()
        {
            // Same box as SendLeaveRequest.
            mBoxInfoScp.OpenBox(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_BOX_TITLE_LEAVE), LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_BOX_CONTENT_LEAVE), BackToLobby);
        }
        private void OnBetSame(SICBOProto.SC_SUBS_SEND_SAME_GAME message)
        {
            if (message.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            // A server error message takes priority and is shown as text; an empty list means
            // there was nothing to repeat.
            if (!string.IsNullOrEmpty(message.errorMsg))
            {
                mTableTipsScp.Show(message.errorMsg, 2.0F);
            }
            else if (message.newBetLists == null || message.newBetLists.Length == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_BET_SAME), 2.0F);
            }
            else
            {
                // The repeated bets replace any pending ones, so the pending state is cleared
                // before the server's list is replayed.
                ClearUnConfirmBets();
                for (int vi = 0; vi < message.newBetLists.Length; vi++)
                {
                    SetCurBet(GetCurBet() + message.newBetLists[vi].betCount);
                    SetUnConfirmBet(GetUnConfirmBet() + message.newBetLists[vi].betCount);
                    AddBet(true, message.newBetLists[vi]);
                }
                LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(SicBoSound.SICBO_CHIPS_ADD);
                mTableButtonsScp.SetMidBetButtonShow();
            }
        }
        public static UIGame13Root baws()
        {
            // Returns the same static instance as GetInstance.
            return _instances;
        }
        internal void SendUndoBet()
        {
            // Subcommand 3; the reply is applied by OnBetUndo.
            SICBOProto.SC_SUBS_SEND_BET_UNDO request = new SICBOProto.SC_SUBS_SEND_BET_UNDO();
            string json = JsonUtility.ToJson(request);
            __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 3, data = json }));
        }

        /// <summary>
        /// 返回中奖项.
        /// </summary>
        internal int[] bayr(int[] dice)
        {
            // Same computation as GetWinIndexes. Example: dice [1, 2, 3] sort to the same order
            // with sum 6, giving cells 46, 47, 48, 0 (small), 3 (even), 19 (sum 6), and the
            // combinations 12, 13 and 23 as cells 31, 32 and 36.
            List<int> results = new List<int>();
            int mSum = 0;
            if (dice != null && dice.Length == 3)
            {
                if (dice[0] > UIGame13Config.DiceFaces || dice[1] > UIGame13Config.DiceFaces || dice[2] > UIGame13Config.DiceFaces)
                {
                    return null;
                }
                System.Array.Sort(dice);
                for (int i = 0; i < dice.Length; i++)
                {
                    mSum += dice[i];
                }
                bool mIsOneInSix = true;
                if (mIsOneInSix)
                {
                    for (int i = 0; i < dice.Length; i++)
                    {
                        results.Add(dice[i] + 46 - 1);
                    }
                }
                bool mIsOdd = true;
                bool mIsEvent = true;
                if (IsLeopard(dice))
                {
                    mIsOdd = false;
                    mIsEvent = false;
                }

                bool mIsBundleNumber = true;
                if (leoprardType != enLeopardType.EAT_EXCEPT_NUMBER_DICE && IsLeopard(dice))
                {
                    mIsBundleNumber = false;
                }
                if (mSum <= 10 && mSum >= 4 && mIsOdd)
                {
                    results.Add(0);
                }
                else if (mSum > 10 && mSum < 18 && mIsOdd)
                {
                    results.Add(1);
                }
                if (mSum % 2 == 0 && mIsEvent)
                {
                    results.Add(3);
                }
                else if (mSum % 2 != 0 && mIsEvent)
                {
                    results.Add(2);
                }
                if (dice[0] == dice[1] && dice[1] == dice[2])
                {
                    results.Add(16);
                    results.Add(10 + dice[0] - 1);
                }
                int mTwo = GetPairValue(dice);
                if (mTwo != -1)
                {
                    results.Add(4 + mTwo - 1);
                }
                Debug.LogError(" winIndex:" + mSum + ":" + mIsBundleNumber);
                if (mSum >= 4 && mSum <= 17 && mIsBundleNumber)
                {
                    results.Add(17 + (dice[0] + dice[1] + dice[2]) - 4);
                }
                int[] resultArry = new int[] { 12, 13, 14, 15, 16, 23, 24, 25, 26, 34, 35, 36, 45, 46, 56 };
                int m1 = dice[0] * 10 + dice[1];
                int m2 = dice[0] * 10 + dice[2];
                int m3 = dice[1] * 10 + dice[0];
                int m4 = dice[1] * 10 + dice[2];
                int m5 = dice[2] * 10 + dice[0];
                int m6 = dice[2] * 10 + dice[1];
                for (int i = 0; i < resultArry.Length; i++)
                {
                    if (resultArry[i] == m1 || resultArry[i] == m2 || resultArry[i] == m3 || resultArry[i] == m4 || resultArry[i] == m5 || resultArry[i] == m6)
                    {
                        results.Add(31 + i);
                    }
                }
            }
            return results.ToArray();
        }
        internal void bazl()
        {
            // Same request as SendUndoBet.
            SICBOProto.SC_SUBS_SEND_BET_UNDO request = new SICBOProto.SC_SUBS_SEND_BET_UNDO();
            string json = JsonUtility.ToJson(request);
            __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 3, data = json }));
        }
        internal int[] GetLocalOddsList()
        {
            return mLocalOddsList;
        }
        internal float[] baxp()
        {
            return _singleODDS;
        }
        internal string GetGameUniqueId()
        {
            return mGameUniqueId;
        }
        private void OnQueryHistoryDetail(RouletteProto.SC_SUBS_QUERY_HISTORY_Detail detail)
        {
            // A detail reply without bet lists leaves the detail view as it was.
            if (detail.betLists == null)
                return;
            mHistoryDetail.ShowDetail(detail.betLists, detail.ball, detail.gameId);
        }
        internal int[] GetBlindShow()
        {
            return mBlindShow;
        }
        internal int[] baxo()
        {
            return mLocalOddsList;
        }
        internal void bbam(string text, float duration = 2.0F)
        {
            // Shows a text tip; the duration defaults to 2 seconds.
            mTableTipsScp.Show(text, duration);
        }
        internal void bazi(int index)
        {
            // Same affordability check, limit check and subcommand 1 request as
            // SendExternClickBet.
            if (GetJetton() - GetUnConfirmBet() - GetOneChipValue() < 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_CHIPS_NOTENOUGT), 2.0F);
                return;
            }
            enSicBoOddsType mType = enSicBoOddsType.enOdds_1In6;
            int mStart = ConvertToBetType(out mType, index);
            Debug.LogFormat("bet type is : {0}, bet start is {1}.", mType.ToString(), mStart);
            long mHadeBetMonet = 0;
            if (mUnConfirmNumberDic.ContainsKey(index))
            {
                mHadeBetMonet += mUnConfirmNumberDic[index];
            }
            if (mConfirmBeNumberDic.ContainsKey(index))
            {
                mHadeBetMonet += mConfirmBeNumberDic[index];
            }
            mHadeBetMonet = GetOneChipValue() + mHadeBetMonet;
            if (GetBlindMinList()[(int)mType] > mHadeBetMonet || mHadeBetMonet > GetBlindMaxList()[(int)mType])
            {
                ShowBetLimitPrompt(index);
                return;
            }
            SICBOProto.CS_SUBS_SEND_BET mSendData = new SICBOProto.CS_SUBS_SEND_BET()
            {
                betType = mType,
                betStart = mStart,
                betCount = GetOneChipValue(),
            };
            string mSendJson = JsonUtility.ToJson(mSendData);
            __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 1, data = mSendJson }));
        }
        internal void bazm()
        {
            // Subcommand 5, the same request as SendSameBet.
            SICBOProto.SC_SUBS_SEND_SAME_GAME request = new SICBOProto.SC_SUBS_SEND_SAME_GAME();
            string json = JsonUtility.ToJson(request);
            __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 5, data = json }));
        }
        private void Update()
        {
            // Escape closes the leave box when it is open and opens it otherwise.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (mBoxInfoScp.IsOpen)
                {
                    mBoxInfoScp.CloseBox();
                }
                else
                {
                    mBoxInfoScp.OpenBox(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_BOX_TITLE_LEAVE), LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_BOX_CONTENT_LEAVE), BackToLobby);
                }
            }
            // Tilt detection runs only off Windows, using the accelerometer axes with a threshold
            // of ±0.8.
            if (Application.platform != RuntimePlatform.WindowsPlayer && Application.platform != RuntimePlatform.WindowsEditor)
            {
                // A strong x tilt asks for portrait; only when ChangeWhirl reports a switch are
                // the floating box and data panels closed and the landscape flag stored as false.
                if (Input.acceleration.x >= 0.8F || Input.acceleration.x <= -0.8F)
                {
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.VerticalScreen))
                    {
                        if (m_FloatingBox)
                        {
                            m_FloatingBox.Close();
                        }
                        LMMonoSingleton<GameManager>.GetInstance().SetLandscape(false);
                        m_DataHishtoryScp.Close();
                        m_DataHishtorysScp.Close();
                        mTableButtonsScp.ShowDataClickImg(enDataPanel.CloseAll);
                    }
                }
                // A strong y tilt asks for landscape and reopens the default history. Both checks
                // can run in the same frame, with the portrait attempt made first.
                if (Input.acceleration.y >= 0.8F || Input.acceleration.y <= -0.8F)
                {
                    if (mWhirlMgScp.ChangeWhirl(enSceneStatus.HorizontalScreen))
                    {
                        if (m_FloatingBox)
                        {
                            m_FloatingBox.Close();
                        }
                        LMMonoSingleton<GameManager>.GetInstance().SetLandscape(true);
                        ShowDefaultHistory();
                    }
                }
            }
        }
        /// <summary>
        /// 显示log提示框
        /// </summary>
        internal void ShowTips(string text, float duration = 2.0F)
        {
            // Shows a text tip for the given number of seconds.
            mTableTipsScp.Show(text, duration);
        }
        public SICBOProto.historyBallLists bayf()
        {
            return mHistoryBallLists;
        }
        internal void bazr(int index, string text, int historyId)
        {
            // Same steps as SendHistoryDetail.
            mHistoryDetail.OpenDetail(index, text);
            //查询个人投注的每一把的数据
            //详情投注历史
            RouletteProto.CS_SUBS_QUERY_HISTORY_DETAIL request = new RouletteProto.CS_SUBS_QUERY_HISTORY_DETAIL()
            {
                historyUniqueId = historyId
            };
            string json = JsonUtility.ToJson(request);
            __GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = GetGameId(), subcmd = 15, data = json }));
        }
        internal int[] baxk()
        {
            return mBlindMaxList;
        }
        private void BackToLobby()
        {
            // Prepares the lobby return (next page, current game, waiting screen) before sending
            // command 32 with the second SendMsg argument set to false.
            LMMonoSingleton<GameManager>.GetInstance().SetNextFunc(enFunc.enFunc_NumbergamePage);
            LMMonoSingleton<LobbyManager>.GetInstance().setCurrentGame(GetGameId());
            UIManager.OpenUI(UIManager.WaitingUI, false);
            ClientProto.CS_CMD_ROOM_BACKLOBBY request = new ClientProto.CS_CMD_ROOM_BACKLOBBY();
            request.cmd = 32;
            string json = JsonUtility.ToJson(request);
            __GameNetManager.SendMsg(json, false);
        }
        internal int[] GetWinIndexes(int[] dice)
        {
            List<int> results = new List<int>();
            int mSum = 0;
            if (dice != null && dice.Length == 3)
            {
                // Returns null if any die exceeds UIGame13Config.DiceFaces, and an empty array for
                // a null or non-3-length input.
                if (dice[0] > UIGame13Config.DiceFaces || dice[1] > UIGame13Config.DiceFaces || dice[2] > UIGame13Config.DiceFaces)
                {
                    return null;
                }
                // Sorts the caller's array in place, so PlayWinEffect's result.ball is reordered;
                // the sorted order is what makes the two-face combinations below come out smaller
                // face first.
                System.Array.Sort(dice);
                for (int i = 0; i < dice.Length; i++)
                {
                    mSum += dice[i];
                }
                bool mIsOneInSix = true;
                if (mIsOneInSix)
                {
                    // Each die wins its single-face cell, 45 + face; a triple adds the same cell
                    // three times.
                    for (int i = 0; i < dice.Length; i++)
                    {
                        results.Add(dice[i] + 46 - 1);
                    }
                }
                bool mIsOdd = true;
                bool mIsEvent = true;
                // Three equal dice win none of big, small, odd or even.
                if (IsLeopard(dice))
                {
                    mIsOdd = false;
                    mIsEvent = false;
                }

                bool mIsBundleNumber = true;
                // With three equal dice the sum cell wins only when leoprardType is
                // EAT_EXCEPT_NUMBER_DICE.
                if (leoprardType != enLeopardType.EAT_EXCEPT_NUMBER_DICE && IsLeopard(dice))
                {
                    mIsBundleNumber = false;
                }
                // Sum 4 to 10 is cell 0 and 11 to 17 is cell 1; an even sum is cell 3 and an odd
                // sum is cell 2, matching the starts in ConvertToBetType.
                if (mSum <= 10 && mSum >= 4 && mIsOdd)
                {
                    results.Add(0);
                }
                else if (mSum > 10 && mSum < 18 && mIsOdd)
                {
                    results.Add(1);
                }
                if (mSum % 2 == 0 && mIsEvent)
                {
                    results.Add(3);
                }
                else if (mSum % 2 != 0 && mIsEvent)
                {
                    results.Add(2);
                }
                // A triple wins the any-triple cell 16 and its specific cell 9 + face.
                // GetPairValue also returns a face for a triple, so the pair cell wins as well.
                if (dice[0] == dice[1] && dice[1] == dice[2])
                {
                    results.Add(16);
                    results.Add(10 + dice[0] - 1);
                }
                int mTwo = GetPairValue(dice);
                if (mTwo != -1)
                {
                    results.Add(4 + mTwo - 1);
                }
                Debug.LogError(" winIndex:" + mSum + ":" + mIsBundleNumber);
                // Sum cell is 13 + sum. Example: dice [2, 2, 5] give sum 9, so cell 22, which is
                // type 12 with start 9 in ConvertToBetType.
                if (mSum >= 4 && mSum <= 17 && mIsBundleNumber)
                {
                    results.Add(17 + (dice[0] + dice[1] + dice[2]) - 4);
                }
                int[] resultArry = new int[] { 12, 13, 14, 15, 16, 23, 24, 25, 26, 34, 35, 36, 45, 46, 56 };
                int m1 = dice[0] * 10 + dice[1];
                int m2 = dice[0] * 10 + dice[2];
                int m3 = dice[1] * 10 + dice[0];
                int m4 = dice[1] * 10 + dice[2];
                int m5 = dice[2] * 10 + dice[0];
                int m6 = dice[2] * 10 + dice[1];
                // Each listed combination found among the ordered face pairs wins cell 31 + its
                // position. Example: sorted [2, 2, 5] forms 25, at position 7, so cell 38; equal
                // faces such as 22 are not in the list.
                for (int i = 0; i < resultArry.Length; i++)
                {
                    if (resultArry[i] == m1 || resultArry[i] == m2 || resultArry[i] == m3 || resultArry[i] == m4 || resultArry[i] == m5 || resultArry[i] == m6)
                    {
                        results.Add(31 + i);
                    }
                }
            }
            return results.ToArray();
        }
        private void OnBetConfirm(SICBOProto.SC_SUBS_SEND_BET_CONFIRM message)
        {
            // Another player's confirmation only raises the all-player totals on the table.
            if (message.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                foreach (SICBOProto.oneBet ob in message.betConfirm)
                {
                    int convert = ConvertToTableIndex(ob.betType, ob.betStart);
                    AddTotalConfirmBet(ob);
                }
                return;
            }
            else
            {
                // The player's own confirmation refreshes the payment data, then clears the
                // pending state, which also resets the balance from CurPlayerInfo.jetton.
                SendDataRequest(enDataPanel.Payment, false);
                ClearUnConfirmBets();
                // Each confirmed bet is subtracted from the balance and added to the confirmed
                // dictionaries. Example: a balance of 1000 with confirmed 200 and 100 gives 700.
                foreach (SICBOProto.oneBet ob in message.betConfirm)
                {
                    SetConfirmBet(GetConfirmBet() + ob.betCount);
                    SetJetton(GetJetton() - ob.betCount);
                    AddBet(false, ob);
                }
                mTableButtonsScp.SetEndBetButtonShow();
                SetCurBet(0);
                // Stores the post-confirm balance so a later ClearUnConfirmBets returns to it
                // instead of the pre-confirm value.
                CurPlayerInfo.jetton = GetJetton();
                RefreshInfo(true, 0F);
                LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(RouletteSound.ROULETTE_BETCONFIRM);
            }

        }
        private void OnBet2X(SICBOProto.SC_SUBS_SEND_BET_2X message)
        {
            if (message.playerid.CompareTo(LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
            {
                return;
            }
            // An error message is shown as text, and an empty list shows the double-bet prompt;
            // otherwise the doubled list replaces the pending bets.
            if (!string.IsNullOrEmpty(message.errorMsg))
            {
                ShowTips(message.errorMsg, 2.0F);
            }
            else if (message.newBetLists == null || message.newBetLists.Length == 0)
            {
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_BET_2XBET), 2.0F);
            }
            else
            {
                ClearUnConfirmBets();
                foreach (SICBOProto.oneBet ob in message.newBetLists)
                {
                    AddBet(true, ob);
                    SetCurBet(GetCurBet() + ob.betCount);
                    SetUnConfirmBet(GetUnConfirmBet() + ob.betCount);
                }
            }
            // The chip sound plays for every reply addressed to this player, including error
            // replies.
            LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(SicBoSound.SICBO_CHIPS_ADD);
        }
        internal Sprite bbar(int index)
        {
            --index;
            return m_CardTypeSpt[index];
        }
        internal long bawu()
        {
            return mJetton;
        }
        internal string baxz()
        {
            return mRoomId;
        }
        private void SetGameId(string value)
        {
            mGameId = value;
        }
        private void SetCurBet(long value)
        {
            mCurBet = value;
        }
        private void SetBlindMin(int value)
        {
            mBlindMin = value;
        }
        private void SetBlindMax(int value)
        {
            mBlindMax = value;
        }
        private void SetWinLose(long value)
        {
            mWinLose = value;
        }
        private void OnBetError(SICBOProto.SC_SUBS_BET_ERROR message)
        {
            // Error replies without text are ignored.
            if (string.IsNullOrEmpty(message.errorMsg))
                return;

            ShowTips(message.errorMsg, 2.0F);
        }
        internal void CloseFLoatBoxWillChipsPressUp()
        {
            // Closes the floating limit box when the chip press ends.
            if (m_FloatingBox)
            {
                m_FloatingBox.Close();
            }
        }
        internal void OpenFLoatBoxWillChipsPressDown(int index, bool flag, bool option, Vector3 position)
        {
            // On a chip press, shows the box at the given position with the min and max of the
            // cell's odds type, plus the local odds entry for that type, or -1 before
            // SetLocalOddsList has run.
            if (m_FloatingBox)
            {
                long minBet = 0;
                long maxBet = 0;
                float left = -1;
                enSicBoOddsType mType = enSicBoOddsType.enOdds_1In6;
                int mStart = ConvertToBetType(out mType, index);
                minBet = GetBlindMinList()[(int)mType];
                maxBet = GetBlindMaxList()[(int)mType];
                if (GetLocalOddsList() != null)
                {
                    left = GetLocalOddsList()[(int)mType];
                }
                m_FloatingBox.Show(position, minBet, maxBet, left, option);
            }
        }
        internal void bazg(int index, bool flag, bool option, Vector3 position)
        {
            // Same steps as OpenFLoatBoxWillChipsPressDown.
            if (m_FloatingBox)
            {
                long minBet = 0;
                long maxBet = 0;
                float left = -1;
                enSicBoOddsType mType = enSicBoOddsType.enOdds_1In6;
                int mStart = ConvertToBetType(out mType, index);
                minBet = GetBlindMinList()[(int)mType];
                maxBet = GetBlindMaxList()[(int)mType];
                if (GetLocalOddsList() != null)
                {
                    left = GetLocalOddsList()[(int)mType];
                }
                m_FloatingBox.Show(position, minBet, maxBet, left, option);
            }
        }
        private IEnumerator PlayWinEffect(int[] dice)
        {
            // GetWinIndexes sorts the dice array in place; a null result means a face above
            // DiceFaces, and no cell is lit.
            int[] winIndexs = GetWinIndexes(dice);
            if (winIndexs == null)
            {
                yield return null;
            }
            else
            {
                // Each winning cell is lit and recorded in mWinGameBetLst in turn. With an
                // interval of 0, each yield still suspends the coroutine before the next cell.
                float interval = 0F;
                for (int i = 0; i < winIndexs.Length; i++)
                {
                    mTableChipsScp.ShowWin(winIndexs[i]);
                    mWinGameBetLst.Add(winIndexs[i]);
                    yield return new WaitForSeconds(interval);
                }
            }
            // Clears the handle when the run ends, so ResetAllBets and OnGameResult do not stop a
            // finished coroutine.
            ShanshuoCor = null;
        }
    }
}
