/*
 * Runs the main screen of game 17 as a Unity component. MyStart wires the button, reel and jackpot
 * child scripts, subscribes to server game messages and app focus changes, and starts the
 * background music; ReleaseAll undoes those subscriptions. Player actions are serialized to JSON
 * and sent through JokerPokerHandle.Send, and each of those sends is followed by a
 * command-sequence increment. Incoming GameOptMessage objects are dropped when their logic
 * sequence repeats, and the rest go to DealGameMessage. Server results drive the reel scripts,
 * which call back into this class through the events hooked in MyStart, while Update polls shared
 * timers to fire the next auto or free spin and to refresh the jackpot pool.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Text;
using DG.Tweening;

namespace Game17New
{
	internal sealed partial class UIGame17NewRoot : MonoBehaviour
	{

		//RULE , ok
		internal void OnClickRule() 
		{
			// The first call creates the rule page through UIManager and caches it in m_RuleRoot,
			// so later clicks only reactivate the same object.
			if (null != m_RuleRoot) {
				m_RuleRoot.SetActive (true);
			} else {
				m_RuleRoot = UIManager.OpenUI (UIManager.Game17RuleUI, false);
			}
		}

		/// <summary>
		/// Uses the same open-or-reactivate logic as OnClickRule and shares the cached m_RuleRoot
		/// with it, so either entry point reuses a page opened by the other.
		/// </summary>
		internal void OpenRulePage()
		{
			if (null != m_RuleRoot) {
				m_RuleRoot.SetActive (true);
			} else {
				m_RuleRoot = UIManager.OpenUI (UIManager.Game17RuleUI, false);
			}
		}

		/// <summary>
		/// Set by OnSmallGameStart only when the message is not a restore, so a restored scene
		/// keeps the timestamp of the last live spin.
		/// </summary>
		internal long LastServerTimestamp
		{
			get {
				return _lLastServerTimestamp;
			}
		}

		// Use this for initialization
		internal void MyStart ()
		{
			// Each JokerPokerHandle.Send call in this class passes GameId as its first argument,
			// so this must be assigned before any request is sent.
			GameId = "17";
			// ReleaseAll calls UnInit with the same LocManager_FIVEDRAGONNEW type, so the two type
			// arguments must stay in step.
			LMMonoSingleton<LocManager>.GetInstance ().Init<LocManager_FIVEDRAGONNEW> ();

			LMMonoSingleton<GameManager>.GetInstance ().SavePrvFuncEnum_Num (((int)UtilityDefine.EnGameListId.FiveDragonNew).ToString ());
			LMMonoSingleton<SoundManager>.GetInstance ().LoadSounds (SoundDefine.SoundType.BG, typeof(FiveDragonNewSoundID));
			LMMonoSingleton<SoundManager>.GetInstance ().PlayBGM<FiveDragonNewSoundID> (FiveDragonNewSoundID.FIVEDRAGON_BG_DRAGON, true);


			//init Knick param as false
			_bKnickFromServerForGetoutAfterScroll = false;

			m_GameButtonScp.MyStart ();
			// The button script reports auto checks, turbo clicks and auto selection back through
			// these delegates, which makes this class the owner of spin logic.
			m_GameButtonScp.onAutoClickCheck = IsAutoClickCheck;
			m_GameButtonScp.onTurboClick = OnClickDoubleBetBtn;
			m_GameButtonScp.onAutoSelectClick = StartAutoPlay;
			m_ScrollWhirlScp.MyStart ();
			m_ScrollWhirlScpV.MyStart ();
			m_JackpotScp.MyStart ();

			// Every handler added in this block is removed in ReleaseAll; adding one here without
			// the matching removal would leave the reel script holding a reference to this
			// component after release.
			if (null != m_ScrollWhirlScp) {
				m_ScrollWhirlScp.onScrollStatusChangeEvent += OnScrollStateChanged;
				m_ScrollWhirlScp.onScrollWinEvent += ShowCommonWinScore;
				m_ScrollWhirlScp.onRedBagFlyEvent += ShowRedBagFly;
				m_ScrollWhirlScp.onPlayRechargedEvent += ShowRechargedFly;
				m_ScrollWhirlScp.onPlayScrollAniEvent += PlayPersistentScrollAnimation;
				m_ScrollWhirlScp.onPlaySound += PlaySound;
				m_ScrollWhirlScp.onPlayLianhuaEvent += PlayLianhua;
				m_ScrollWhirlScp.onSetLianhuaValueEvent += ShowLianhuaChar;
				m_ScrollWhirlScp.onStopFrameAniEvent += StopFrameAni;
			}
			if(null!=m_ScrollWhirlScpV)
				m_ScrollWhirlScpV.onPlayScrollAniEvent += PlayPersistentScrollAnimationV;

			LMMonoSingleton<LobbyManager>.GetInstance ().GetCachedGameMessages ().Clear ();
			//添加对服务器发来的各种消息的侦听
			LMMonoSingleton<GlobalEventNotify>.GetInstance ().AddEvent (EventType.Dragon5GameMessage, OnRecvServerSendingNetworkMessage);
			LMMonoSingleton<GlobalEventNotify>.GetInstance ().AddEvent (EventType.AppOnFocusChange, OneventAppOnFocusChange);

			ReloadGameInfo ();
			SubUpdateMoneyListener ();

			// Starts the history panel empty; OnSmallGameStart fills it with per-line win details
			// after each result.
			m_GameTextScp.SetHistoryText("");
			if(null!=m_WhrilScp)
				m_WhrilScp.AddReconnectLinsterner (OnReconnect);
		}

		/// <summary>
		/// Per-line bet multiplied by line count, for example a bet of 2 on 9 lines gives 18; it
		/// returns the same value as TotalBetScore.
		/// </summary>
		internal float TotalBet
		{
			get{
				return _iBetCount * _iLineCount;
			}
		}

		/// <summary>
		/// Sets the static instance read by Instance and Current; ReleaseAll sets it back to null.
		/// </summary>
		void Awake()
		{
			_instance = this;
		}

		/// <summary>
		/// Only written through the private setter; after each request sent through
		/// JokerPokerHandle, IncreaseCmdSequence advances it by one.
		/// </summary>
		internal int CmdSequence
		{
			private set{
				_iCmdSeq = value;
			}
			get{
				return _iCmdSeq;
			}
		}

		internal string GameRoomKey
		{
			get{
				return _sGameRoomKey;
			}
		}

		internal void ResetBet()
		{
			SetBetIndex (0);
			m_GameButtonScp.EnableBetButtons ();
			// Unlike ChangeBet, which passes _bIsMyPlayNow, this uses IsInCommonGame as the first
			// RefreshButtons argument.
			bool canAuto = IsInCommonGame ();
			m_GameButtonScp.RefreshButtons(canAuto, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
		}

		void ChangeBet(int iBetIndex)
		{
			SetBetIndex (iBetIndex);
			RefreshBet (true);
			m_GameButtonScp.RefreshButtons(_bIsMyPlayNow, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
		}

		/// <summary>
		/// Clears the lobby's current game before the back-lobby request goes out. The request goes
		/// through __GameNetManager.SendMsg rather than JokerPokerHandle, so it carries no GameId
		/// and does not advance CmdSequence.
		/// </summary>
		internal void BackToLobby()
		{
			LMMonoSingleton<LobbyManager>.GetInstance ().setCurrentGame (null);
			ClientProto.CS_CMD_ROOM_BACKLOBBY csData = new ClientProto.CS_CMD_ROOM_BACKLOBBY ();
			csData.cmd = 32;
			string jsonStringFormat = JsonUtility.ToJson (csData);
			__GameNetManager.SendMsg (jsonStringFormat);
		}

		internal float TotalBetScore
		{
			get
			{
				return _iBetCount * _iLineCount;
			}
		}

		internal float BetCount
		{
			get{
				return _iBetCount;
			}
		}

		/// <summary>
		/// Instance and Current both return the same field; each is null before Awake runs and
		/// after ReleaseAll.
		/// </summary>
		internal static UIGame17NewRoot Instance
		{
			get{
				return _instance;
			}
		}

		internal static UIGame17NewRoot Current
		{
			get{
				return _instance;
			}
		}

		/// <summary>
		/// IsOpenGamble and OpenGamble read the same flag, which is copied from the server in
		/// OnTurnOverDragonResult and OnSmallGameStart.
		/// </summary>
		internal bool IsOpenGamble
		{
			get{
				return _bOpenGamble;
			}
		}

		internal bool OpenGamble
		{
			get{
				return _bOpenGamble;
			}
		}

		internal PlayerState CurPlayerStatus
		{
			get{
				return _curPlayerStatus;
			}
		}

		/// <summary>
		/// Each of the two frame-animation scripts is null-checked on its own, so either one may be
		/// absent.
		/// </summary>
		void ClearFrameAni()
		{
			if (null != m_FrameAniScp) {
				m_FrameAniScp.ClearAni();
			}
			if (null != m_FrameAniScpV) {
				m_FrameAniScpV.ClearAni();
			}
		}

		/// <summary>
		/// Stops any running instance before starting a new one, so at most one trigger coroutine
		/// tracked by this handle runs at a time; the same restart pattern is used for the jackpot
		/// trigger, jackpot win, free-game win and gamble leave coroutines.
		/// </summary>
		void StartFreeGameTrigger(bool bResetLogic)
		{
			if(_freeGameTriggerCor!=null)
				StopCoroutine (_freeGameTriggerCor);
			_freeGameTriggerCor = StartCoroutine (freeGameTriggerCor (bResetLogic));
		}

		void StartJackpotTrigger(bool bResetLogic)
		{
			if(_jackpotTriggerCor!=null)
				StopCoroutine (_jackpotTriggerCor);
			_jackpotTriggerCor = StartCoroutine (jackpotTriggerCor (bResetLogic));
		}

		void ShowJackpotWin(long lTotalWin, long lJackpotScore)
		{
			if(_jackpotWinCor!=null)
				StopCoroutine (_jackpotWinCor);
			_jackpotWinCor = StartCoroutine (jackpotWinCor (lTotalWin, lJackpotScore));
		}

		/// <summary>
		/// A '+' selects the plus sprite, 'x' or 'X' selects the multiply sprite, and any other
		/// character hides both images. The value reaches SetIconFlowWin in every case; for
		/// example, OnSmallGameStart passes RedEnvelopeTimes 3 with '+'.
		/// </summary>
		internal void ShowLianhuaChar(int iValue, char cOperator)
		{
			Sprite charSprite = null;
			if (cOperator == '+') {
				charSprite = m_PlusSpt;
			} else if (cOperator == 'x' || cOperator == 'X') {
				charSprite = m_MultSpt;
			}

			if (null != charSprite) {
				if (null != m_LianhuaChar) {
					m_LianhuaChar.gameObject.SetActive (true);
					m_LianhuaChar.sprite = charSprite;
				}
				if (null != m_LianhuaCharV) {
					m_LianhuaCharV.gameObject.SetActive (true);
					m_LianhuaCharV.sprite = charSprite;
				}
			} else {
				if (null != m_LianhuaChar) {
					m_LianhuaChar.gameObject.SetActive (false);
				}
				if (null != m_LianhuaCharV) {
					m_LianhuaCharV.gameObject.SetActive (false);
				}
			}
			m_GameTextScp.SetIconFlowWin(iValue);
		}

		void RestoreTurnOverDragonScene(string jsonScene)
		{
			// Stores the scene total win but resets the displayed total to 0. Each turned-over
			// entry is passed together with the array length as its count, and a null haveTurnOver
			// array skips the loop.
			Dragons5Proto.TurnOverDragon_Scene scene = JsonUtility.FromJson<Dragons5Proto.TurnOverDragon_Scene> (jsonScene);
			_lCurTotalWin = scene.totalWin;
			m_GameTextScp.SetTotalWin(0L);
			if (null != scene.haveTurnOver) {
				for (int i = 0; i < scene.haveTurnOver.Length; i++) {
					m_JackpotScp.SetTurnOverDragon (scene.haveTurnOver[i].posX, scene.haveTurnOver.Length, scene.haveTurnOver[i].Dragon);
				}
			}
		}

		void RestoreFreeGameScene(string jsonScene)
		{
			Dragons5Proto.FreeGame_Scene scene = JsonUtility.FromJson<Dragons5Proto.FreeGame_Scene> (jsonScene);
			_lCurTotalWin = scene.totalWin;
			_lFreeGameTotalWin = scene.totalWin;
			m_GameTextScp.SetFreeTimes(scene.curFreeTimes, scene.TotalFreeTimes);
			m_GameTextScp.SetRemainingSelectTimes(scene.rmaindSelectDragonTimes);
			// Remaining free spins are total minus used, for example 10 total and 4 used leaves 6.
			// The check below is true once used reaches or passes total, which returns the state
			// to the common game.
			_iFreeTimes = scene.TotalFreeTimes - scene.curFreeTimes;
			_iFreeGameAllowTimes = scene.rmaindSelectDragonTimes;
			SetSelectWildName (scene.selectDragonName);
			if (scene.curFreeTimes - scene.TotalFreeTimes >= 0) {
				SetGameState(GameState.enGameState_In_CommonGame);
			}
		}

		void Update()
		{
			// A value of -1 disarms the auto timer. The timer fires only when its time has passed,
			// no spin is in progress and no request is pending, because StartGame sets
			// _fLocalResendOrRecetStartTime and only OnSmallGameStart clears it.
			if (_fAutoNextTime != -1f && _fAutoNextTime < Time.realtimeSinceStartup && !_bIsWhirlingNow && _fLocalResendOrRecetStartTime == -1f) {
				if (_curGameStatus == GameState.enGameState_In_CommonGame || _curGameStatus == GameState.enGameState_Init) {
					if (_bIsAuto) {
						// The timer is disarmed before starting, so each arming produces at most
						// one spin.
						_fAutoNextTime = -1f;
						StartGame ();
					}
				} else if (_curGameStatus == GameState.enGameState_In_SmallGame && _iFreeTimes > 0) {
					_fAutoNextTime = -1f;
					StartFreeGame ();
				}
			}

			// This poll uses scaled Time.time, while the spin timers use realtimeSinceStartup.
			// MsgUpdateCoinPoolFun pushes this deadline out whenever pool values arrive, so
			// polling waits while updates keep coming.
			if (_fUpdateJackpotPoolTime < Time.time) {
				RequestJackpotPool ();
				_fUpdateJackpotPoolTime = Time.time + Game17NewConfig.RequestInterval;
			}

			// Once a pending request's deadline passes, the auto timer is disarmed in both states.
			// The deadline itself is not reset here, so the auto block above stays blocked until a
			// result clears it.
			if (_fLocalResendOrRecetStartTime != -1f && _fLocalResendOrRecetStartTime < Time.realtimeSinceStartup) {
				if (_curGameStatus == GameState.enGameState_In_CommonGame || _curGameStatus == GameState.enGameState_Init) {
					_fAutoNextTime = -1f;
				} else if (_curGameStatus == GameState.enGameState_In_SmallGame && _iFreeTimes > 0) {
					_fAutoNextTime = -1f;
				}
			}

			// In Unity the Android back button also reports as Escape, so both lead to
			// OnBackButton.
			if (Input.GetKeyDown (KeyCode.Escape)) {
				OnBackButton ();
			}
		}

		void freeGameWinNow()
		{
			UnityEngine.Debug.Log ( "Free game win now" );
			// Clearing this flag lifts one of the guards that make StartGame return false.
			_bIsFreeGameWill = false;
			if(_freeGameWinCor!=null)
				StopCoroutine (_freeGameWinCor);
			_freeGameWinCor = StartCoroutine (freeGameWinCor ());
		}

		/// <summary>
		/// Both references are dropped after closing, so the next OpenGamblePage creates and
		/// initializes a new page instead of reactivating this one.
		/// </summary>
		internal void CloseGamblePage()
		{
			if (null != m_GambleRoot) {

				UIManager.CloseUI (UIManager.Game17GambleUI);//Gamble page

				m_GambleRoot = null;
				m_GambleScp = null;
			}

		}

		/// <summary>
		/// Maps the message type to its payload's logicSeq and asks IsRepeatedLogicSeq about it;
		/// knick-out and unlisted types are never reported as repeats. The payload object for the
		/// given type must be non-null, or the field access throws.
		/// </summary>
		bool IsRepeatedGroupMessage(GameOptMessage groupInfo)
		{
			bool bFree = false;
			switch( groupInfo.optType )
			{
			case (int)ClientProto.GameOptType.GAME_OPT_START:
				bFree = IsRepeatedLogicSeq (groupInfo.startObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_MONEY_EXCHANGE:
				bFree = IsRepeatedLogicSeq (groupInfo.moneyExchangeObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_BACK_LOBBY:
				bFree = IsRepeatedLogicSeq (groupInfo.backLobbyObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_GET_JACKPOT_POOL:
				bFree = IsRepeatedLogicSeq (groupInfo.jackpotPoolObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_START_FREE_GAME:
				bFree = IsRepeatedLogicSeq (groupInfo.startFreeGameObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_REACH_JACKPOT:
				bFree = IsRepeatedLogicSeq (groupInfo.reachJackpotObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_JOIN_IN_GAME:
				bFree = IsRepeatedLogicSeq (groupInfo.joinInGameObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_JACKPOT_TURNOVER_DRAGON_SCENE:
				bFree = IsRepeatedLogicSeq (groupInfo.turnOverDragonSceneObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_FREE_GAME_RESULT:
				bFree = IsRepeatedLogicSeq (groupInfo.freeGameResultObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_JACKPOT_TURNOVER_DRAGON:
				bFree = IsRepeatedLogicSeq (groupInfo.turnOverDragonObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_KNICK_OUT:
				break;
			}
			return bFree;
		}

		/// <summary>
		/// Has the same switch as IsRepeatedGroupMessage; OnRecvServerSendingNetworkMessage uses
		/// this one to drop duplicates.
		/// </summary>
		bool IsRepeatedMessage(GameOptMessage groupInfo)
		{
			bool bFree = false;
			switch (groupInfo.optType) {
			case (int)ClientProto.GameOptType.GAME_OPT_START:
				bFree = IsRepeatedLogicSeq (groupInfo.startObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_MONEY_EXCHANGE:
				bFree = IsRepeatedLogicSeq (groupInfo.moneyExchangeObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_BACK_LOBBY:
				bFree = IsRepeatedLogicSeq (groupInfo.backLobbyObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_GET_JACKPOT_POOL:
				bFree = IsRepeatedLogicSeq (groupInfo.jackpotPoolObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_START_FREE_GAME:
				bFree = IsRepeatedLogicSeq (groupInfo.startFreeGameObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_REACH_JACKPOT:
				bFree = IsRepeatedLogicSeq (groupInfo.reachJackpotObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_JOIN_IN_GAME:
				bFree = IsRepeatedLogicSeq (groupInfo.joinInGameObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_JACKPOT_TURNOVER_DRAGON_SCENE:
				bFree = IsRepeatedLogicSeq (groupInfo.turnOverDragonSceneObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_FREE_GAME_RESULT:
				bFree = IsRepeatedLogicSeq (groupInfo.freeGameResultObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_JACKPOT_TURNOVER_DRAGON:
				bFree = IsRepeatedLogicSeq (groupInfo.turnOverDragonObj.logicSeq);
				break;
			case (int)ClientProto.GameOptType.GAME_OPT_KNICK_OUT:
				break;
			}
			return bFree;
		}

		void OnUpdateJackpotPool(Dragons5Proto.SC_SUBS_UPDATE_JACKPOT_POOL jackpotpool)
		{
			// Pool pushes from the server go through the same path as pool values carried in spin
			// results.
			MsgUpdateCoinPoolFun ( jackpotpool.GrandScore, jackpotpool.MajorScore, jackpotpool.MinorScore, jackpotpool.MiniScore, true);
		}

		internal void SendCritical()
		{
			// Sends only while the player is playing: an empty turnover-dragon request object
			// under the GAME_OPT_CR action, followed by a sequence increment.
			if (true == _bIsMyPlayNow) {
				Dragons5Proto.CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON critical = new Dragons5Proto.CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON();
				string jsonStringFormat = JsonUtility.ToJson (critical);
				int commAction = (int)Dragons5Proto.ActionType.GAME_OPT_CR;
				JokerPokerHandle.Send (GameId, commAction, jsonStringFormat);
				IncreaseCmdSequence ();
			}
		}

		internal void PlayLianhua(bool bShow)
		{
			UnityEngine.Debug.Log ("---------------SHow lian hua --------------------");
			// Returns early when neither lotus root exists.
			if (null == m_FreeLianhuaRoot && null == m_FreeLianhuaRootV) {
				UnityEngine.Debug.Log ("App error");
				return;
			}
			// A show request is ignored when every existing root is already active, so repeated
			// show events do not restart ShowLianhua on the frame animations.
			if (bShow && (null == m_FreeLianhuaRoot || m_FreeLianhuaRoot.activeSelf) && (null == m_FreeLianhuaRootV || m_FreeLianhuaRootV.activeSelf)) {
				return;
			}

			if (bShow) {
				if (null != m_FreeLianhuaRoot)
					m_FreeLianhuaRoot.SetActive (true);
				if (null != m_FreeLianhuaRootV)
					m_FreeLianhuaRootV.SetActive (true);
				if (null != m_FrameAniScp)
					m_FrameAniScp.ShowLianhua (true);
				if (null != m_FrameAniScpV)
					m_FrameAniScpV.ShowLianhua (true);
				if (null != m_FreeMuliteRoot)
					m_FreeMuliteRoot.SetActive (true);
				if (null != m_FreeMuliteRootV)
					m_FreeMuliteRootV.SetActive (true);
			} else {
				// Hiding goes through hideLianhuaCor, and any hide already running is stopped
				// first.
				if (null != _freeGameShowLianhuaCor)
					StopCoroutine (_freeGameShowLianhuaCor);
				_freeGameShowLianhuaCor = StartCoroutine (hideLianhuaCor ());
			}
		}

		internal void ResetToCommonGame()
		{
			StopGameCoroutines ();
			SetGameState(GameState.enGameState_In_CommonGame);
		}

		void MsgUpdateCoinPoolFun(long lGrand, long lMajor, long lMinor, long lMini, bool bForce = false)
		{
			// Pushes the next pool poll in Update out by JackpotPoolUpdateInterval, measured from
			// now.
			_fUpdateJackpotPoolTime = Time.time + Game17NewConfig.JackpotPoolUpdateInterval;
			m_GameTextScp.UpdateJackpotPool (lGrand, lMajor, lMinor, lMini, false);
			m_GameTextScp.UpdateJackpotPool(lGrand, lMajor, lMinor, lMini, false);
		}

		void OnIdle()
		{
		}

		void PauseAuto()
		{
			_bIsAutoPasume = true;
			// Disarming the timer stops the auto-start branch in Update until it is armed again.
			_fAutoNextTime = -1f;
		}

		void ResumeAuto(bool bRefresh)
		{
			_bIsAutoPasume = false;
			RefreshBet (bRefresh);
		}

		internal void OnClickStart()
		{
			// The reel state of m_ScrollWhirlScp picks the action: Idle in the common game starts
			// a spin, Scrolling stops both reels, ScrollEnd skips the reel end, and Settlement
			// stops the frame animations and skips settlement. GetState is called before any null
			// check, so m_ScrollWhirlScp must be set.
			if (m_ScrollWhirlScp.GetState() == UIGame17NewScrollWhirlScp.ScrollState.Idle && GetGameState() == GameState.enGameState_In_CommonGame) {
				if (StartGame ()) {
					m_GameButtonScp.RefreshButtons(false, _bIsWhirlingNow, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
				}
			} else if (m_ScrollWhirlScp.GetState() == UIGame17NewScrollWhirlScp.ScrollState.Scrolling) {

				if (null != m_ScrollWhirlScp)
					m_ScrollWhirlScp.StopScroll ();
				if(null!=m_ScrollWhirlScpV)
					m_ScrollWhirlScpV.StopScroll ();

				// In a small game, stopping the reels also stops the frame animation.
				if (IsSmallGame ()) {
					StopFrameAni ();
				}

			} else if (m_ScrollWhirlScp.GetState() == UIGame17NewScrollWhirlScp.ScrollState.ScrollEnd) {
				if (null != m_ScrollWhirlScp)
					m_ScrollWhirlScp.SkipScrollEnd ();
				if(null!=m_ScrollWhirlScpV)
					m_ScrollWhirlScpV.SkipScrollEnd ();
			} else if (m_ScrollWhirlScp.GetState() == UIGame17NewScrollWhirlScp.ScrollState.Settlement) {
				if (null != m_FrameAniScp)
					m_FrameAniScp.StopAll();
				if(null!=m_FrameAniScpV)
					m_FrameAniScpV.StopAll();
				if (null != m_ScrollWhirlScp)
					m_ScrollWhirlScp.SkipSettlement ();
				if(null!=m_ScrollWhirlScpV)
					m_ScrollWhirlScpV.SkipSettlement ();
			}
		}

		/// <summary>
		/// Four coroutine handles are set to null after stopping, so their later null checks skip
		/// them; the two jackpot handles are stopped but keep their values. After the coroutines
		/// stop, the text, gamble, jackpot, reel and frame-animation scripts are reset and the
		/// dragon selection page is hidden.
		/// </summary>
		void StopGameCoroutines()
		{
			if (null != _freeGameTriggerCor)
				StopCoroutine (_freeGameTriggerCor);
			_freeGameTriggerCor = null;
			if (null != _freeGameShowLianhuaCor)
				StopCoroutine (_freeGameShowLianhuaCor);
			_freeGameShowLianhuaCor = null;
			if (null != _freeGameWinCor)
				StopCoroutine (_freeGameWinCor);
			_freeGameWinCor = null;
			if (null != _gambleLeaveCor)
				StopCoroutine (_gambleLeaveCor);
			_gambleLeaveCor = null;

			if (null != m_GameTextScp)
				m_GameTextScp.ResetAll ();
			if (null != m_GambleScp)
				m_GambleScp.StopGamble ();

			if (null != _jackpotTriggerCor)
				StopCoroutine (_jackpotTriggerCor);
			if (null != _jackpotWinCor)
				StopCoroutine (_jackpotWinCor);

			m_JackpotScp.ResetJackpot ();
			if (null != m_ScrollWhirlScp)
				m_ScrollWhirlScp.ResetScroll ();
			if (null != m_ScrollWhirlScpV)
				m_ScrollWhirlScpV.ResetScroll ();
			HideSelectDragonPage ();
			if (null != m_FrameAniScp)
				m_FrameAniScp.StopAll();
			if (null != m_FrameAniScpV)
				m_FrameAniScpV.StopAll();
		}

		internal void SelectDragon(string sDragonName)
		{
			// SelectDragon and OnSelectDragon send the same request with the chosen wild name;
			// both do nothing unless the player is playing.
			if (false == _bIsMyPlayNow) {
				return;
			}
			Dragons5Proto.CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON jsonObj = new Dragons5Proto.CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON ();
			jsonObj.SelectWildName = sDragonName;
			string jsonStringFormat = JsonUtility.ToJson (jsonObj);
			int commAction = 6;
			JokerPokerHandle.Send (GameId, commAction, jsonStringFormat);
			IncreaseCmdSequence ();
		}

		internal void OnSelectDragon(string sDragonName)
		{
			if (false == _bIsMyPlayNow) {
				return;
			}
			Dragons5Proto.CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON jsonObj = new Dragons5Proto.CS_SUBS_GAME_SMALLGAME_SELECT_DRAGON ();
			jsonObj.SelectWildName = sDragonName;
			string jsonStringFormat = JsonUtility.ToJson (jsonObj);
			int commAction = 6;
			JokerPokerHandle.Send (GameId, commAction, jsonStringFormat);
			IncreaseCmdSequence ();
		}

		void OnTurnOverDragonResult(Dragons5Proto.SC_SUBS_GAME_JACKPOT_TURNOVER_DRAGON result)
		{
			// The coin display takes the server's current jetton value. An award shows the jackpot
			// dragon and its win, otherwise the coin lock is released here.
			m_JackpotScp.TurnOverDragon (result.posX, result.dragonSeqIndex, result.dragon);
			m_PlayerInfoScp.SetCoin (result.curJetton);
			if (result.bAward) {
				m_JackpotScp.ShowJackpotDragon (result.JackPotDragon);
				ShowCommonWinScore (result.totalWin, result.jackPotScore);
			} else {
				m_PlayerInfoScp.SetLockCoin (false);
			}
			_bOpenGamble = result.bOpenGamble;
		}

		internal bool CanOpenGamble()
		{
			bool bRet = false;
			if (false == _bIsMyPlayNow) {
				return false;
			}
			// Allowed only for the player who is playing, and only in the init or common game
			// states.
			if (GetGameState() == GameState.enGameState_Init || GetGameState() == GameState.enGameState_In_CommonGame) {
				bRet = true;
			}

			return bRet;
		}

		void IncreaseCmdSequence()
		{
			SetCmdSequence (CmdSequence + 1);
		}

		internal bool StartGame()
		{
			
			if (false == _bIsMyPlayNow) {
				return false;
			}
			if (true == _bIsWhirlingNow) {
				return false;
			}
			if (true == _bIsFreeGameWill) {
				return false;
			}
			if (true == _bIsJackpotWIll) {
				return false;
			}

			// Cost is bet times lines times RoomType, for example 2 × 9 × 10 = 180. When coins run
			// short, auto play is stopped and a tip is shown.
			if (false == m_PlayerInfoScp.HasEnoughCoin(Convert.ToInt64(_iBetCount * _iLineCount * RoomType))) {
				if (_bIsAuto) {
					StopAutoPlay ();
				}
				ShowTips (LMMonoSingleton<LocManager>.GetInstance ().GetText (LocKey.KEY_EVROLIA_TIPS_COIN_SHORTAGE));
				return false;
			}


			// Buttons switch to the spinning layout before the request is sent, which blocks
			// further input.
			m_GameButtonScp.RefreshButtons(false, true, _bIsTurbo, _bIsAuto, _iAutoTimes, false);
			if (_bIsAuto) {
				// Each auto start uses one count. With a count of 1, auto play stays on with 0
				// left; the next start switches auto off but is still sent, with bIsAuto false.
				if (_iAutoTimes <= 0) {
					_iAutoTimes = 0;
					_bIsAuto = false;
				} else {
					_iAutoTimes--;
				}
			}
			Dragons5Proto.CS_SUBS_GAME_START jsonObj = new Dragons5Proto.CS_SUBS_GAME_START ();
			jsonObj.LineCount = _iLineCount;
			// The bet is sent scaled by 10 and converted to an integer, for example a bet count of
			// 2 is sent as 20.
			jsonObj.iBet = Convert.ToInt32(_iBetCount * 10);
			jsonObj.bIsAuto = _bIsAuto;

			string jsonStringFormat = JsonUtility.ToJson (jsonObj);

			int commAction = (int)Dragons5Proto.ActionType.GAME_OPT_START;
			JokerPokerHandle.Send (GameId, commAction, jsonStringFormat);
			IncreaseCmdSequence ();

			// This pending deadline holds back the auto-start branch in Update until
			// OnSmallGameStart resets it to -1.
			_fLocalResendOrRecetStartTime = Time.realtimeSinceStartup + Game17NewConfig.RequestInterval;

			return true;
		}

		void ixuKickToHome()
		{
			// Acts only while the state stack is on CStateGame; it switches to CStateHome and
			// shows the stored kick reason as a tip.
			if (__StateStack._NowStateScriptName() == "CStateGame") {
				__StateStack.SwitchState("CStateHome", false);

				GameManager.tran(GameManager.tran(_sKnickReason), GameManager.MsgType.enType_Tip);
			}
		}

		void OnSmallGameStart(Dragons5Proto.SC_SUBS_GAME_SMALLGAME_START msg, bool bRestore)
		{
			m_GameButtonScp.OnSpinStart ();
			m_PlayerInfoScp.SetCoin (msg.curJetton);
			StopGameCoroutines ();
			// Clears the pending-request deadline set by StartGame, which lets Update arm the auto
			// timer again.
			_fLocalResendOrRecetStartTime = -1f;
			if (!bRestore) {
				_lLastServerTimestamp = msg.timestamp;
			}

			_iFreeTimes = msg.curTotalFreeTimes - msg.curUseFreeTimes;
			// The added win must be computed before the running total is overwritten, for example
			// a new total of 500 over a previous 300 adds 200.
			long lAddWin = msg.iTotalWinScore - _lCurTotalWin;
			_lCurTotalWin = msg.iTotalWinScore;
			SetGameState(GameState.enGameState_In_SmallGame);

			MsgUpdateCoinPoolFun (msg.GrandScore, msg.MajorScore, msg.MinorScore, msg.MiniScore, true);
			m_GameTextScp.SetTotalBet(Convert.ToInt64 (_iBetCount * _iLineCount));
			m_GameTextScp.SetPayLineNum(msg.PayLineNum);
			m_GameTextScp.SetFreeTimes(msg.curUseFreeTimes, msg.curTotalFreeTimes);
			_iFreeGameAllowTimes = msg.rmaindSelectDragonTimes;

			// A red envelope count above 1 shows the plus character and also sets the flag passed
			// to SetSymbols.
			if (msg.RedEnvelopeTimes > 1) {
				ShowLianhuaChar (msg.RedEnvelopeTimes, '+');
			}
			if (null != m_FreeLianhuaRoot)
				m_FreeLianhuaRoot.SetActive (false);
			if (null != m_FreeLianhuaRootV)
				m_FreeLianhuaRootV.SetActive (false);

			// Both reel scripts receive the same symbols and win lines so they stay in step; the V
			// one is optional.
			m_ScrollWhirlScp.SetSymbols (ToSymbolGrid (msg.iLineBolck), msg.RedEnvelopeTimes > 1);
			m_ScrollWhirlScp.SetWinLines (msg.winPayLineInfo, _lCurTotalWin, lAddWin);
			m_ScrollWhirlScp.StartScroll (msg.timestamp, _bIsTurbo);
			if (null != m_ScrollWhirlScpV) {
				m_ScrollWhirlScpV.SetSymbols (ToSymbolGrid (msg.iLineBolck), msg.RedEnvelopeTimes > 1);
				m_ScrollWhirlScpV.SetWinLines (msg.winPayLineInfo, _lCurTotalWin, lAddWin);
				m_ScrollWhirlScpV.StartScroll (msg.timestamp, _bIsTurbo);
			}

			_bIsFreeGameAdd = msg.bAddSmallGame;
			if (msg.bHaveJackPot == 0) {
				UnityEngine.Debug.Log ("do nothing at jackpot ");
			}
			_lFreeGameTotalWin = msg.iTotalWinScore;
			_bOpenGamble = msg.bOpenGamble;

			if (null != msg.winPayLineInfo) {
				StringBuilder helpMsg = new StringBuilder ();
				for (int i = 0; i < msg.winPayLineInfo.Length; i++) {
					var lineInfo = msg.winPayLineInfo[i];
					helpMsg.Append ("Periode : - \n");
					helpMsg.Append ("Line : ").Append (lineInfo.iLineNum).Append ("\n");
					helpMsg.Append ("combination : ").Append (lineInfo.WinSymbol).Append ("\n");
					helpMsg.Append ("Bet amount : ").Append (GetLineBet ().ToString ()).Append ("\n");
					// Odds are winScore × SelectMultiplier and the line total multiplies that by
					// GetLineBet, for example 5 × 2 × 3 = 30.
					helpMsg.Append ("Odds : ").Append ((lineInfo.winScore * lineInfo.SelectMultiplier).ToString ()).Append ("\n");
					helpMsg.Append ("Win total : ").Append ((lineInfo.winScore * lineInfo.SelectMultiplier * GetLineBet ()).ToString ()).Append ("\n");
					helpMsg.Append ("......................................\n");
				}
				m_GameTextScp.SetHistoryText(helpMsg.ToString ());
			}
		}

		internal bool TurnOverDragon(int dragonSeqIndex, int posX)
		{
			if(false == _bIsMyPlayNow )
			{
				return false;
			}

			// posY is always sent as 0. The return value only says that the request was sent, not
			// that the server accepted it.
			Dragons5Proto.CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON jsonOBJ = new Dragons5Proto.CS_SUBS_GAME_JACKPOT_TURNOVER_DRAGON ();
			jsonOBJ.dragonSeqIndex = dragonSeqIndex;
			jsonOBJ.posX = posX;
			jsonOBJ.posY = 0;

			string jsonStringFormat = JsonUtility.ToJson (jsonOBJ);

			int commAction = (int)Dragons5Proto.ActionType.GAME_OPT_JACKPOT_TURNOVER_DRAGON;
			JokerPokerHandle.Send (GameId, commAction, jsonStringFormat);
			IncreaseCmdSequence ();

			return true;
		}

		void OnRecvServerSendingNetworkMessage(int iEventId, object data)
		{
			// The type check is exact, so subclasses of GameOptMessage are rejected, and a null
			// data argument throws on GetType.
			if (data.GetType () != typeof(GameOptMessage)) {
				return;
			}
			GameOptMessage groupInfo = (GameOptMessage)data;
			if (IsRepeatedMessage (groupInfo)) {
				return;
			}
			// Messages that pass the duplicate filter are dispatched with false as the second
			// argument.
			DealGameMessage (groupInfo, false);
		}

		void ReleaseAll()
		{
			// Reverses MyStart. Each singleton is checked for existence before use, and every
			// event handler added at start-up is removed here.
			if (LMMonoSingleton<LocManager>.HasInstance ()) {
				LMMonoSingleton<LocManager>.GetInstance ().UnInit<LocManager_FIVEDRAGONNEW> ();
			}
			if (null != m_WhrilScp)
				m_WhrilScp.RemoveReconnectLinsterner (OnReconnect);
			if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate () != null) {
				LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate ().RemoveEvent (EventType.Dragon5GameMessage, OnRecvServerSendingNetworkMessage);
				LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate ().RemoveEvent (EventType.AppOnFocusChange, OneventAppOnFocusChange);
			}

			_gTuichuBox = null;
			// After this, Instance and Current return null.
			_instance = null;

			if (null != m_ScrollWhirlScp) {
				m_ScrollWhirlScp.onScrollStatusChangeEvent -= OnScrollStateChanged;
				m_ScrollWhirlScp.onScrollWinEvent -= ShowCommonWinScore;
				m_ScrollWhirlScp.onRedBagFlyEvent -= ShowRedBagFly;
				m_ScrollWhirlScp.onPlayRechargedEvent -= ShowRechargedFly;
				m_ScrollWhirlScp.onPlayScrollAniEvent -= PlayPersistentScrollAnimation;
				m_ScrollWhirlScp.onPlaySound -= PlaySound;
				m_ScrollWhirlScp.onPlayLianhuaEvent -= PlayLianhua;
				m_ScrollWhirlScp.onSetLianhuaValueEvent -= ShowLianhuaChar;
				m_ScrollWhirlScp.onStopFrameAniEvent -= StopFrameAni;
			}
			if (null != m_ScrollWhirlScpV)
				m_ScrollWhirlScpV.onPlayScrollAniEvent -= PlayPersistentScrollAnimationV;

			_sKnickReason = null;
		}

		internal void OpenGamblePage()
		{
			// Only the first open creates the page and calls InitGamble and SetIsPlaying; a
			// reactivated page keeps the playing flag it was given then.
			if (null != m_GambleRoot) {
				m_GambleRoot.SetActive (true);
			} else {
				m_GambleRoot = UIManager.OpenUI (UIManager.Game17GambleUI, false);//openGamble Page
				if (null != m_GambleRoot) {
					m_GambleScp = m_GambleRoot.GetComponent<UIGame17NewGamble> ();
					m_GambleScp.InitGamble ();
					m_GambleScp.SetIsPlaying(_bIsMyPlayNow);
				}
			}
		}

		/// <summary>
		/// Leaves the gamble page.
		/// </summary>
		void LeaveGamblePage()
		{
			// StopGameCoroutines also stops this coroutine and clears its handle.
			if (null != _gambleLeaveCor)
				StopCoroutine (_gambleLeaveCor);
			_gambleLeaveCor = StartCoroutine (gambleLeaveCor ());
		}
	}

}
