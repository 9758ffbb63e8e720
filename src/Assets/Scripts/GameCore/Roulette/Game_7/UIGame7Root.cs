/*
 * Runs the client side of one roulette table. It rebuilds table state from the room-enter body in
 * UpdateRoom, then keeps that state in step with server broadcasts that HandleGameMessageEvent
 * routes by sub-command. Bet amounts live in three dictionaries keyed by table slot index: the
 * local player's pending bets, the local player's confirmed bets, and every player's confirmed
 * bets. The Send* methods only send requests, and local state changes when the matching broadcast
 * is processed. Each broadcast that carries a logicSeq is checked against LogicSeq first, and a
 * gap triggers a reconnect confirm instead of processing. MyStart must run before any of this,
 * because it registers the event handlers and performs the first UpdateRoom.
 */
using Game12;
using UnityEngine;

using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

namespace Game7
{
	/// <summary>
	/// Scene-level controller reached through the static Instance. Awake sets the instance and
	/// OnDestroy clears it, so Instance is null outside that lifetime.
	/// </summary>
	public class UIGame7Root : MonoBehaviour
	{
		/// <summary>
		/// Stays at its default until the first UpdateRoom maps roomtype 2, 3 or 4 to T24, T36 or
		/// T50. It drives number colours, slot-index mapping and which payout and limit rows are
		/// filled.
		/// </summary>
		public enTableType CurTableType = enTableType.T50;

		/// <summary>
		/// UpdateRoom overwrites this with the room's blindMin.
		/// </summary>
		long BaseOneChip = 1000;

		/// <summary>
		/// Guards the one-time table setup (title, whirl, chips) in UpdateRoom. MyStart sets it
		/// back to true before calling UpdateRoom.
		/// </summary>
		bool IsFirst = true;

		static UIGame7Root _instance = null;

		int TotalCount = 80000;

		int CurCount = 80000;

		int tempBall = 1;

		/// <summary>
		/// Child UI components wired in the inspector. OnDestroy nulls most of them after
		/// unregistering the event handlers.
		/// </summary>
		[SerializeField]
		private UIGame7TextInfo mTextInfoScp;
		[SerializeField]
		private UIGame7DataBase mDataBaseScp;
		[SerializeField]
		private UIGame7WhirlManager mWhirlMgScp;
		[SerializeField]
		private UIGame7TableChips mTableChipsScp;
		[SerializeField]
		private UIGame7TableButtons mTableButtonsScp;
		[SerializeField]
		private UIGame7Prompt mTableTipsScp;
		[SerializeField]
		private UIGame7Box mBoxInfoScp;
		[SerializeField]
		private UIGame7Resulet mResultScp;

		[SerializeField]
		private UIGame7LiveStream m_LiveStream;
		[SerializeField]
		private UIGame7FloatingBox m_FloatingBox;

		[SerializeField]
		private UIGame12DataHistroyItem mHistoryDetail;

		public static UIGame7Root Instance
		{
			get
			{
				return _instance;
			}
		}

		[SerializeField]
		private Sprite mArtFontBetConfirmSpt;
        [SerializeField]
        private Sprite mArtFontChipsBugouSpt;
        [SerializeField]
        private Sprite mArtFontPlaceBetsSpt;
        [SerializeField]
        private Sprite mArtFontStartdealingSpt;

		#region Temporary Data

		/// <summary>
		/// When set, Start calls MyStart itself. Otherwise MyStart must be called from elsewhere
		/// before the table works.
		/// </summary>
		[SerializeField]
		private bool m_NeedLocalStart;

		/// <summary>
		/// Balance shown to the player. UpdateRoom subtracts pending bets from it, ProcessBet
		/// replaces it with the server's totalJetton, ProcessConfirmBet subtracts confirmed bets,
		/// and ProcessGameRes adds winnings.
		/// </summary>
		public long CurTotalJotten {get; private set;}

		/// <summary>
		/// Sum of the local player's confirmed bet counts this round. ClearAllBetEvent resets it to
		/// 0.
		/// </summary>
		public long CurConfirmBetChips {get; private set;}

		/// <summary>
		/// Sum of the local player's pending bet counts. ClearUnConfirmBet resets it, and each
		/// rebuild loop re-adds from the server list.
		/// </summary>
		public long CurUnConfirmChips {get; private set;}

		/// <summary>
		/// Running total of bet chips. ClearUnConfirmBet subtracts pending chips from it and clamps
		/// the result at 0.
		/// </summary>
		public long CurTotalChips {get; private set;}

		/// <summary>
		/// Table-wide limits shown by SetLimitText. Per-bet-type limits are kept separately in
		/// CurAllMinBlind and CurAllMaxBlind.
		/// </summary>
		public long CurMinBlind {get; private set;}

		public long CurMaxBlind {get; private set;}

		public long CurWinLose {get; private set;}

		/// <summary>
		/// Chip value added by one click. SetOneChips accepts only positive values, so it stays 0
		/// until a positive value is set.
		/// </summary>
		public long CurOneChips {get; private set;}

		/// <summary>
		/// UpdateRoom sets this to -1.
		/// </summary>
		public long CurMinBlindForChips {get; private set;}

		/// <summary>
		/// Server step counter compared with each broadcast's logicSeq. After a gap it is set to
		/// -1, so almost every later message also mismatches until UpdateRoom reloads it.
		/// </summary>
		public int LogicSeq {get; private set;}

	    /// <summary>
	    /// Put into every outgoing CS_CMD_GAME_MESSAGE as gameid.
	    /// </summary>
	    public string CurGameId {get; private set;}

        public string CurRoomId { get; private set; }
        public string CurUniqueId { get; private set; }

        /// <summary>
        /// The room's blindShow list, which UpdateRoom passes to mTableButtonsScp.Init.
        /// </summary>
        public long[] CurAllBlind {get; private set;}

		/// <summary>
		/// Per-bet-type minimums indexed by (int)enOddsType. Index 0 holds the straight-bet limit
		/// used by SendNumberClickBet. Range checks read these arrays, so UpdateRoom must assign
		/// them before it re-adds bets.
		/// </summary>
		public long[] CurAllMinBlind {get; private set;}

		public long[] CurAllMaxBlind {get; private set;}
		/// <summary>
		/// Odds indexed by (int)enOddsType. OpenFLoatBoxWillChipsPressDown falls back to -1 when
		/// this is null.
		/// </summary>
		public float[] CurODDS { get; private set;	}

		/// <summary>
		/// Holds -1 when the last bet checked by SaveBetDicFormOneBet lies inside its type's
		/// limits. Otherwise it holds that bet's type index, and SendConfirmBet refuses to send
		/// while it is not -1.
		/// </summary>
		public int CurErrorOddsIndex {get; private set;}

		public RouletteProto.historyBallLists BigballList {get; private set;}

		/// <summary>
		/// The local player's chair status. Its jetton is the baseline that ClearUnConfirmBet
		/// restores CurTotalJotten to.
		/// </summary>
		RouletteProto.ChairStatus CurPlayerInfo;

		/// <summary>
		/// Slot index maps to summed bet count. Slots 0-49 are straight numbers and 60-80 are
		/// outside bets (see TransformBetTypeIndex). This one holds the local player's pending
		/// bets.
		/// </summary>
		Dictionary<int,long> mUnConfirmNumberDic = new Dictionary<int, long>();
		/// <summary>
		/// The local player's confirmed bets, keyed by the same slot index.
		/// </summary>
		Dictionary<int,long> mConfirmBeNumberDic = new Dictionary<int, long>();
		/// <summary>
		/// Confirmed bets from every player, keyed by slot. UpdateRoom rebuilds it from
		/// allConfirmBetLists, and other players' confirmations add to it.
		/// </summary>
		Dictionary<int,long> mTotalCofmNumberDIc = new Dictionary<int, long>();

		/// <summary>
		/// Bet types whose odds are at least 10, added in UpdateRoom. A winning bet of any of these
		/// types selects the lucky-win sound in ProcessGameRes.
		/// </summary>
		List<enOddsType> CurTenWinType = new List<enOddsType> ();

		/// <summary>
		/// Slot indices highlighted by SetHightLight for the last result. ClearAllBetEvent empties
		/// it.
		/// </summary>
		List<int> mWinGameBetDIc = new List<int>();


		/// <summary>
		/// Handle of the running highlight coroutine, kept so a new result or a new round can stop
		/// it before starting or clearing highlights.
		/// </summary>
		Coroutine ShanshuoCor;

		#endregion

		#region Local Process

		/// <summary>
		/// Sets the singleton before any Start runs, so other components can reach Instance early.
		/// </summary>
		void Awake()
		{
			_instance = this;
        }


		void Update ()
		{
			// Escape toggles the leave-confirmation box. Confirming the box runs
			// HandleLeaveRequest.
			if (Input.GetKeyDown (KeyCode.Escape)) 
			{
				if (mBoxInfoScp.IsOpen)
					mBoxInfoScp.CloseBox ();
				else 
				mBoxInfoScp.OpenBox (
						LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_BOX_TITLE_LEAVE),
						LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_BOX_CONTENT_LEAVE), HandleLeaveRequest
					);
			}

			// On anything other than the Windows player or editor, the layout follows the
			// accelerometer. On Windows, the Q and W keys stand in for the two tilts.
			if (!(Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor))
			{
            // A tilt with |x| of at least 0.8 asks for the vertical layout, for example x = -0.85.
            // Both axes are tested every frame, so a strong tilt on both axes runs both branches,
            // and the y branch comes second.
            if (Input.acceleration.x >= 0.8f|| Input.acceleration.x <= -0.8f) 
				{
					// The follow-up runs only when ChangeWhirl returns true: closing the floating
					// box, telling GameManager, and closing data pages.
					if (mWhirlMgScp.ChangeWhirl (enSceneStatus.VerticalScreen)) 
					{
					if(m_FloatingBox) m_FloatingBox.Close();
					LMMonoSingleton<GameManager>.GetInstance().SetLandscape(false);
					// The vertical layout closes every data page and clears the data-button
					// highlight.
					mDataBaseScp.CloseAllPage ();
					mTableButtonsScp.ShowDataClickImg (string.Empty);
					}
				}

				if (Input.acceleration.y >= 0.8f || Input.acceleration.y <= -0.8f) 
				{
					if (mWhirlMgScp.ChangeWhirl (enSceneStatus.HorizontalScreen)) 
					{
					if(m_FloatingBox) m_FloatingBox.Close();
					LMMonoSingleton<GameManager>.GetInstance().SetLandscape(true);
					// The horizontal layout tries to open the payout page through
					// HandleSpecialOpen.
					HandleSpecialOpen();
					}
				}
			} 
			else 
			{
				// Q mirrors the vertical branch and W mirrors the horizontal one, without calling
				// GameManager.SetLandscape.
				if (Input.GetKeyDown (KeyCode.Q)) 
				{
					if (mWhirlMgScp.ChangeWhirl (enSceneStatus.VerticalScreen)) 
					{
					if(m_FloatingBox) m_FloatingBox.Close();
					mDataBaseScp.CloseAllPage ();
					mTableButtonsScp.ShowDataClickImg (string.Empty);
					}
				} 
				else if (Input.GetKeyDown (KeyCode.W)) 
				{
					if (mWhirlMgScp.ChangeWhirl (enSceneStatus.HorizontalScreen)) 
					{
					if(m_FloatingBox) m_FloatingBox.Close();
					HandleSpecialOpen();
					}
				}
			}
		}

		/// <summary>
		/// Re-reads the room-enter body. A null body does nothing. On a reconnect whose stored
		/// logicSeq is nonzero and equal to the local LogicSeq, local state is already current, so
		/// the rebuild is skipped. Every other case runs UpdateRoom.
		/// </summary>
		void HandleRoomRevertEvent (int nType, object param)
		{
			ClientProto.SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
			if (body == null)
			{
				return;
			}

			//重连恢复
			if (body.isReconnect)
			{
				ClientProto.FixRoomInfo roomInfo = body.roomInfo;
				// The room's private game state is a JSON string parsed with JsonUtility into
				// PveRoomRouletteInfo.
				RouletteProto.PveRoomRouletteInfo info = JsonUtility.FromJson<RouletteProto.PveRoomRouletteInfo>(roomInfo.fixRoomPrivate);

				if (info.gameStatus.logicSeq != 0 && info.gameStatus.logicSeq == LogicSeq)
				{
					return;
				}
			}
			UpdateRoom();
		}

		/// <summary>
		/// Works in two passes over subCmd. The first checks the sequence number for every
		/// sub-command that carries one. The second dispatches to the handler. Sub-commands 12, 13,
		/// 14 and 15 skip the check, and 2 (bet confirm) uses the player-aware check.
		/// </summary>
		void HandleGameMessageEvent (int nType, object param)
		{
			// Only an exact PBGameRoomBroadCast payload is handled; a derived type or any other
			// object is ignored.
			if (param.GetType () != typeof(ClientProto.PBGameRoomBroadCast)) {
				return;
			}

			ClientProto.PBGameRoomBroadCast pbGameRoomBroadCast = (ClientProto.PBGameRoomBroadCast)param;
			bool needProcess = false;
			switch (pbGameRoomBroadCast.subCmd)
			{
				case 1:
					needProcess = ProcessNeedRevertGame (pbGameRoomBroadCast.SC_SUBS_SEND_BET.logicSeq);
					break;
				case 6:
					needProcess = ProcessNeedRevertGame (pbGameRoomBroadCast.SC_SUBS_SEND_BET_2X.logicSeq);
					break;
				case 4:
					needProcess = ProcessNeedRevertGame (pbGameRoomBroadCast.SC_SUBS_SEND_BET_CLEAR.logicSeq);
					break;
				case 5:
					needProcess = ProcessNeedRevertGame (pbGameRoomBroadCast.SC_SUBS_SEND_SAME_GAME.logicSeq);
					break;
				case 3:
					needProcess = ProcessNeedRevertGame (pbGameRoomBroadCast.SC_SUBS_SEND_BET_UNDO.logicSeq);
					break;
				case 7:
					needProcess = ProcessNeedRevertGame (pbGameRoomBroadCast.SC_SUBS_GAME_RESULT.logicSeq);
					break;
				case 8:
					needProcess = ProcessNeedRevertGame (pbGameRoomBroadCast.SC_SUBS_GAME_START.logicSeq);
					break;
				case 9:
					needProcess = ProcessNeedRevertGame (pbGameRoomBroadCast.SC_SUBS_GAME_STOP_BET.logicSeq);
					break;
				case 10:
					needProcess = ProcessNeedRevertGame (pbGameRoomBroadCast.SC_SUBS_GAME_DEALING.logicSeq);
					break;
				case 2:
					needProcess = ProcessNeedRevertGameForConfirm (pbGameRoomBroadCast.SC_SUBS_SEND_BET_CONFIRM.logicSeq,pbGameRoomBroadCast.SC_SUBS_SEND_BET_CONFIRM.playerid);
					break;
				case 16:
					needProcess = ProcessNeedRevertGame (pbGameRoomBroadCast.SC_SUBS_BET_ERROR.logicSeq);
					break;
				default:
					break;
			}
			// True means a resync was requested, so this message is dropped rather than applied to
			// stale state.
			if (needProcess)
				return;

			switch (pbGameRoomBroadCast.subCmd)
			{
				case 1:
					ProcessBet(pbGameRoomBroadCast.SC_SUBS_SEND_BET);
					break;
				case 6:
					Process2xBet(pbGameRoomBroadCast.SC_SUBS_SEND_BET_2X);
					break;
				case 3:
					ProcessUndoBet(pbGameRoomBroadCast.SC_SUBS_SEND_BET_UNDO);
					break;
				case 4:
					ProcessClearBet(pbGameRoomBroadCast.SC_SUBS_SEND_BET_CLEAR);
					break;
				case 5:
					ProcessSameBet(pbGameRoomBroadCast.SC_SUBS_SEND_SAME_GAME);
					break;
				case 8:
					ProcessGameStart(pbGameRoomBroadCast.SC_SUBS_GAME_START);
					break;
				case 9:
					ProcessGameStopBet(pbGameRoomBroadCast.SC_SUBS_GAME_STOP_BET);
					break;
				case 10:
					ProcessGameDealing(pbGameRoomBroadCast.SC_SUBS_GAME_DEALING);
					break;
				case 2:
					ProcessConfirmBet(pbGameRoomBroadCast.SC_SUBS_SEND_BET_CONFIRM);
					break;
				case 7:
					ProcessGameRes(pbGameRoomBroadCast.SC_SUBS_GAME_RESULT);
					break;
				case 13:
					ProcessHistory(pbGameRoomBroadCast.SC_SUBS_QUERY_HISTORY);
					break;
				case 12:
					ProcessLeaveGame(pbGameRoomBroadCast.SC_SUBS_ROOM_BACKLOBBY);
					break;
				case 14:
					ProcessRowHistory(pbGameRoomBroadCast.SC_SUBS_QUERY_ROW_HISTORY);
					break;

				case 15:
					ProcessHistoryDetail(pbGameRoomBroadCast.SC_SUBS_QUERY_HISTORY_Detail);
					break;
				case 16:
					ProcessBetError(pbGameRoomBroadCast.SC_SUBS_BET_ERROR);
					break;
				
				default:
					break;
			}
		}

		/// <summary>
		/// Accepts an incoming sequence equal to LogicSeq or one or two higher, and stores it. With
		/// a local value of 10, the values 10, 11 and 12 pass, while 13 or 9 set LogicSeq to -1,
		/// push the heartbeat deadline 2 seconds ahead, send a reconnect confirm and return true.
		/// While LogicSeq is -1, only -1, 0 and 1 pass.
		/// </summary>
		bool ProcessNeedRevertGame (int logicSeq)
		{
			Debug.LogError ("ISEQ:"+logicSeq+":"+LogicSeq);
			if (LogicSeq != logicSeq && LogicSeq != logicSeq - 1 && LogicSeq != logicSeq - 2) {
				Debug.LogError ("ProcessNeedRevertGame:" + logicSeq + ":" + LogicSeq);
				LogicSeq = -1;
				__GameNetManager.SetGetHeartTime(Time.realtimeSinceStartup + 2f);
				__GameNetManager.SendReconnectConfirm();
				return true;
			} else {
				LogicSeq = logicSeq;
				return false;
			}
		}

		/// <summary>
		/// Same window as ProcessNeedRevertGame, but a gap triggers a resync only when the
		/// confirmation belongs to the local player. Other players' confirmations are always
		/// accepted, and their sequence is adopted.
		/// </summary>
		bool ProcessNeedRevertGameForConfirm (int logicSeq,string playerid)
		{
			Debug.LogError ("ISEQ:"+logicSeq+":"+LogicSeq);
			if (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id.CompareTo (playerid) == 0 && LogicSeq != logicSeq && LogicSeq != logicSeq - 1 && LogicSeq != logicSeq - 2) {
				Debug.LogError ("ProcessNeedRevertGame:" + logicSeq + ":" + LogicSeq);
				LogicSeq = -1;
				__GameNetManager.SetGetHeartTime(Time.realtimeSinceStartup + 2f);
				__GameNetManager.SendReconnectConfirm();
				return true;
			}
			LogicSeq = logicSeq;
			return false;
		}

		/// <summary>
		/// Process self 2x bet data in game table.
		/// </summary>
		/// <param name="param">New bet lists from self.</param>
		void Process2xBet (RouletteProto.SC_SUBS_SEND_BET_2X param)
		{
			// Only the local player's 2x result is applied. An errorMsg shows a tip, plays the
			// chip sound and stops.
			if (param.playerid.CompareTo (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
				return;
			if (!string.IsNullOrEmpty (param.errorMsg)) {
				ShowTips (param.errorMsg);
				LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(RouletteSound.ROULETTE_CHIPADDON);
				return;
			}

            // A null or empty list means nothing could be doubled, so only a tip is shown.
            if (param.newBetLists == null || param.newBetLists.Length == 0) {
				ShowTips (LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_BET_2XBET), 2);
			} else {
				// The server sends the whole doubled list. Pending bets are cleared first so that
				// re-adding does not count them twice. ClearUnConfirmBet also zeroes
				// CurUnConfirmChips and removes the old pending amount from CurTotalChips.
				ClearUnConfirmBet ();
                foreach (RouletteProto.oneBet n in param.newBetLists) {
					SaveBetDicFormOneBet (true, n);
					CurTotalChips += n.betCount;
					CurUnConfirmChips += n.betCount;
				}
				mTextInfoScp.SetTotalBetText (CurUnConfirmChips);
			}
			LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(RouletteSound.ROULETTE_CHIPADDON);
		}

		/// <summary>
		/// Process self data in game table.
		/// </summary>
		/// <param name="param">One bet from self</param>
		void ProcessBet (RouletteProto.SC_SUBS_SEND_BET param)
		{
			// Handles a single incremental bet from the local player. The server's totalJetton
			// becomes the balance, both on CurPlayerInfo and in CurTotalJotten.
			if (param.playerid.CompareTo (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
				return;
			SaveBetDicFormOneBet (true, param.bet);
			CurPlayerInfo.jetton = param.totalJetton;
			CurTotalChips += param.bet.betCount;
			CurUnConfirmChips += param.bet.betCount;
			CurTotalJotten = param.totalJetton;
			mTextInfoScp.SetTotalBetText (CurUnConfirmChips);
			mTextInfoScp.SetPlayerInfoText (CurPlayerInfo.playerNickName,CurTotalJotten);
			mTableButtonsScp.SetMidBetButtonShow ();
			LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(RouletteSound.ROULETTE_CHIPADDON);
			// SaveBetDicFormOneBet above sets CurErrorOddsIndex when this slot's
			// pending-plus-confirmed amount leaves the type's limits. In that case a tip shows
			// that type's minimum and maximum.
			if (CurErrorOddsIndex != -1) {
				string result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_CONFIRM_ERROR);
				result = string.Format (result, UIGame7Config.GetKg (CurAllMinBlind [CurErrorOddsIndex]), UIGame7Config.GetKg (CurAllMaxBlind [CurErrorOddsIndex]));
				ShowTips (result);
			}
		}

		/// <summary>
		/// Process self undo data in game table.
		/// </summary>
		/// <param name="param">New bet lists about table.</param>
		void ProcessUndoBet (RouletteProto.SC_SUBS_SEND_BET_UNDO param)
		{
			// Applies only to the local player. With nothing pending it shows a tip; otherwise it
			// rebuilds the pending bets from the server's remaining list.
			if (param.playerid.CompareTo (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
				return;
			if (mUnConfirmNumberDic.Count == 0) {
				ShowTips (LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_BET_UNDO), 2);
				return;
			}
			ClearUnConfirmBet ();
			foreach(RouletteProto.oneBet n in param.newBetLists)
			{
				CurTotalChips += n.betCount;
				CurUnConfirmChips += n.betCount;
				SaveBetDicFormOneBet (true, n);
			}
			mTextInfoScp.SetTotalBetText (CurUnConfirmChips);
			LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(RouletteSound.ROULETTE_CHIPADDON);

			// With nothing left at all, the start buttons show. With only confirmed bets left, the
			// end buttons show. When pending bets remain, the buttons are left as they are.
			if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0)
				mTableButtonsScp.SetStartBetButtonShow ();
			else if (mUnConfirmNumberDic.Count == 0)
				mTableButtonsScp.SetEndBetButtonShow ();

			// Shows the limit tip for the first pending slot whose pending amount falls outside
			// its type's limits, then stops. For example, with a type minimum of 100, a slot left
			// holding 50 after an undo triggers the tip.
			foreach(KeyValuePair<int,long> v in mUnConfirmNumberDic)
			{
				enOddsType temp_lb;
				TransformTypeFromIndexType (out temp_lb,v.Key);
				if (CurAllMinBlind [(int)temp_lb] > v.Value || v.Value > CurAllMaxBlind [(int)temp_lb])
				{
					ShowTipsOutOfRange (v.Key);
					return;
				}
			}
		}

		/// <summary>
		/// Process self clear data in game table.
		/// </summary>
		/// <param name="param">Clear message.</param>
		void ProcessClearBet (RouletteProto.SC_SUBS_SEND_BET_CLEAR param)
		{
			// Applies only to the local player. Clearing restores the balance to
			// CurPlayerInfo.jetton through ClearUnConfirmBet, and the text refresh then shows that
			// balance.
			if (param.playerid.CompareTo (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
				return;
			if (mUnConfirmNumberDic.Count == 0) {
				ShowTips (LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_BET_CLEAR), 2);
				return;
			}
			ClearUnConfirmBet ();
			ResetPlayerInfoText ();

			// Pending is always empty after ClearUnConfirmBet, so the choice depends only on
			// whether confirmed bets remain.
			if (mUnConfirmNumberDic.Count == 0 && mConfirmBeNumberDic.Count == 0)
				mTableButtonsScp.SetStartBetButtonShow ();
			else
				mTableButtonsScp.SetEndBetButtonShow ();
		}

		/// <summary>
		/// Process self same bet data in game table.
		/// </summary>
		/// <param name="param">New bet lists about table.</param>
		void ProcessSameBet (RouletteProto.SC_SUBS_SEND_SAME_GAME param)
		{
			// Repeats the previous round's bets for the local player. An error goes straight to
			// mTableTipsScp, an empty list shows a tip, and otherwise pending bets are rebuilt
			// from the server list. The total bet text is refreshed in every branch.
			if (param.playerid.CompareTo (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
				return;
			if (!string.IsNullOrEmpty (param.errorMsg)) {
				mTableTipsScp.Show (param.errorMsg);
			} else if (param.newBetLists == null || param.newBetLists.Length==0) {
				ShowTips (LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_BET_SAME), 2);
			} else {
				ClearUnConfirmBet ();
				for (int i = 0; i < param.newBetLists.Length; i++) {
					CurTotalChips += param.newBetLists [i].betCount;
					CurUnConfirmChips += param.newBetLists [i].betCount;
					SaveBetDicFormOneBet (true, param.newBetLists [i]);
				}
				LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(RouletteSound.ROULETTE_CHIPADDON);
				mTableButtonsScp.SetMidBetButtonShow ();
			}
			mTextInfoScp.SetTotalBetText (CurUnConfirmChips);
		}

		/// <summary>
		/// Process game start msg.
		/// </summary>
		void ProcessGameStart (RouletteProto.SC_SUBS_GAME_START param)
		{
			// A new round wipes all three bet dictionaries and slot displays, resets win/lose,
			// hides the result, and enters the bet state. waitTime is passed as both the total and
			// the remaining time; SetGameStatus treats both as milliseconds.
			CurWinLose = 0;
			ClearAllBetEvent ();
			ResetPlayerInfoText (false);
			HideResult ();
			CurUniqueId = param.gameUniqueId;
			mTextInfoScp.SetPeriodeText (CurUniqueId);
			print ("cur waite time is " + param.waitTime);
			SetGameStatus (enGameState.enGameState_bet, param.waitTime, param.waitTime);
			ShowTips (mArtFontPlaceBetsSpt, 2);
			LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(RouletteSound.ROULETTE_PLACEYOURBETS);

			// Starts the live stream from the address sent with the round.
			m_LiveStream.PlayLive (param.vedioAddress, true);
		}

		/// <summary>
		/// Process stop bet msg.
		/// </summary>
		void ProcessGameStopBet (RouletteProto.SC_SUBS_GAME_STOP_BET param)
		{
			// Betting has closed, so only pending bets are discarded. Confirmed bets and
			// all-player totals stay on the table.
			ResetConfirmBet ();
			ResetPlayerInfoText (false);
			SetGameStatus (param.gameStatus);
			CurUniqueId = param.gameUniqueId;
			mTextInfoScp.SetPeriodeText (CurUniqueId);
		}

		/// <summary>
		/// Process dealing status.
		/// </summary>
		void ProcessGameDealing (RouletteProto.SC_SUBS_GAME_DEALING param)
		{
			ResetConfirmBet ();
			ResetPlayerInfoText (false);
			// Same as stop-bet, but the state change runs without animation.
			SetGameStatus (param.gameStatus, 0, 0, false);
			CurUniqueId = param.gameUniqueId;
			mTextInfoScp.SetPeriodeText (CurUniqueId);
		}

		/// <summary>
		/// Process confirmed bet data in game table.
		/// </summary>
		/// <param name="param">Confirmed bets from a player.</param>
		void ProcessConfirmBet (RouletteProto.SC_SUBS_SEND_BET_CONFIRM param)
		{
			// Another player's confirmation only adds to the all-player totals per slot, and the
			// handler returns there.
			if (param.playerid.CompareTo (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0) {
				foreach (RouletteProto.oneBet p in param.betConfirm)
				{
					int index = TransformBetTypeIndex ((enOddsType)p.betType, p.betStart);
					SaveTotalConfmFromOneBet (p);
				}
				return;
			}
			// For the local player, pending bets are cleared, and each confirmed bet moves into
			// the confirmed dictionary and is deducted from the balance.
			ClearUnConfirmBet ();
            foreach (RouletteProto.oneBet p in param.betConfirm) {
				CurConfirmBetChips += p.betCount;
				// ClearUnConfirmBet has just reset the balance to CurPlayerInfo.jetton. For
				// example, a jetton of 5000 with confirmed bets of 300 and 200 gives 4500. That
				// value is written back to CurPlayerInfo.jetton below, so a later clear restores
				// the post-confirm balance.
				CurTotalJotten -= p.betCount;
				SaveBetDicFormOneBet(false,p);
			}
            
			mTableButtonsScp.SetEndBetButtonShow ();
			CurTotalChips = 0;
			CurPlayerInfo.jetton = CurTotalJotten;
			ResetPlayerInfoText (true, 0);
			ShowTips (mArtFontBetConfirmSpt,2);
			LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(RouletteSound.ROULETTE_BETCONFIRM);
			// The history page is refreshed if it is the current page, since confirming changes
			// the balance history.
			if (mDataBaseScp.CurPageIsHistory)
				SendDataRequest ("历史");
		}

		/// <summary>
		/// Process game result msg.
		/// </summary>
		void ProcessGameRes (RouletteProto.SC_SUBS_GAME_RESULET param)
		{
			// Applies only to the local player's result. UpdateRoom also calls this when
			// reconnecting into the result state.
			if (param.nowPlayer.playerid.CompareTo (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
				return;

			Debug.Log ("----------> process result");

			// A ball of 0 means no result yet: a tip is shown and nothing else changes.
			if (param.ball == 0) {
				ShowTips (LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_RESULT_LATER), 2);
				return;
			}
			CurPlayerInfo.playerNickName = param.nowPlayer.nickName;
			CurPlayerInfo.playerid = param.nowPlayer.playerid;

			// The server's per-player figures replace the local running totals.
			CurConfirmBetChips = param.nowPlayer.confirmBet;
			CurTotalChips = param.nowPlayer.bet;
            CurTotalJotten = param.nowPlayer.totalJetton;
			CurWinLose = param.nowPlayer.winLose;
			BigballList = param.bigBallList;

			SetGameStatus (enGameState.enGameState_result, 0, 0, false);
			this.mResultScp.SetResult (param.nowPlayer.winLose >= 0, param.ball, param.nowPlayer.winLose, param.nowPlayer.confirmBet!=0);
			this.mResultScp.Show (param.nowPlayer.confirmBet!=0 && param.winBet != null && param.winBet.Length>0);
			mDataBaseScp.SetData (UIGame7DataBase.enDataPageType.Statistic, BigballList);
			// Picks the announcement sound by offset from the ball number. For example, ball 7
			// gives 11 + 7 - 1 = 17, which is cast to RouletteSound.
			int t = 11 + (param.ball == 0 ? 50 : param.ball) - 1;
			LMMonoSingleton<SoundManager>.GetInstance().SetSEValue((RouletteSound)t);

			// Winnings are added to the balance only when the player had confirmed bets. For
			// example, a balance of 4500 with winJetton 600 and 300 becomes 5400, and the text
			// animates over 1 second.
			if (param.nowPlayer.confirmBet != 0) {
				if (param.winBet != null) {
					for (int i = 0; i < param.winBet.Length; i++) {
						CurTotalJotten += param.winBet [i].winJetton;
					}
				}
				CurPlayerInfo.jetton = CurTotalJotten;
				mTextInfoScp.SetPlayerInfoText (CurPlayerInfo.playerNickName, CurTotalJotten, true, 1f);
				mTextInfoScp.SetWinLose (CurWinLose);

				if (param.winBet != null && param.winBet.Length != 0) {
					bool special = false;

					// If any winning bet's type is in CurTenWinType, the lucky-win sound plays
					// once and the loop stops. Otherwise the normal win sound plays.
					for (int i = 0; i < param.winBet.Length; i++) {
						if (CurTenWinType.Contains (param.winBet [i].betType)) {
							LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(RouletteSound.ROULETTE_LUCKYWIN);
							special = true;
							break;
						}
					}

					if(!special)
					LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(RouletteSound.ROULETTE_BETWIN);
				}
				
			} else {
				mTextInfoScp.SetPlayerInfoText (CurPlayerInfo.playerNickName, CurTotalJotten, false);
			}

			// Any previous highlight run is stopped before a new one starts, so two runs never add
			// to mWinGameBetDIc together.
			if (ShanshuoCor != null) {
				StopCoroutine (ShanshuoCor);
				ShanshuoCor = null;
			}

			ShanshuoCor = StartCoroutine (SetHightLight (param.ball));

			// Refreshes the history data without re-showing the page, because flag is false.
			if (mDataBaseScp.CurIsHistoryPageOpen ())
				SendDataRequest ("历史", false);
		}

		void ProcessHistory (RouletteProto.SC_SUBS_QUERY_HISTORY param)
		{
			// Builds the statistics from the queried ball history. The even and big lists are
			// copied only when present, so StatisticData keeps its defaults otherwise.
			if (CurRoomId != CurRoomId)
				return;
			StatisticData statistic = new StatisticData ();
			if (param.bigBallList.evenLists != null)
				statistic.evenLst = param.bigBallList.evenLists;
			if (param.bigBallList.bigLists != null)
				statistic.bigLst = param.bigBallList.bigLists;
			statistic.historys = param.bigBallList.balls;

			this.mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Statistic,statistic);
		
		}

	   
		void ProcessRowHistory (RouletteProto.SC_SUBS_QUERY_ROW_HISTORY param)
		{
			// Clears the page, then adds records from the last array element to the first. The
			// last element is handled before the loop, and the loop continues from Length - 2 down
			// to 0.
			this.mDataBaseScp.ClearData ();
			if (param.his != null && param.his.Length > 0) {

				HistoryData history;
				int j = param.his.Length-1;
				history = new HistoryData {
					periode = param.his [j].periode + string.Empty,
					type = param.his [j].type,
					amount = param.his [j].amount,
					balance = param.his [j].finalJetton,
					roomId = param.his [j].historyUniqueId,
					isAdd = true,
				};
				// gameId "7" is labelled by its room type, "12" and "13" get their localized
				// titles, and any other id keeps HistoryData's default game label.
				if (param.his [j].gameId.Equals ("7")) {
					history.game = TransformRoomType ((RoomType)param.his [j].roomType);
				} else if (param.his [j].gameId.Equals ("12")) {
					history.game = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME12_TITLE);
				} else if (param.his [j].gameId.Equals ("13")) {
					history.game = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME13_TITLE);
				}

				this.mDataBaseScp.SetData (UIGame7DataBase.enDataPageType.History, history);
				for (int i = param.his.Length - 2; i >= 0; i--) {

					history = new HistoryData {
						periode = param.his [i].periode + string.Empty,
						type = param.his [i].type,
						amount = param.his [i].amount,
						balance = param.his [i].finalJetton,
						roomId = param.his [i].historyUniqueId,
						isAdd = true,
					};
					if (param.his [i].gameId.Equals ("7")) {
						history.game = TransformRoomType ((RoomType)param.his [i].roomType);
					} else if (param.his [i].gameId.Equals ("12")) {
						history.game = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME12_TITLE);
					} else if (param.his [i].gameId.Equals ("13")) {
						history.game = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME13_TITLE);
					}

					this.mDataBaseScp.SetData (UIGame7DataBase.enDataPageType.History, history);
				}
			}
		}

		void ProcessHistoryDetail (RouletteProto.SC_SUBS_QUERY_HISTORY_Detail param)
		{
			// A null bet list is ignored. The panel itself was opened earlier by
			// SendHistoryDetail.
			if(param.betLists==null)
				return;
			
			mHistoryDetail.ShowDetail (param.betLists, param.ball, param.gameId);
		}

		void ProcessBetError (RouletteProto.SC_SUBS_BET_ERROR param)
		{
			// An empty error message is ignored, so only real errors show a tip.
			if (string.IsNullOrEmpty (param.errorMsg))
				return;
			ShowTips (param.errorMsg);
		}


	    void ProcessLeaveGame (RouletteProto.SC_SUBS_ROOM_BACKLOBBY param)
		{
			// Applies only when the leaving player is the local player. On failure, the reason is
			// shown as a tip.
			if (param.levelPlayerId.CompareTo (LMMonoSingleton<LoginManager>.GetInstance().mAccountBaseInfo.id) != 0)
				return;
			
			if(param.result) {
				// The coin total is updated only when jetton is above -999999999.
				if(param.jetton > -999999999)
					LMMonoSingleton<LoginManager>.GetInstance().setAllCoin(param.jetton);
				// Switches to the home state only from the game state. Any previous back reason is
				// cleared before a new one is set.
				if (__StateStack._NowStateScriptName()== "CStateGame")
				{
					__StateStack.SwitchState("CStateHome", false);
					LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason("" );
					// A reason other than empty or "0" is stored. A numeric reason is cast to
					// LocKey and localized; any other text is stored as it is.
					if(!String.IsNullOrEmpty(param.reason)&& param.reason!="0") {
						int k;
						if(int.TryParse(param.reason, out k)) {
							LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)k));
						}
						else {
							LMMonoSingleton<LobbyManager>.GetInstance().SetBackReason(param.reason);
						}
					}
					Debug.LogError ("backReason444:"+LMMonoSingleton<LobbyManager>.GetInstance().GetBackReason()+":");

					// In vertical mode, the orientation is switched when leaving. From the
					// vertical scene, GameManager is set to landscape and the screen to
					// LandscapeLeft. From the horizontal scene, GameManager is set to portrait and
					// the screen to Portrait.
					if (LoginManager.IsVerticalMode) {
						if (mWhirlMgScp.GetCurScenceStatus () == enSceneStatus.VerticalScreen) {
							LMMonoSingleton<GameManager>.GetInstance().SetLandscape(true);
							if (Input.deviceOrientation != DeviceOrientation.Portrait || Input.deviceOrientation != DeviceOrientation.PortraitUpsideDown)
								Screen.orientation = ScreenOrientation.LandscapeLeft;
						} else {
							LMMonoSingleton<GameManager>.GetInstance().SetLandscape(false);
							Screen.orientation = ScreenOrientation.Portrait;
						}
					}
				}
			} else {
				//如果退出失败,展示失败原因
				ShowTips (param.reason);
			}
		}




		#endregion

		#region System Prompt
		public void SendDataRequest(string title, bool flag = true)
		{
			// Only the history title sends a request: sub-command 14 with an empty row-history
			// payload, which ProcessRowHistory answers. The statistic title sends nothing. When
			// flag is true the page is also shown, and callers pass false to refresh data only.
			switch (title)
			{
				case "统计":
					break;
				case "历史":
					RouletteProto.SC_SUBS_QUERY_ROW_HISTORY s = new RouletteProto.SC_SUBS_QUERY_ROW_HISTORY ();
					string data = JsonUtility.ToJson (s);
					__GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = CurGameId, subcmd = 14, data = data }));
					break;
				default:
					break;
			}
			if (flag)
				HandleDataPageShow (title);
		}

		private void HandleDataPageShow(string title)
		{
			// Maps the four title strings to data pages. The highlight on the data buttons shows
			// the title only when ShowDataPage returns true. Any other title closes all pages and
			// clears the highlight.
			bool showFlag = false;
			bool verticalType = mWhirlMgScp.GetCurScenceStatus() == enSceneStatus.VerticalScreen;
			switch (title)
			{
				case "历史":
					print("send data request about history");
					showFlag = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.History, verticalType);
					break;
				case "统计":
					print("send data request about statistic");
					showFlag = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Statistic, verticalType);
					break;
				case "赔率":
					print("send data request about payout");
					showFlag = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Payout, verticalType);
					break;
				case "限制":
					print("send data request about payout");
					showFlag = mDataBaseScp.ShowDataPage(UIGame7DataBase.enDataPageType.Limit, verticalType);
					break;
				default:
					mDataBaseScp.CloseAllPage();
					break;
			}
			mTableButtonsScp.ShowDataClickImg(showFlag ? title : string.Empty);
		}

		public void MyStart()
		{
			// Order matters here. The child components start first, then the handlers are
			// registered, then CurErrorOddsIndex and IsFirst are reset so that UpdateRoom performs
			// the one-time table setup. Cached game messages are cleared afterwards.
			mDataBaseScp.MyStart ();
			mTableButtonsScp.MyStart ();
			m_LiveStream.MyStart();
			LMMonoSingleton<SoundManager>.GetInstance().ChangeBGM(RouletteSound.ROULETTE_BG);
			if (LMMonoSingleton<GameManager>.GetInstance().IsLandscape())
				HandleSpecialOpen ();

			LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.GameRoomBroadCast, HandleGameMessageEvent);
			LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.GameRoomRevert, HandleRoomRevertEvent);

			CurErrorOddsIndex = -1;
			IsFirst = true;
			UpdateRoom ();
			LMMonoSingleton<LobbyManager>.GetInstance().GetCachedGameMessages().Clear();
			mHistoryDetail.Init();
		}

		/// <summary>
		/// Runs MyStart only when m_NeedLocalStart is set in the inspector.
		/// </summary>
		void Start()
		{
			if (m_NeedLocalStart)
			{
				MyStart();
			}

		}



		void HandleSpecialOpen()
		{
			// The payout button is highlighted only when SpecialOpen reports that the page opened.
			if (mDataBaseScp.SpecialOpen(UIGame7DataBase.enDataPageType.Payout))
			{
				mTableButtonsScp.ShowDataClickImg("赔率");
			}
		}

		public enSceneStatus GetCurScenceStatus()
		{
			return mWhirlMgScp.GetCurScenceStatus();
		}

		public Color GetNumberColor(int number)
		{
			// Delegates to UIGame7Config for the three known table types. Any other value returns
			// blue.
			switch (CurTableType)
			{
				case enTableType.T24:
					return UIGame7Config.GetNumberColor(enTableType.T24, number);
				case enTableType.T36:
					return UIGame7Config.GetNumberColor(enTableType.T36, number);
				case enTableType.T50:
					return UIGame7Config.GetNumberColor(enTableType.T50, number);
				default:
					return Color.blue;
			}
		}

		string TransformRoomType(RoomType roomType)
		{
			// An unknown room type returns an empty string, which ProcessRowHistory then uses as
			// the game label.
			string result = string.Empty;
			switch (roomType)
			{
				case RoomType.enRoomType_24ball:
					result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_24);
					break;
				case RoomType.enRoomType_36ball:
					result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_36);
					break;
				case RoomType.enRoomType_50ball:
					result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_50);
					break;
				default:
					break;
			}
			return result;
		}

		#endregion

		#region Initiallize Whirl
		void UpdateRoom()
		{
			//重连恢复
			ClientProto.SC_CMD_ROOM_ENTER_body body = LMMonoSingleton<LobbyManager>.GetInstance().GetRoomEnterBody();
			if (body == null)
				return;

			ClientProto.FixRoomInfo roomInfo = body.roomInfo;
			if (roomInfo == null)
			{
				Debug.LogError ("RoomInfo is null !!");
			}
			string str = roomInfo.fixRoomPrivate;
			if (str == null) {
				Debug.LogError ("fixRoomPrivate is null!!");
			}

			// The private room state is parsed from the fixRoomPrivate JSON string.
			RouletteProto.PveRoomRouletteInfo info = JsonUtility.FromJson<RouletteProto.PveRoomRouletteInfo>(str);

			if (IsFirst) {
				IsFirst = false;
				enSceneStatus state = LMMonoSingleton<GameManager>.GetInstance().IsLandscape() ? enSceneStatus.HorizontalScreen : enSceneStatus.VerticalScreen;
				// Room types 2, 3 and 4 select T24, T36 and T50. Any other value leaves
				// CurTableType unchanged and skips the whirl and chip setup.
				switch (roomInfo.roomtype) {
				case 2:
					mTextInfoScp.SetTitle(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_24));
					mWhirlMgScp.InitWhirl (enTableType.T24, state);
					mTableChipsScp.Init (enTableType.T24);
					CurTableType = enTableType.T24;
					break;
				case 3:
					mTextInfoScp.SetTitle(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_36));
					mWhirlMgScp.InitWhirl (enTableType.T36, state);
					mTableChipsScp.Init (enTableType.T36);
					CurTableType = enTableType.T36;
					break;
				case 4:
					mTextInfoScp.SetTitle(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_LOBBY_TABLE_TITLE_50));
					mWhirlMgScp.InitWhirl (enTableType.T50, state);
					mTableChipsScp.Init (enTableType.T50);
					CurTableType = enTableType.T50;
					break;
				default:
					break;
				}
			}
			if (info.gameStatus.gameStatus == enGameState.enGameState_noStart) {
				Debug.Log("<color=#00FF41FF>---------------------------- waite game -----------------</color>");
			}
			CurMinBlind = info.blindMin;
			CurMaxBlind = info.blindMax;
            // The room's minimum blind also becomes BaseOneChip.
            BaseOneChip = info.blindMin;
			CurAllBlind = info.blindShow;
			LogicSeq = info.gameStatus.logicSeq;
			CurPlayerInfo = info.gameStatus.nowPlayer;
			CurTotalJotten = info.gameStatus.nowPlayer.jetton;
			CurGameId = body.gameid;
			CurRoomId = body.roomid;
			CurConfirmBetChips = 0;
			CurUnConfirmChips = 0;
			CurWinLose = 0;
			BigballList = info.gameStatus.bigBallList;
			mDataBaseScp.SetData (UIGame7DataBase.enDataPageType.Statistic, BigballList);

			// Null bet lists are replaced with empty arrays, so the foreach loops below do not
			// throw.
			if (CurPlayerInfo.notSureBetList == null)
				CurPlayerInfo.notSureBetList = new RouletteProto.oneBet[0];
			if (CurPlayerInfo.confirmBetLists == null)
				CurPlayerInfo.confirmBetLists = new RouletteProto.oneBet[0];
			CurMinBlindForChips = -1;
			// Every bet dictionary and slot display is wiped before bets are re-added from the
			// server state, so nothing is counted twice. This also resets CurErrorOddsIndex to -1.
			ClearAllBetEvent ();
			mTableChipsScp.RemoveAllBlueImg ();
			mTableButtonsScp.Init(info.blindShow);

            mTextInfoScp.SetPeriodeText(info.gameStatus.gameUniqueId);
			// Every odds index whose value is at least 10 is added as an enOddsType to
			// CurTenWinType.
			for (int i = 0; i < info.odds.Length; i++) {
				if (info.odds [i] >= 10)
					CurTenWinType.Add ((enOddsType)i);
			}

			PayoutData payout;
			// Each payout row is {1, odds}, for example straight {1, 35} when odds[0] is 35. T50
			// zeroes red/black and dozen and fills head and the big/small even-odd rows. T24 fills
			// red/black, dozen and both even-odd rows. T36 zeroes head and both even-odd rows.
			payout= new PayoutData
			{
				straight = new float[] { 1, info.odds[0] },
				smallbig = new float[] { 1, info.odds[2] },
				evenodd = new float[] { 1, info.odds[3] },
			};

			if (CurTableType == enTableType.T50)
			{
				payout.redblack = new float[] { 1, 0 };
				payout.dozen = new float[] { 1, 0 };
				payout.head = new float[] {1, info.odds[6] };
				payout.evenoddbig = new float[] { 1, info.odds[7] };
				payout.evenoddsmall = new float[] { 1, info.odds[8] };
			}
			else
			{
				payout.redblack = new float[] { 1, info.odds[1] };
				payout.dozen = new float[] { 1, info.odds[4] };
				payout.head = new float[] { 1, 0 };
				if (CurTableType == enTableType.T24)
				{
					payout.evenoddbig = new float[] { 1, info.odds[7] };
					payout.evenoddsmall = new float[] { 1, info.odds[8] };
				}
				else
				{
					payout.evenoddbig = new float[] { 1, 0};
					payout.evenoddsmall = new float[] { 1, 0 };
				}
			}
			this.mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Payout, payout);
			CurODDS = info.odds;

			// The limits page is built only when both limit lists are present. Each row is {min,
			// max}, and rows the table type lacks are zero-filled float[2].
			if (info.blindMinLists != null && info.blindMaxLists != null) {
				PayoutData payout2 = new PayoutData {
					straight = new float[]{ info.blindMinLists [(int)enOddsType.enOdds_straightSingle], info.blindMaxLists [(int)enOddsType.enOdds_straightSingle] },
					smallbig = new float[]{ info.blindMinLists [(int)enOddsType.enOdds_smallBig], info.blindMaxLists [(int)enOddsType.enOdds_smallBig] },
					evenodd = new float[]{ info.blindMinLists [(int)enOddsType.enOdds_evenOdd], info.blindMaxLists [(int)enOddsType.enOdds_evenOdd] },
				};
				if (CurTableType == enTableType.T50) {
					payout2.redblack = new float[2];
					payout2.dozen = new float[2];
					payout2.head = new float[]{ info.blindMinLists [(int)enOddsType.enOdds_head], info.blindMaxLists [(int)enOddsType.enOdds_head] };
					payout2.evenoddbig = new float[]{ info.blindMinLists [(int)enOddsType.enOdds_bigEvenOdd], info.blindMaxLists [(int)enOddsType.enOdds_bigEvenOdd] };
					payout2.evenoddsmall = new float[]{ info.blindMinLists [(int)enOddsType.enOdds_smallEvenOdd], info.blindMaxLists [(int)enOddsType.enOdds_smallEvenOdd] };
				} else {
					payout2.redblack = new float[]{ info.blindMinLists [(int)enOddsType.enOdds_redBlack], info.blindMaxLists [(int)enOddsType.enOdds_redBlack] };
					payout2.dozen = new float[]{ info.blindMinLists [(int)enOddsType.enOdds_dozen], info.blindMaxLists [(int)enOddsType.enOdds_dozen] };
                    payout2.head = new float[2];
					if (CurTableType == enTableType.T24) {
						payout2.evenoddbig = new float[]{ info.blindMinLists [(int)enOddsType.enOdds_bigEvenOdd], info.blindMaxLists [(int)enOddsType.enOdds_bigEvenOdd] };
						payout2.evenoddsmall = new float[]{ info.blindMinLists [(int)enOddsType.enOdds_smallEvenOdd], info.blindMaxLists [(int)enOddsType.enOdds_smallEvenOdd] };
					} else {
						payout2.evenoddbig = new float[2];
						payout2.evenoddsmall = new float[2];
					}
				}
				this.mDataBaseScp.SetData(UIGame7DataBase.enDataPageType.Limit, payout2);
			}

			mDataBaseScp.OpenDefaultPage ();
			// These must be assigned before the bet loops below, because SaveBetDicFormOneBet
			// reads them for its range checks.
			CurAllMaxBlind = info.blindMaxLists;
			CurAllMinBlind = info.blindMinLists;

			foreach(RouletteProto.oneBet o in CurPlayerInfo.confirmBetLists)
			{
				CurConfirmBetChips += o.betCount;
				SaveBetDicFormOneBet (false, o);
			}

			// SaveBetDicFormOneBet(false, …) above also added the local player's confirmed bets
			// here. This clear discards them, so the server's all-player list becomes the only
			// source for the totals.
			mTotalCofmNumberDIc.Clear ();
			foreach (RouletteProto.oneBet o in info.gameStatus.allConfirmBetLists) {
				SaveTotalConfmFromOneBet (o);
			}

			// Pending bets are restored only while betting is open. In any other state they are
			// not shown.
			if (info.gameStatus.gameStatus == enGameState.enGameState_bet) {
				foreach (RouletteProto.oneBet o in CurPlayerInfo.notSureBetList) {
					CurUnConfirmChips += o.betCount;
					SaveBetDicFormOneBet (true, o);
				}
			}

			// For example, a jetton of 5000 with 400 pending gives CurTotalChips 400 and a
			// displayed balance of 4600.
			CurTotalChips = CurUnConfirmChips;
			CurTotalJotten -= CurUnConfirmChips;
			ResetPlayerInfoText (false);
			enGameState t = info.gameStatus.gameStatus;

			// In the result state, a stored result for this player is replayed through
			// ProcessGameRes, which sets the result state itself, and the method returns early.
			// Without a stored result the table is shown as dealing.
			if (info.gameStatus.gameStatus == enGameState.enGameState_result) {
				if (info.gameStatus.lastResult == null || info.gameStatus.lastResult.nowPlayer == null) {
					t = enGameState.enGameState_dealing;
				} else {
					
					ProcessGameRes (info.gameStatus.lastResult);
					m_LiveStream.PlayLive(info.gameStatus.vedioAddress, true);
					return;
				}
			}
			// The server's total and remaining times are passed in milliseconds, without
			// animation.
			SetGameStatus (t, info.gameStatus.curOpAllSce, info.gameStatus.curOpRemainSec, false);
			m_LiveStream.PlayLive(info.gameStatus.vedioAddress, true);
		}
		#endregion

		//BetProcess
		#region Input Chips Msg

		public void SetOneChips(long num)
		{
			// Zero or negative values are ignored, so the previous chip value stays in effect.
			if (num > 0) {
				Debug.LogError ("setOneChipS:" + num);
				CurOneChips = num;
			}
		}

		public void ShowTipsWithTime0()
		{
            // Shows the not-enough-chips art tip and plays the no-more-bets sound.
            mTableTipsScp.Show(mArtFontChipsBugouSpt);
            LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(RouletteSound.ROULETTE_NOMOREBET);
        }

		public void ShowTips(Sprite sprt, float showTime = 2)
		{
			mTableTipsScp.Show (sprt, showTime);
		}

		public void ShowTips(string name,float showTime = 2)
		{
			mTableTipsScp.Show (name, showTime);
		}

		void ShowTipsOutOfRange(int index)
		{
			// Maps the slot to its bet type. A straight-number slot (0-49) falls through to the
			// straight type, so it uses limit index 0. The localized template is then filled with
			// the minimum and maximum through GetKg.
			enOddsType type;
			TransformTypeFromIndexType (out type, index);

			string result = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_CONFIRM_ERROR);
			result = string.Format (result, UIGame7Config.GetKg (CurAllMinBlind [(int)type]),UIGame7Config.GetKg (CurAllMaxBlind [(int)type]));
			ShowTips (result);
		}

		#endregion

		#region Send Confirm Msg
		public void SendConfirmBet ()
		{
			// Sends sub-command 2 only while no limit error is recorded. Nothing changes locally
			// here; ProcessConfirmBet updates state. With an error recorded, the limits tip is
			// shown instead.
			if (CurErrorOddsIndex == -1) {
				RouletteProto.SC_SUBS_SEND_BET_CONFIRM s = new RouletteProto.SC_SUBS_SEND_BET_CONFIRM ();
				string data = JsonUtility.ToJson (s);
				__GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = CurGameId, subcmd = 2, data = data }));
			} else {
				string result2 = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_CONFIRM_ERROR);
				result2 = string.Format (result2, UIGame7Config.GetKg (CurAllMinBlind [CurErrorOddsIndex]), UIGame7Config.GetKg (CurAllMaxBlind [CurErrorOddsIndex]));
				ShowTips (result2);
			}
		}

		public void SendUndoBet()
		{
			// Sends sub-command 3 with an empty payload. ProcessUndoBet rebuilds the pending bets.
			RouletteProto.SC_SUBS_SEND_BET_UNDO s = new RouletteProto.SC_SUBS_SEND_BET_UNDO ();
			string data = JsonUtility.ToJson (s);
			__GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = CurGameId, subcmd = 3, data = data }));
		}

		public void Send2XBet()
		{
			// Every pending slot is checked at double its amount before sending. For example, with
			// limits 100-1000, a slot holding 600 would become 1200, so the tip shows and nothing
			// is sent.
			foreach (KeyValuePair<int,long> v in mUnConfirmNumberDic)
			{
				enOddsType temp_lb;
				TransformTypeFromIndexType (out temp_lb,v.Key);
				if (CurAllMinBlind [(int)temp_lb] > v.Value*2 || v.Value*2 > CurAllMaxBlind [(int)temp_lb])
				{
					ShowTipsOutOfRange (v.Key);
					return;
				}
			}

			RouletteProto.SC_SUBS_SEND_BET_2X S = new RouletteProto.SC_SUBS_SEND_BET_2X ();
			string data = JsonUtility.ToJson (S);
			__GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = CurGameId, subcmd = 6, data = data }));
		}

		public void SendClearBet()
		{
			// Sends sub-command 4. ProcessClearBet handles the outcome.
			RouletteProto.SC_SUBS_SEND_BET_CLEAR S = new RouletteProto.SC_SUBS_SEND_BET_CLEAR ();
			string data = JsonUtility.ToJson (S);
			__GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = CurGameId, subcmd = 4, data = data }));
		}

		public void SendSameBet()
		{
			// Sends sub-command 5. ProcessSameBet handles the outcome.
			RouletteProto.SC_SUBS_SEND_SAME_GAME S = new RouletteProto.SC_SUBS_SEND_SAME_GAME ();
			string data = JsonUtility.ToJson (S);
			__GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = CurGameId, subcmd = 5, data = data }));
		}

		#endregion

		#region Send Bet Msg
		public void SendExternClickBet(int index)
        {
            // The balance must cover every pending chip plus one more chip. For example, a balance
            // of 1000 with 800 pending and a chip of 500 gives -300, so a tip shows and nothing is
            // sent.
            if (CurTotalJotten - CurUnConfirmChips - CurOneChips < 0) {
				ShowTips (LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_CHIPS_NOTENOUGT), 2);
				return;
			}

			enOddsType type = enOddsType.enOdds_straightSingle;
			// Converts an outside-bet slot (60-80) into its bet type and bet start number.
			int startNum = TransformTypeFromIndexType (out type, index);
			
			long addValue = 0;
			if (mUnConfirmNumberDic.ContainsKey (index)) {
				addValue += mUnConfirmNumberDic [index];
			}
			if (mConfirmBeNumberDic.ContainsKey (index)) {
				addValue += mConfirmBeNumberDic [index];
			}
			// The limit check uses this slot's pending and confirmed amounts plus the new chip.
			// For example, 300 pending + 200 confirmed + 100 new = 600, checked against the type's
			// minimum and maximum.
			addValue = CurOneChips + addValue;

			if (CurAllMinBlind [(int)type] > addValue || addValue > CurAllMaxBlind [(int)type]) {
				ShowTipsOutOfRange (index);
				return;
			}

			RouletteProto.CS_SUBS_SEND_BET s = new RouletteProto.CS_SUBS_SEND_BET ()
            {
                betType = type,
				betStart = startNum,
				betCount = CurOneChips,
            };
			string data = JsonUtility.ToJson (s);
			__GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = CurGameId, subcmd = 1, data = data }));
		}


		public void SendNumberClickBet(int index)
        {
			Debug.LogError ("CurOneChipsNow:" + CurOneChips);
			// Same balance rule as SendExternClickBet.
			if (CurTotalJotten - CurUnConfirmChips-CurOneChips < 0 )
			{
                ShowTips(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_PROMPT_CHIPS_NOTENOUGT), 2);
				return;
			}

			// Maps the clicked number to a slot. On T50 the index is lowered by one and used as
			// the slot; on other tables the slot is index - 1. For example, on T36 a click of 5
			// uses slot 4 and sends betStart 5. On T50 a click of 5 uses slot 4 and sends 4, while
			// a click of 1 uses slot 0 and sends 50.
			if (CurTableType == enTableType.T50)
				index --;
			
			int realIndex = CurTableType == enTableType.T50 ? index : index-1;
			long addValue = 0;
			if (mUnConfirmNumberDic.ContainsKey (realIndex)) {
				addValue += mUnConfirmNumberDic [realIndex];
			}
			if (mConfirmBeNumberDic.ContainsKey (realIndex)) {
				addValue += mConfirmBeNumberDic [realIndex];
			}
			addValue = CurOneChips + addValue;
			// Straight bets use limit index 0.
			if (CurAllMinBlind [0] > addValue || addValue > CurAllMaxBlind [0]) {
				ShowTipsOutOfRange (realIndex);
				return;
			}

			if (index == 0 && CurTableType == enTableType.T50)
				index = 50;
			

            RouletteProto.CS_SUBS_SEND_BET s = new RouletteProto.CS_SUBS_SEND_BET ()
            {
                betType = enOddsType.enOdds_straightSingle,
				betStart = index,
				betCount = CurOneChips,
            };
			string data = JsonUtility.ToJson (s);
			__GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = CurGameId, subcmd = 1, data = data }));
		}


		#endregion

		#region History Detail
		public void SendHistoryDetail(int ball,string gameid,int id)
		{
			// The detail panel is opened before sending sub-command 15, so ProcessHistoryDetail
			// has a panel to fill when the reply arrives.
			mHistoryDetail.OpenDetail (ball,gameid);

			RouletteProto.CS_SUBS_QUERY_HISTORY_DETAIL r = new RouletteProto.CS_SUBS_QUERY_HISTORY_DETAIL ()
			{
				historyUniqueId = id,
			};
			string data = JsonUtility.ToJson (r);
			__GameNetManager.SendMsg(JsonUtility.ToJson(new ClientProto.CS_CMD_GAME_MESSAGE { cmd = (int)CmdType.CMD_GAME_MESSAGE, gameid = CurGameId, subcmd = 15, data = data }));
		}
		#endregion

		#region Game Status
		void SetGameStatus(enGameState state, int timeall = 0, int remain = 0,bool showAnim = true)
		{
			// The floating box is closed on every state change. Times arrive in milliseconds and
			// are integer-divided by 1000, so 15500 becomes 15 seconds.
			CloseFLoatBoxWillChipsPressUp ();
			switch (state) {
			case enGameState.enGameState_noStart:
				{	
					mTableChipsScp.TableTo3D (false, showAnim);
					mTableButtonsScp.ShowButtons (false);
					mTextInfoScp.CountForWaite (timeall/1000, remain/1000);
					SetTableBetStatus (false);
					HideResult ();
					mTableChipsScp.ShowTableMask ();
					break;
				}
			case enGameState.enGameState_bet:
				{	
					mTableChipsScp.TableTo3D (false, showAnim);
					mTableButtonsScp.ShowButtons (showAnim);
					mTextInfoScp.CountForStart (timeall/1000, remain/1000);
                    SetTableBetStatus(true);
                    HideResult ();
					mTableChipsScp.ShowTableMask ();
					break;
				}
			case enGameState.enGameState_waitDealing:
				{	
					mTableChipsScp.TableTo3D (true, showAnim);
					mTableButtonsScp.HideButtons (showAnim);
					mTextInfoScp.StopCount ();
					SetTableBetStatus (false);
					HideResult ();
					mTableChipsScp.HideTableMask ();
					break;
				}
			case enGameState.enGameState_dealing:
				{	
					// Dealing never animates the table or buttons, and it always shows the
					// start-dealing art and sound.
					mTableChipsScp.TableTo3D (true,false);
					mTableButtonsScp.HideButtons (false);
					mTextInfoScp.StartDealing ();
					SetTableBetStatus (false);
					HideResult ();
					mTableChipsScp.HideTableMask ();
					ShowTips (mArtFontStartdealingSpt, 2);
					LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(RouletteSound.ROULETTE_STARTDEALING);
					break;
				}
			case enGameState.enGameState_result:
				{	
					// The result state does not hide the result panel, unlike every other state,
					// because the panel is showing the result.
					mTableChipsScp.TableTo3D (true, showAnim);
					mTableButtonsScp.HideButtons (showAnim);
					mTextInfoScp.HideForResult ();
					SetTableBetStatus (false);
					mTableChipsScp.HideTableMask ();
					break;
				}
			default:
				Debug.LogError ("Error game status.");
				break;
			}
		}

		void SetTableBetStatus (bool status)
		{
			// When betting opens, the buttons are chosen by what the player holds: pending bets
			// give the mid buttons, confirmed bets only give the end buttons, and no bets give the
			// start buttons. When betting closes, the end buttons always show.
			if (status) {
				if (CurUnConfirmChips != 0)
					mTableButtonsScp.SetMidBetButtonShow ();
				else if (CurConfirmBetChips != 0)
					mTableButtonsScp.SetEndBetButtonShow ();
				else
					mTableButtonsScp.SetStartBetButtonShow ();
				mTableChipsScp.StartBet ();
			} else {
				mTableButtonsScp.SetEndBetButtonShow ();
				mTableChipsScp.StopBet ();
			}
		}

		void HideResult()
		{
			this.mResultScp.Hide ();
		}

		void ResetPlayerInfoText(bool isAnimation = true, float animationTime = 0)
		{
			print ("<color=#FF0D0DFF>开始动画</color>");
			// Running text tweens are stopped before all player figures are pushed again, with
			// optional animation.
			mTextInfoScp.StopTween ();
			mTextInfoScp.SetPlayerInfoText (CurPlayerInfo.playerNickName,CurTotalJotten,isAnimation,animationTime);
			mTextInfoScp.SetTotalBetText (CurUnConfirmChips,isAnimation,animationTime);
			mTextInfoScp.SetConfirmBetText (CurConfirmBetChips,isAnimation,animationTime);
			mTextInfoScp.SetLimitText (CurMinBlind,CurMaxBlind);
			mTextInfoScp.SetWinLose (CurWinLose);
		}

		/// <summary>
		/// Clears only the pending bets. Confirmed bets and totals stay.
		/// </summary>
		void ResetConfirmBet()
		{
			ClearUnConfirmBet ();
		}

		void ClearAllBetEvent()
		{
			// Stops any highlight run, then zeroes the display of every slot that appears in any
			// of the three dictionaries.
			if (ShanshuoCor != null) {
				StopCoroutine (ShanshuoCor);
				ShanshuoCor = null;
			}
			mTableChipsScp.RemoveHighLight (); 

			foreach (KeyValuePair<int,long> v in mUnConfirmNumberDic) {
				mTableChipsScp.SetOneBet (v.Key, 0, 0, 0);
				// Removing pending keys from the confirmed dictionary means the second loop skips
				// slots that were already reset.
				mConfirmBeNumberDic.Remove (v.Key);
			}

			foreach (KeyValuePair<int,long> v in mConfirmBeNumberDic) {
				mTableChipsScp.SetOneBet (v.Key, 0, 0, 0);
			}

			foreach (KeyValuePair<int,long> v in mTotalCofmNumberDIc) {
				mTableChipsScp.SetOneBet (v.Key, 0, 0, 0);
			}

			mUnConfirmNumberDic.Clear ();
			mConfirmBeNumberDic.Clear ();
			mTotalCofmNumberDIc.Clear ();
			mWinGameBetDIc.Clear ();
			CurUnConfirmChips = 0;
			CurConfirmBetChips = 0;
			CurTotalChips = 0;
			// Besides the dictionaries, the chip totals and the limit-error marker are reset.
			CurErrorOddsIndex = -1;
		}

		void ClearUnConfirmBet()
		{
			// A pending slot that also holds a confirmed amount is redrawn with that amount in the
			// fourth argument. Any other pending slot is zeroed.
			foreach (KeyValuePair<int,long> v in mUnConfirmNumberDic) {
				if (mConfirmBeNumberDic.ContainsKey (v.Key)) {
					mTableChipsScp.SetOneBet (v.Key, -1, 0, mConfirmBeNumberDic [v.Key]);
				} else {
					mTableChipsScp.SetOneBet (v.Key, 0, 0, 0);
				}
			}
			// The result is clamped at zero. For example, a total of 300 with 500 pending gives
			// -200, which becomes 0.
			CurTotalChips -= CurUnConfirmChips;
			CurTotalChips = CurTotalChips < 0 ? 0 : CurTotalChips;
			mUnConfirmNumberDic.Clear ();
			CurUnConfirmChips = 0;
			// The balance returns to the chair's jetton, which ProcessBet and ProcessConfirmBet
			// keep up to date.
			CurTotalJotten = CurPlayerInfo.jetton;
			CurErrorOddsIndex = -1;
		}

		void SaveBetDicFormOneBet(bool isUnConfirm, RouletteProto.oneBet p)
		{
			// Adds the bet's count to its slot in the pending or the confirmed dictionary. A
			// confirmed bet is also added to the all-player totals.
			Dictionary<int, long> temp_dic = isUnConfirm ? mUnConfirmNumberDic : mConfirmBeNumberDic;

			int index = TransformBetTypeIndex ((enOddsType)p.betType, p.betStart);
			if (index != -1) {
				if (temp_dic.ContainsKey (index)) {
					temp_dic [index]+= p.betCount;
				} else {
					temp_dic.Add (index, p.betCount);
				}
			}
			if(!isUnConfirm)
				SaveTotalConfmFromOneBet (p);
			bool b = true;
			// The limit check uses the slot's pending plus confirmed amount. For example, with
			// limits 100-5000 and 300 pending, the bet is in range, so CurErrorOddsIndex goes back
			// to -1 and b is false. Otherwise the type index stays recorded, and the pending slot
			// is drawn with the b flag set.
			CurErrorOddsIndex = p.betType;
			long temp = 0;
			if (mUnConfirmNumberDic.ContainsKey (index)) {
				temp +=mUnConfirmNumberDic [index];
			}
			if (mConfirmBeNumberDic.ContainsKey (index)) {
				temp +=mConfirmBeNumberDic [index];
			}
			if (CurAllMinBlind [p.betType] <= temp && temp <= CurAllMaxBlind [p.betType]) {
				b = false;
				CurErrorOddsIndex = -1;
			}
			if(isUnConfirm)
				mTableChipsScp.SetOneBet (index, -1, mUnConfirmNumberDic [index], -1,b);
			else
				mTableChipsScp.SetOneBet (index, mTotalCofmNumberDIc [index], -1, mConfirmBeNumberDic [index],false);
		}

		void SaveTotalConfmFromOneBet( RouletteProto.oneBet p)
		{
			// Adds the bet to the all-player total for its slot and redraws that slot with the new
			// total.
			int index = TransformBetTypeIndex ((enOddsType)p.betType, p.betStart);
			if (mTotalCofmNumberDIc.ContainsKey (index)) {
				mTotalCofmNumberDIc [index]+= p.betCount;
			} else {
				mTotalCofmNumberDIc.Add (index, p.betCount);
			}
			mTableChipsScp.SetOneBet (index, mTotalCofmNumberDIc[index], -1,-1,false);
		}

		int TransformBetTypeIndex(enOddsType type, int num)
		{
			// Converts a bet type and number into a table slot. Straight numbers map to 0-49,
			// where T50 maps 50 to 0 and other tables use number - 1. Red/black map to 60/61,
			// small/big to 62/63, even/odd to 64/65, 2-to-1 to 66-68, big even/odd to 69/70, small
			// even/odd to 71/72, head to 73-77 and dozen to 78-80. The method returns -1 when no
			// slot applies.
			int currentIndex = -1;
			int tableIndex = -1;
			switch (type){
				case enOddsType.enOdds_straightSingle:{
					currentIndex = num;
					if(CurTableType == enTableType.T50)
					{
						currentIndex = (num==50 ? 0 : num);
					}
					else
					{
						currentIndex = num - 1;
					}
					break;
				}
				case enOddsType.enOdds_redBlack:{
					// A number whose colour is neither red nor black gets no slot.
					Color c = UIGame7Config.GetNumberColor (CurTableType, num);
					if(c==Color.red)
					{
						currentIndex = 60;
					}
					else if(c==Color.black)
					{
						currentIndex = 61;
					}
					break;
				} 
				case enOddsType.enOdds_smallBig:{
					int number = UIGame7Config.GetTableMidNum (CurTableType);
					// If GetTableMidNum returns 0 or less, small/big bets get no slot.
					if (number > 0) {
						if (num <= number) {
							currentIndex = 62;
						} else {
							currentIndex = 63;
						}
					}
					break;
				}
				case enOddsType.enOdds_evenOdd:{
					if (num % 2 == 0) {
						currentIndex = 64;
					} else {
						currentIndex = 65;
					}
					break;
				}
				case enOddsType.enOdds_dozen:{
					tableIndex = UIGame7Config.GetDozenOrHeadIndex (CurTableType, num);
					if (tableIndex == -1)
						break;
					currentIndex = 78 + tableIndex;
					break;
				}
				case enOddsType.enOdds_2to1:{
					tableIndex = UIGame7Config.Get2To1Index (CurTableType, num);
					if (tableIndex == -1)
						break;
					currentIndex = 66 + tableIndex;
					break;
				}
				case enOddsType.enOdds_head:{
					tableIndex = UIGame7Config.GetDozenOrHeadIndex (CurTableType, num);
					if (tableIndex == -1)
						break;
					currentIndex = 73 + tableIndex;
					break;
				}
				case enOddsType.enOdds_bigEvenOdd:{
					if (num % 2 == 0) {
						currentIndex = 69;
					} else {
						currentIndex = 70;
					}
					break;
				}
				case enOddsType.enOdds_smallEvenOdd:{
					if (num % 2 == 0) {
						currentIndex = 71;
					} else {
						currentIndex = 72;
					}
					break;
				}
				default:
					break;
			}
			return currentIndex;
		}

		/// <summary>
		/// Transforms a table index into its odds type and bet start number.
		/// </summary>
		/// <returns>The bet start number.</returns>
		/// <param name="type">The odds type of the index.</param>
		/// <param name="startnum">The table index, between 60-80.</param>
		int TransformTypeFromIndexType(out enOddsType type, int startnum)
		{
			// Any index that has no case here, such as a straight slot 0-49, returns the straight
			// type with start number 0.
			int num = 0;
			type = enOddsType.enOdds_straightSingle;
			switch (startnum) {
			case 60:
				num = UIGame7Config.BET_START_RED;
				type = enOddsType.enOdds_redBlack;
				break;
			case 61:
				num = UIGame7Config.BET_START_BLACK;
				type = enOddsType.enOdds_redBlack;
				break;
			case 62:
				num = UIGame7Config.BET_START_SMALL;
				type = enOddsType.enOdds_smallBig;
				break;
			case 63:
				num = CurTableType == enTableType.T50 ? UIGame7Config.BET_START_BIG_50 : UIGame7Config.BET_START_BIG_2436;
				type = enOddsType.enOdds_smallBig;
				break;
			case 64:
				num = UIGame7Config.BET_START_EVEN;
				type = enOddsType.enOdds_evenOdd;
				break;
			case 65:
				num = UIGame7Config.BET_START_ODD;
				type = enOddsType.enOdds_evenOdd;
				break;
			case 66:
				num = UIGame7Config.BET_START_TWOTOONE1;
				type = enOddsType.enOdds_2to1;
				break;
			case 67:
				num = UIGame7Config.BET_START_TWOTOONE2;
				type = enOddsType.enOdds_2to1;
				break;
			case 68:
				num = UIGame7Config.BET_START_TWOTOONE3;
				type = enOddsType.enOdds_2to1;
				break;
			case 69:
				num = CurTableType == enTableType.T50 ? UIGame7Config.BET_START_BIGEVEN_50 : UIGame7Config.BET_START_BIGEVEN_2436;
				type = enOddsType.enOdds_bigEvenOdd;
				break;
			case 70:
				num = CurTableType == enTableType.T50 ? UIGame7Config.BET_START_BIGODD_50 : UIGame7Config.BET_START_BIGODD_2436;
				type = enOddsType.enOdds_bigEvenOdd;
				break;
			case 71:
				num = UIGame7Config.BET_START_SMALLEVEN;
				type = enOddsType.enOdds_smallEvenOdd;
				break;
			case 72:
				num = UIGame7Config.BET_START_SMALLODD;
				type = enOddsType.enOdds_smallEvenOdd;
				break;
			case 73:
				num = UIGame7Config.BET_START_HEAD0;
				type = enOddsType.enOdds_head;
				break;
			case 74:
				num = UIGame7Config.BET_START_HEAD1;
				type = enOddsType.enOdds_head;
				break;
			case 75:
				num = UIGame7Config.BET_START_HEAD2;
				type = enOddsType.enOdds_head;
				break;
			case 76:
				num = UIGame7Config.BET_START_HEAD3;
				type = enOddsType.enOdds_head;
				break;
			case 77:
				num = UIGame7Config.BET_START_HEAD4;
				type = enOddsType.enOdds_head;
				break;
			case 78:
				num = UIGame7Config.BET_START_FIRSTTWELVE;
				type = enOddsType.enOdds_dozen;
				break;
			case 79:
				num = UIGame7Config.BET_START_SECONDTWELVE;
				type = enOddsType.enOdds_dozen;
				break;
			case 80:
				num = UIGame7Config.BET_START_THIRDTWELVE;
				type = enOddsType.enOdds_dozen;
				break;
			}
			return num;
		}

		public void AddXiahuaxian ( Text _Text )
		{
			// Turns off best-fit, then lowers the font size one step at a time until the preferred
			// width fits the rect's width. The child "image_underline" is then sized to that width
			// with a height of 1. Any exception, such as a missing child, is only logged.
			try
			{
				_Text.resizeTextForBestFit = false;
				float _width = _Text.rectTransform.sizeDelta.x;
				float preferWidth = _Text.preferredWidth;
				while (_width < preferWidth) {
					_Text.fontSize--;
					preferWidth = _Text.preferredWidth;
				}
				RectTransform _line = _Text.transform.Find ("image_underline") as RectTransform;
				_line.sizeDelta = new Vector2 (preferWidth,1);
			}
			catch (Exception e) 
			{
				Debug.LogError ("add underline error.\n" + e.Message);
			}
		}

		IEnumerator SetHightLight(int ball)
		{
			// A ball above the table's maximum index highlights nothing. Otherwise the number's
			// slot is highlighted, with T50's 50 mapped to slot 0, followed by each outside-bet
			// slot the ball wins, with short waits between them. Each highlighted slot is also
			// recorded in mWinGameBetDIc.
			if (ball > UIGame7Config.GetMaxIndex (CurTableType)) {
				yield return null;
			} else {
				if (CurTableType == enTableType.T50 && ball == 50)
					ball = 0;
				mTableChipsScp.SetValueHighLight (CurTableType == enTableType.T50 ? ball : ball - 1);
				yield return new WaitForSeconds (0.1f);
				mWinGameBetDIc.Add (CurTableType == enTableType.T50 ? ball : ball - 1);
				int index = 0;
				if (CurTableType != enTableType.T50) {
					Color c = UIGame7Config.GetNumberColor (CurTableType, ball);
					// Red/black highlighting applies only to T24 and T36, and any non-black colour
					// counts as red.
					index = c == Color.black ? 61 : 60;
					mTableChipsScp.SetValueHighLight (index);
					mWinGameBetDIc.Add (index);
					yield return new WaitForSeconds (0);
				}
				index = ball <= UIGame7Config.GetTableMidNum (CurTableType) ? 62 : 63;
				mTableChipsScp.SetValueHighLight (index);
				mWinGameBetDIc.Add (index);
				yield return new WaitForSeconds (0.1f);

				index = ball % 2 == 0 ? 64 : 65;
				mTableChipsScp.SetValueHighLight (index);
				mWinGameBetDIc.Add (index);
				yield return new WaitForSeconds (0);

				if (CurTableType != enTableType.T50) {
					index = 66 + UIGame7Config.Get2To1Index (CurTableType, ball);
					mTableChipsScp.SetValueHighLight (index);
					mWinGameBetDIc.Add (index);
					yield return new WaitForSeconds (0);
				} else {
					int a = ball == 50 ? 0 : ball;
					// On T50 the head slot is 73 plus the tens digit. For example, ball 23 gives
					// 73 + 2 = 75.
					index = 73 + a / 10;
					mTableChipsScp.SetValueHighLight (index);
					mWinGameBetDIc.Add (index);
					yield return new WaitForSeconds (0);
				}

				// Only T36 highlights a dozen. The other tables instead highlight big or small
				// even/odd, choosing big when the ball is above GetTableMidNum.
				if (CurTableType == enTableType.T36) {
					index = 78 + UIGame7Config.GetDozenOrHeadIndex (CurTableType, ball);
					mTableChipsScp.SetValueHighLight (index);
					mWinGameBetDIc.Add (index);
					yield return new WaitForSeconds (0.1f);
				}
				if (CurTableType != enTableType.T36) {
					if (ball > UIGame7Config.GetTableMidNum (CurTableType)) {
						index = ball % 2 == 0 ? 69 : 70;
						mTableChipsScp.SetValueHighLight (index);
						mWinGameBetDIc.Add (index);
						yield return new WaitForSeconds (0);
					} else {
						index = ball % 2 == 0 ? 71 : 72;
						mTableChipsScp.SetValueHighLight (index);
						mWinGameBetDIc.Add (index);
						yield return new WaitForSeconds (0);
					}
				}
			}
			// Clearing the handle when the run ends lets later callers see that no highlight
			// coroutine is running.
			ShanshuoCor = null;
		}


		#endregion


		void OnDestroy()
		{
			// Unregisters only when a notifier instance already exists, then drops the references
			// to components and collections.
			if(LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
			{
				LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEvent(EventType.GameRoomBroadCast, HandleGameMessageEvent);
				LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEvent(EventType.GameRoomRevert, HandleRoomRevertEvent);
			}
			_instance = null;
			mTextInfoScp = null;
			mDataBaseScp = null;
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
			mWinGameBetDIc = null;
			mHistoryDetail = null;
			ShanshuoCor = null;
			mArtFontBetConfirmSpt = null;
			mArtFontChipsBugouSpt = null;
			m_LiveStream = null;
		}

        #region Leave
        void HandleLeaveRequest()
        {
            // Records where to go next and which game to return to, shows the waiting UI, and
            // sends the back-to-lobby command with cmd 32. ProcessLeaveGame handles the
            // sub-command 12 broadcast.
            LMMonoSingleton<GameManager>.GetInstance().SetNextFunc(enFunc.enFunc_NumbergamePage);
            LMMonoSingleton<LobbyManager>.GetInstance().setCurrentGame(CurGameId);
            UIManager.OpenUI(UIManager.WaitingUI, false);
            string data = JsonUtility.ToJson(new ClientProto.CS_CMD_ROOM_BACKLOBBY
            {
                cmd = 32,
            });
            __GameNetManager.SendMsg(data);
        }

        public void SendLeaveRequest()
        {
            // Opens the same leave-confirmation box as the Escape key.
            mBoxInfoScp.OpenBox(
                LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_BOX_TITLE_LEAVE),
                LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME7_BOX_CONTENT_LEAVE), HandleLeaveRequest
                );
        }
		#endregion

		#region Send Data Request Msg
		//The data about payout will get attention.
		public void HandlePayoutClick()
		{
			bool showFlag = false;
			print ("send data request about payout");
			// Shows the payout page for the current orientation, and highlights its button only
			// when the page opened.
			showFlag = mDataBaseScp.ShowDataPage (UIGame7DataBase.enDataPageType.Payout, mWhirlMgScp.GetCurScenceStatus () == enSceneStatus.VerticalScreen);
			mTableButtonsScp.ShowDataClickImg (showFlag ? "赔率" : string.Empty);
		}

		//The data about limit will get attention.
		public void HandleLimitClick()
		{
			bool showFlag = false;
			print ("send data request about limit");
			// Shows the limits page for the current orientation, and highlights its button only
			// when the page opened.
			showFlag = mDataBaseScp.ShowDataPage (UIGame7DataBase.enDataPageType.Limit, mWhirlMgScp.GetCurScenceStatus () == enSceneStatus.VerticalScreen);
			mTableButtonsScp.ShowDataClickImg (showFlag ? "限制" : string.Empty);
		}
		#endregion

		#region Live Stream UI Event

		internal void OpenFLoatBoxWillChipsPressDown(int value , bool isSingle , bool isLeft , Vector3 origin)
		{
			// Does nothing when no floating box is assigned. For an outside bet, the value is
			// offset by 60 to its slot, so value 2 becomes slot 62 and the box shows small/big
			// limits and odds. Otherwise the straight-bet limits and odds at index 0 are used, and
			// the odds stay -1 when CurODDS is null.
			if(m_FloatingBox)
			{
				long minValue = 0;
				long maxValue = 0;
				float Odds = -1;
                if (isSingle) {
					value += 60;
					enOddsType temp_lb;
					int realIndex = TransformTypeFromIndexType (out temp_lb,value);
					minValue = CurAllMinBlind [(int)temp_lb];
					maxValue = CurAllMaxBlind [(int)temp_lb];
					if(CurODDS != null)
						Odds = CurODDS[(int)temp_lb];
				} else {
					minValue = CurAllMinBlind [0];
					maxValue = CurAllMaxBlind [0];
					if(CurODDS != null)
						Odds = CurODDS[0];
				}
				m_FloatingBox.Show (origin,minValue,maxValue,Odds,isLeft);
			}
		}

		internal void CloseFLoatBoxWillChipsPressUp()
		{
			// Also called from SetGameStatus, so the box closes on every state change.
			if (m_FloatingBox) 
			{
				m_FloatingBox.Close ();
			}
		}

		#endregion
    }
}
