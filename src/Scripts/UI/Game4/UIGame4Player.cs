using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGame4Player : MonoBehaviour 
{
	[SerializeField] private UIGame4PlayerPoker mUIGame4PlayerPokerGame;
	[SerializeField] private UIGame4PlayerPoker mUIGame4PlayerPokerWatch;
	[SerializeField] private GameObject mPokerRootObj;
	[SerializeField] private GameObject mInviteRootObj;
	[SerializeField] private GameObject mSitdownRootObj;
	[SerializeField] private Button mInviteButton;
	[SerializeField] private Button mSitdownButton;
	[SerializeField] private UIGame4Talk mTalk;
	[SerializeField] private UIGame4PlayerChip mPlayerStartUpChip;

	/// <summary>
	/// Player的状态
	/// </summary>
	private en_UIGame4PlayerMode mMode;
	//房间ID
	private string mRoomID;
	//自己座位ID
	private int mChairID = -1;
	//当前回合总共下了多少筹码
	private long mTurnAllChip = 0;
	//当前的下注状态
	private int mBetState = 0;
	//是否正在玩
	private bool mIsPlaying = false;
	//用户ID
	private string mID = string.Empty;
	//用户的名字
	private string mName = string.Empty;

	void Start()
	{
	}

	/// <summary>
	/// 变为弃牌状态
	/// </summary>
	public void SetDiscardState()
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.ShowDeathCard();
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.ShowDeathCard();
			}
		}
	}
   
    /// <summary>
    /// 获取Player用户名
    /// </summary>
    /// <returns></returns>
    public string GetPlayerName()
	{
		return mName;
	}
	public void ClearAllturnJetton()
	{
		Debug.LogError("clearTurnChip");
        mTurnAllChip = 0;
    }
	public void SetSettlementChip(long chip1, long chip2, long chip3)
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.SetGetChipsAnimation(chip1, chip2, chip3);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.SetGetChipsAnimation(chip1, chip2, chip3);
			}
		}
	}

	/// <summary>
	/// 获取座位ID
	/// </summary>
	/// <returns></returns>
	public int GetChairID()
	{
		return mChairID;
	}
	#region denglu
	/// <summary>
	/// 获取Player用户名
	/// </summary>
	/// <returns></returns>
	public string GetPlayerName2()
	{
		return mName;
	}

	/// <summary>
	/// 获取Player用户ID
	/// </summary>
	/// <returns></returns>
	public string GetPlayerID()
	{
		return mID;
	}
	/// <summary>
	/// 初始化Player邀请坐下按钮监听事件
	/// </summary>
	private void InitPlayerButtonListen()
	{
		if(mInviteButton != null)
		{
			mInviteButton.onClick.AddListener(OnInvite);
		}
		if(mSitdownButton != null)
		{
			mSitdownButton.onClick.AddListener(OnSitdown);
		}
	}
	public void ClearAllturnJetton2()
	{
		Debug.LogError("clearTurnChip");
		mTurnAllChip = 0;
	}
	public void SetTalkInfo(bool isword, string content, Sprite[] sprites)
	{
		mTalk.SetTalkInfo(isword, content, sprites);
	}
	/// <summary>
	/// 发牌动画是否在播放
	/// </summary>
	/// <returns></returns>
	public bool IsReceiveCardPlay()
	{
		bool isPlay = false;
		if(gameObject.activeSelf && mIsPlaying)
		{
			isPlay = true; 
		}
		return isPlay;
	}
	public void SetEmojInfo(string emoj, float time)
	{
        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			mUIGame4PlayerPokerGame.SetEmojInfo(emoj, time);
		}
	}
	/// <summary>
	/// 设置筹码
	/// </summary>
	/// <param name="chip"></param>
	public void SetChips(long chip)
	{
		Debug.LogError("SetChips:" + GetChairID() + ":" + chip);
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetChips(chip);
            }
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetChips(chip);
            }
		}
	}
	/// <summary>
	/// 隐藏我自己的标记
	/// </summary>
	public void HideMyTurn2()
	{
		if (mUIGame4PlayerPokerGame != null)
		{
			mUIGame4PlayerPokerGame.ResetPlayer();
		}
		if (mUIGame4PlayerPokerWatch != null)
		{
			mUIGame4PlayerPokerWatch.ResetPlayer();
		}
	}
	/// <summary>
	/// 清空发牌时候状态
	/// </summary>
	public void ClearSendCardState()
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.ClearSendCardState(true);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.ClearSendCardState(true);
			}
		}
	}
	/// <summary>
	/// 设置发牌状态
	/// </summary>
	/// <param name="isSendCardIng"></param>
	public void SetSenCardState(bool isSendCardIng)
	{
		mIsPlaying = isSendCardIng;
	}
	/// <summary>
	/// 设置自己手牌
	/// </summary>
	public void SetMyHandPoker(int[] pokerValue, bool isAnim)
	{
		if(IsMine())
		{
			Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":");
		}
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetPlayHoleCard(pokerValue, isAnim);
            }
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetPlayHoleCard(pokerValue, isAnim);
            }
		}
	}
	/// <summary>
	/// 是否正在玩
	/// </summary>
	/// <returns></returns>
	public bool IsPlayingMinePoker()
	{
		return mIsPlaying;
	}

	void OnEnable ()
	{
		if(mInviteButton != null)
		{
			mInviteButton.onClick.AddListener(OnInvite);
		}
		if(mSitdownButton != null)
		{
			mSitdownButton.onClick.AddListener(OnSitdown);
		}
	}
	/// <summary>
	/// 清除下注状态
	/// </summary>
	public void ClearBetState()
	{
		mBetState = 0;
	}
	/// <summary>
	/// 显示下注信息
	/// </summary>
	/// <param name="betType"></param>
	/// <param name="betNumber"></param>
	public void AddTurnJetton(en_PlayerBetType betType, long betNumber)
	{
		//显示下注
		bool isWait = true;
		if(mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
		{
			isWait = false;
		}
		else if(mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
		{
			isWait = false;
		}
		if(isWait && betNumber > 0)
		{
			mPlayerStartUpChip.ReplayPlayerMove(ChipBeatType.FOLD, betNumber, false);
		}
		Debug.LogError("AddTurnChip：" + betNumber);
		//记录回合下注
		mTurnAllChip += betNumber;
		
		mBetState = (int)betType;
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.PlayBet((TexaspokerProto.enTPBetState)betType, mTurnAllChip);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.PlayBet((TexaspokerProto.enTPBetState)betType, mTurnAllChip);
			}
		}
	}
	/// <summary>
	/// 点击邀请好友按钮
	/// </summary>
	private void OnInvite()
	{
		
		SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        Debug.Log ("邀请好友"); 
	}
	/// <summary>
	/// 点击坐下按钮
	/// </summary>
	private void OnSitdown()
	{
		ClientProto.SC_CMD_ROOM_ENTER_body room = LobbyManager.GetInstance().GetRoomEnterBody();
		ClientProto.FixRoomTexasInfo texasInfo = JsonUtility.FromJson<ClientProto.FixRoomTexasInfo>(room.roomInfo.fixRoomPrivate);
		//进入条件
		if(LoginManager.GetInstance().GetAccountBaseInfo().coin < texasInfo.minGold)
		{
			UIGame4Root.GetInstance().ShowTips(LocManager.GetInstance().GetText(LocKey.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
            return;
		}
		Debug.Log ("坐下:" + mChairID);
		SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
		long money = LoginManager.GetInstance().GetAccountBaseInfo().coin;
		GameObject obj = UIManager.OpenUI(UIManager.TakeCoinUI, false);
		if (obj != null)
		{
			UITakeCoinPage com = obj.GetComponent<UITakeCoinPage>();
			if (com != null)
			{
				com.OpenTakeCoinPage(money, texasInfo.minGold, texasInfo.maxGold, room.gameid, mRoomID, 1, mChairID, true, 0);
			}
		}
	}
	public bool IsMine()
	{
		if(mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
		{
			return true;
		}
		return false;
	}
	/// <summary>
	/// 获取ChairID
	/// </summary>
	/// <returns></returns>
	public int GetPlayerChairID()
	{
		return mChairID;
	}
	/// <summary>
	/// 恢复打牌状态
	/// </summary>
	public void RenewalPoker()
	{
		if( mPlayerStartUpChip.transform.localScale.y == 1f)
		{
			mPlayerStartUpChip.Close();
		}
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.HandUp(false);
            }
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.HandUp(false);
            }
		}
	}
	public void SetTurnJetton(long addChip)
	{
		Debug.LogError("SetTurnChip：" + addChip);
		mTurnAllChip = addChip;
	}
	/// <summary>
	/// 发手牌
	/// </summary>
	public DG.Tweening.Tween SendHandCardAnim(bool isShow, Transform targetLoc, bool canShowAnim =false)
	{
		if (isShow)
		{
			if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
			{
				if (mUIGame4PlayerPokerGame != null)
				{
					return mUIGame4PlayerPokerGame.ShowCardGroup(true, targetLoc, canShowAnim);
				}
			}
			else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
			{
				if (mUIGame4PlayerPokerWatch != null)
				{
					return mUIGame4PlayerPokerWatch.ShowCardGroup(true, targetLoc, canShowAnim);
				}
			}
		}
		else
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.ShowCardGroup(false, null, false);
			}

			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.ShowCardGroup(false, null, false);
			}

		}
		return null;
	}
	/// <summary>
	/// 打牌状态
	/// </summary>
	public void SetShowFlashMyTurn()
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.SetShowMyTurn();
            }
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.SetShowMyTurn();
            }
		}
	}
	/// <summary>
	/// 是否允许发牌
	/// </summary>
	/// <returns></returns>
	public bool CanSendHandCard()
	{
		if(IsMine())
		{
			return true;
		}
		return false;
	}
    public Transform GetCheckOtherCardPos()
    {
        if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetCheckOtherCardPosTran();
            }
        }
        else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetCheckOtherCardPosTran();
            }
        }
        return null;
    }
    public UIGame4SendCardAnimation GetPokerSendAnim()
    {
        if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
        {
            if (mUIGame4PlayerPokerGame != null)
            {
                return mUIGame4PlayerPokerGame.GetSendCardAnimation();
            }
        }
        else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
        {
            if (mUIGame4PlayerPokerWatch != null)
            {
                return mUIGame4PlayerPokerWatch.GetSendCardAnimation();
            }
        }
        return null;
    }
    #endregion
    void InitMember()
	{
		mUIGame4PlayerPokerGame = null;
		mUIGame4PlayerPokerWatch = null;
		mPokerRootObj = null;
		mInviteRootObj = null;
		mSitdownRootObj = null;
		mInviteButton = null;
		mSitdownButton = null;
	}

	public void Init()
	{
		ClearData();
		if (mUIGame4PlayerPokerGame != null)
		{
			mUIGame4PlayerPokerGame.ResetUI();
		}
		if (mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame)
		{
			mUIGame4PlayerPokerWatch.ResetUI();
		}
		//默认
		HideMyTurn();
	}
	public void ClearBetInfo()
	{
		mBetState = 0;
	}
	public long GetTurnTotalChip()
	{
		return mTurnAllChip;
	}
	public void ClearData()
	{
		mPlayerStartUpChip.Init();
	}
	/// <summary>
	/// 点击坐下按钮
	/// </summary>
	private void OnSitdownplay()
	{
		ClientProto.SC_CMD_ROOM_ENTER_body room = LobbyManager.GetInstance().GetRoomEnterBody();
		ClientProto.FixRoomTexasInfo texasInfo = JsonUtility.FromJson<ClientProto.FixRoomTexasInfo>(room.roomInfo.fixRoomPrivate);
		//进入条件
		if (LoginManager.GetInstance().GetAccountBaseInfo().coin < texasInfo.minGold)
		{
			UIGame4Root.GetInstance().ShowTips(LocManager.GetInstance().GetText(LocKey.KEY_GAME4_SITDOWN_MONEY_NOT_ENOUGH));
			return;
		}
		Debug.Log("坐下:" + mChairID);
		SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
		long money = LoginManager.GetInstance().GetAccountBaseInfo().coin;
		GameObject obj = UIManager.OpenUI(UIManager.TakeCoinUI, false);
		if (obj != null)
		{
			UITakeCoinPage com = obj.GetComponent<UITakeCoinPage>();
			if (com != null)
			{
				com.OpenTakeCoinPage(money, texasInfo.minGold, texasInfo.maxGold, room.gameid, mRoomID, 1, mChairID, true, 0);
			}
		}
	}
	public void SetMemberType(en_UIGame4PlayerMode mode, bool state)
	{
		PlayerInit();
		mMode = mode;
		gameObject.SetActive(state);
	}
	public void RestartGame2()
	{
		ClearData();
		
		if (mUIGame4PlayerPokerGame != null)
		{
			mUIGame4PlayerPokerGame.ResetUI();
		}
		if (mUIGame4PlayerPokerWatch != mUIGame4PlayerPokerGame && mUIGame4PlayerPokerWatch != null)
		{
			mUIGame4PlayerPokerWatch.ResetUI();
		}
		//默认
		HideMyTurn();
	}

	/// <summary>
	/// 游戏结束Player表现
	/// </summary>
	/// <param name="jetton">需要飞回Player的Jetton</param>
	public void GameEnd(long jetton)
	{
        //清空轮回状态
		mIsPlaying = false;
		//隐藏手牌
		if (mPokerRootObj != null)
		{
			mPokerRootObj.gameObject.SetActive(false);
		}
		//显示图标
		if(mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if(mInviteRootObj != null)
			{
				mInviteRootObj.gameObject.SetActive(true);
			}
			if(mSitdownRootObj != null)
			{
				mSitdownRootObj.gameObject.SetActive(false);
			}
		}
		else if(mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if(mInviteRootObj != null)
			{
				mInviteRootObj.gameObject.SetActive(false);
			}

			if(mSitdownRootObj != null)
			{
				//刷新邀请自己坐下区域
				ShowSitdownUI();
			}
		}
		//隐藏回合标记
		HideMyTurn();
		//清空Player信息
		PlayerInit();
		Debug.LogError("iTurnJetton:" + jetton);
		if(jetton > 0)
		{
			mPlayerStartUpChip.ReplayPlayerMove(ChipBeatType.FOLD, jetton, true);
		}
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.ResetUI();
        }

        if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
        {
            mUIGame4PlayerPokerGame.ResetUI();

        }
        if (mUIGame4PlayerPokerWatch != null)
        {
            mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
        }
    }
	/// <summary>
	/// 打牌中表现
	/// </summary>
	/// <param name="jetton">需要飞回Player的Jetton</param>
	public void SportsMeeting(long jetton)
	{
		//清空轮回状态
		mIsPlaying = false;
		//隐藏手牌
		if (mPokerRootObj != null)
		{
			mPokerRootObj.gameObject.SetActive(false);
		}
		//显示图标
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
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
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mInviteRootObj != null)
			{
				mInviteRootObj.gameObject.SetActive(false);
			}

			if (mSitdownRootObj != null)
			{
				//刷新邀请自己坐下区域
				ShowSitdownUI();
			}
		}
		//隐藏回合标记
		HideMyTurn();
		//清空Player信息
		PlayerInit();
		Debug.LogError("iTurnJetton:" + jetton);
		if(jetton > 0)
		{
			mPlayerStartUpChip.ReplayPlayerMove(ChipBeatType.FOLD, jetton, true);
		}
		//重置手牌ui
		if (mUIGame4PlayerPokerWatch != null)
		{
			mUIGame4PlayerPokerWatch.ResetUI();
		}
		//重置手牌ui
		if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch)
		{
			mUIGame4PlayerPokerGame.ResetUI();
		}
		//隐藏观战手牌
		if(mUIGame4PlayerPokerWatch != null)
		{
			mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
		}
	}
	public void SetTalkInfo2(bool isword, string content, Sprite[] sprites)
	{
		mTalk.SetTalkInfo(isword, content, sprites);
	}
	/// <summary>
	/// 发手牌
	/// </summary>
	public DG.Tweening.Tween SendHandCardAnim2(bool isShow, Transform targetLoc, bool canShowAnim = false)
	{
		if (isShow)
		{
			if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
			{
				if (mUIGame4PlayerPokerGame != null)
				{
					return mUIGame4PlayerPokerGame.ShowCardGroup(true, targetLoc, canShowAnim);
				}
			}
			else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
			{
				if (mUIGame4PlayerPokerWatch != null)
				{
					return mUIGame4PlayerPokerWatch.ShowCardGroup(true, targetLoc, canShowAnim);
				}
			}
		}
		else
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.ShowCardGroup(false, null, false);
			}

			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.ShowCardGroup(false, null, false);
			}

		}
		return null;
	}

	/// <summary>
	/// 打牌状态
	/// </summary>
	public void SetPlayingtState()
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.ShowHandCardBack();
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.ShowHandCardBack();
			}
		}
	}

	/// <summary>
	/// 获取回合总下注
	/// </summary>
	public long GetTurnChip()
	{
		return mTurnAllChip;
	}

	public void SendOnlyAnim()
	{
        var anim = GetPokerSendAnim();
        if (anim != null)
            anim.PlayOnlyAnim();
    }

	/// <summary>
	/// 设置发牌状态
	/// </summary>
	/// <param name="isSendCardIng"></param>
	public void SetIsSenCardState(bool isSendCardIng)
	{
		mIsPlaying = isSendCardIng;
	}

	public void SetFaceCard(int[] pokerValue, bool isAnim)
	{
		if (IsMine())
		{
			Debug.LogError("该Player是0的玩家:" + mChairID + ":" + mID + ":");
		}
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.SetPlayHoleCard(pokerValue, isAnim);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.SetPlayHoleCard(pokerValue, isAnim);
			}
		}
	}

	/// <summary>
	/// 显示邀请坐下区域ui
	/// </summary>
	public void ShowSitdownUI()
	{
		if (mSitdownRootObj != null)
		{
			mSitdownRootObj.gameObject.SetActive(true);
			//检查金币,按汇合条件下的最低门票的两倍计算
			if (LoginManager.GetInstance().GetAccountBaseInfo().coin < UIGame4Root.GetInstance().GetTableMinCoin() * 2)
			{
				mSitdownButton.enabled = true;
				mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(false);
			}
			else
			{	
				mSitdownButton.enabled = true;
				mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(true);
			}

		}
	}

	/// <summary>
	/// 初始化Player用于桌上飞行的筹码
	/// </summary>
	public void CilpFlyChip()
	{
		mPlayerStartUpChip.Init();
	}
	/// <summary>
	/// 发牌动画
	/// </summary>
	/// <returns></returns>
	public UIGame4SendCardAnimation ReceiveCard()
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				return mUIGame4PlayerPokerGame.GetSendCardAnimation();
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				return mUIGame4PlayerPokerWatch.GetSendCardAnimation();
			}
		}
		return null;
	}
	public void SetIsCompareWinner(TexaspokerProto.CmpPlayer winner, int[] winPokers)
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.ShowPlayerCardList(winner, winPokers);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.ShowPlayerCardList(winner, winPokers);
			}
		}
	}
	public void SetIsCompareWinner2(TexaspokerProto.CmpPlayer winner, int[] winPokers)
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.ShowPlayerCardList(winner, winPokers);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.ShowPlayerCardList(winner, winPokers);
			}
		}
	}
	public void SetIsCompareWinner3(TexaspokerProto.PotCmpRes potRes)
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.ShowPlayerWinType(potRes);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.ShowPlayerWinType(potRes);
			}
		}
	}
	public void SetIsCompareWinner4(TexaspokerProto.PotCmpRes potRes)
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.ShowPlayerWinType(potRes);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.ShowPlayerWinType(potRes);
			}
		}
	}
	/// <summary>
	/// 删除Player信息
	/// </summary>
	void PlayerInit()
	{
		mID = string.Empty;
		mName = string.Empty;
		mTurnAllChip = 0;
		mIsPlaying = false;
	}
	void OnDisable ()
	{
		if(mInviteButton != null)
		{
			mInviteButton.onClick.RemoveListener(OnInvite);
		}
		if(mSitdownButton != null)
		{
			mSitdownButton.onClick.RemoveListener(OnSitdown);
		}
	}
    /// <summary>
    /// 设置手牌显示
    /// </summary>
    /// <param name="pokerValue"></param>
	public void SetHandPoker(int[] pokerValue, bool isAnim = false, float flyTime = 0f)
	{
		if(!IsMine())
		{
			Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
		}
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			mUIGame4PlayerPokerGame.UpdateHandCard(pokerValue, isAnim, flyTime);
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			mUIGame4PlayerPokerWatch.UpdateHandCard(pokerValue, isAnim, flyTime);
		}
	}
    /// <summary>
    /// 设置手牌显示
    /// </summary>
    /// <param name="pokerValue"></param>
	public void SetHandPoker2(int[] pokerValue, bool isAnim = false, float flyTime = 0f)
	{
		if(!IsMine())
		{
			Debug.LogError("该Player不是0的玩家:" + mChairID + ":" + mID + ":");
		}
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			mUIGame4PlayerPokerGame.UpdateHandCard(pokerValue, isAnim, flyTime);
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			mUIGame4PlayerPokerWatch.UpdateHandCard(pokerValue, isAnim, flyTime);
		}
	}
	//设置下注信息
	public void SetAddJetton(int betType, int Chip)
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.SetBetSymbol(betType, Chip);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.SetBetSymbol(betType, Chip);
			}
		}
	}
	/// <summary>
	/// 隐藏我自己的标记
	/// </summary>
	public void HideMyTurn()
	{
		if (mUIGame4PlayerPokerGame != null)
		{
			mUIGame4PlayerPokerGame.ResetPlayer();
		}
		if (mUIGame4PlayerPokerWatch != null)
		{
			mUIGame4PlayerPokerWatch.ResetPlayer();
		}
	}
	/// <summary>
	/// 设置游戏开始玩家数据
	/// </summary>
	/// <param name="member"></param>
	public void SetInfo(ClientProto.RoomMember member, int chairID, string roomID)
	{
		mChairID = chairID;
		mRoomID = roomID;

		//重置Player显示
		Init();
		//刷新游戏状态
		if(member != null)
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
			if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
			{
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerGame != null)
				{
					mUIGame4PlayerPokerGame.gameObject.SetActive(true);
					mUIGame4PlayerPokerGame.ShowPlayerInfo(member);
				}
			}
			else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
			{
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                    mUIGame4PlayerPokerWatch.ShowPlayerInfo(member);
				}
			}
		}else
		{
			if(mPokerRootObj != null)
			{
				mPokerRootObj.gameObject.SetActive(false);
            }
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
            if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
			{
				if(mInviteRootObj != null)
				{
					mInviteRootObj.gameObject.SetActive(true);
				}
				if(mSitdownRootObj != null)
				{
					mSitdownRootObj.gameObject.SetActive(false);
				}
			}
			else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
			{
				if(mInviteRootObj != null)
				{
					mInviteRootObj.gameObject.SetActive(false);
				}

				if(mSitdownRootObj != null)
				{
					//刷新邀请自己坐下区域
					ShowSitdownUI();
				}
			}
		}
	}
	/// <summary>
	/// 设置游戏开始玩家数据
	/// </summary>
	/// <param name="member"></param>
	public void SetInfo2(ClientProto.RoomMember member, int chairID, string roomID)
	{
		mChairID = chairID;
		mRoomID = roomID;

		//重置Player显示
		Init();
		//刷新游戏状态
		if(member != null)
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
			if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
			{
                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
                }
                if (mUIGame4PlayerPokerGame != null)
				{
					mUIGame4PlayerPokerGame.gameObject.SetActive(true);
					mUIGame4PlayerPokerGame.ShowPlayerInfo(member);
				}
			}
			else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
			{
                if (mUIGame4PlayerPokerGame != null)
                {
                    mUIGame4PlayerPokerGame.gameObject.SetActive(false);
                }

                if (mUIGame4PlayerPokerWatch != null)
                {
                    mUIGame4PlayerPokerWatch.gameObject.SetActive(true);
                    mUIGame4PlayerPokerWatch.ShowPlayerInfo(member);
				}
			}
		}else
		{
			if(mPokerRootObj != null)
			{
				mPokerRootObj.gameObject.SetActive(false);
            }
            if (mUIGame4PlayerPokerGame != null)
            {
                mUIGame4PlayerPokerGame.gameObject.SetActive(true);
            }
            if (mUIGame4PlayerPokerWatch != null)
            {
                mUIGame4PlayerPokerWatch.gameObject.SetActive(false);
            }
            if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
			{
				if(mInviteRootObj != null)
				{
					mInviteRootObj.gameObject.SetActive(true);
				}
				if(mSitdownRootObj != null)
				{
					mSitdownRootObj.gameObject.SetActive(false);
				}
			}
			else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
			{
				if(mInviteRootObj != null)
				{
					mInviteRootObj.gameObject.SetActive(false);
				}

				if(mSitdownRootObj != null)
				{
					//刷新邀请自己坐下区域
					ShowSitdownUI();
				}
			}
		}
	}
	public void SetMyPokerTurn()
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.SetShowMyTurn();
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.SetShowMyTurn();
			}
		}
	}
	public void ShowInviteOrSitdown(bool isInvite)
	{
		if(isInvite)
		{
			if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
			{
				mInviteRootObj.gameObject.SetActive(false);
				if (mSitdownRootObj != null)
				{
					ShowSitdownUI();
				}
			}
		}else
		{
			if(mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
			{
				mSitdownRootObj.gameObject.SetActive(false);
				if(mInviteRootObj != null)
				{
					mInviteRootObj.gameObject.SetActive(true);
				}
			}
		}
	}
	public void ShowInviteOrSitdown2(bool isInvite)
	{
		if(isInvite)
		{
			if (mInviteRootObj != null && mInviteRootObj.gameObject.activeSelf)
			{
				mInviteRootObj.gameObject.SetActive(false);
				if (mSitdownRootObj != null)
				{
					ShowSitdownUI();
				}
			}
		}else
		{
			if(mSitdownRootObj != null && mSitdownRootObj.gameObject.activeSelf)
			{
				mSitdownRootObj.gameObject.SetActive(false);
				if(mInviteRootObj != null)
				{
					mInviteRootObj.gameObject.SetActive(true);
				}
			}
		}
	}
	public void SetCurrentTurn()
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.SetCurrentState();
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.SetCurrentState();
			}
		}
	}
	public void SetCurrentTurn2()
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.SetCurrentState();
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.SetCurrentState();
			}
		}
	}
	/// <summary>
	/// 增加下注筹码
	/// </summary>
	/// <param name="type"></param>
	/// <param name="chip"></param>
	public void AddTurnJetton2(en_PlayerBetType type, long chip)
	{		
		//显示下注
		bool isWait = true;
		if(mUIGame4PlayerPokerGame != null && mUIGame4PlayerPokerGame.gameObject.activeSelf)
		{
			isWait = false;
		}else if(mUIGame4PlayerPokerWatch != null && mUIGame4PlayerPokerWatch.gameObject.activeSelf)
		{
			isWait = false;
		}
		if(isWait && chip > 0)
		{
			mPlayerStartUpChip.ReplayPlayerMove(ChipBeatType.FOLD, chip, false);
		}
		Debug.LogError("AddTurnChip：" + chip);
		//记录回合下注
		mTurnAllChip += chip;

		mBetState = (int)type;
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.PlayBet((TexaspokerProto.enTPBetState)type, mTurnAllChip);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.PlayBet((TexaspokerProto.enTPBetState)type, mTurnAllChip);
			}
		}
	}

	public void SetAddJetton2(int betType, int Chip)
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.SetBetSymbol(betType, Chip);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.SetBetSymbol(betType, Chip);
			}
		}
	}
	public bool IsSendCardPlaying()
	{
		return false;
	}
	public bool IsSendCardPlaying2()
	{
		return false;
	}

	public int GetBetState()
	{
		return mBetState;
	}

	public void RemovePlayerIcon()
	{
		mID = string.Empty;
		mName = string.Empty;
		mTurnAllChip = 0;
		mIsPlaying = false;
	}
	public long CalTurnTotalChip()
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				return mUIGame4PlayerPokerGame.GetJetton();
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				return mUIGame4PlayerPokerWatch.GetJetton();
			}
		}
		return 0;
	}

	void OnDestroy()
	{
		mUIGame4PlayerPokerGame = null;
		mUIGame4PlayerPokerWatch = null;
		mPokerRootObj = null;
		mInviteRootObj = null;
		mSitdownRootObj = null;
		mInviteButton = null;
		mSitdownButton = null;
	}

	public void CancelLook(float fTime =0f)
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			mUIGame4PlayerPokerGame.CancelLook(fTime);
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			mUIGame4PlayerPokerWatch.CancelLook(fTime);
		}
	}
	public void CancelLook2(float fTime = 0f)
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			mUIGame4PlayerPokerGame.CancelLook(fTime);
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			mUIGame4PlayerPokerWatch.CancelLook(fTime);
		}
	}

	private void InitPlayerButtonListen2()
	{
		
	}
	/// <summary>
	/// 移除Player邀请坐下按钮监听事件
	/// </summary>
	private void RemovePlayerButtonListen()
	{
		if(mInviteButton != null)
		{
			mInviteButton.onClick.RemoveListener(OnInvite);
		}
		if(mSitdownButton != null)
		{
			mSitdownButton.onClick.RemoveListener(OnSitdown);
		}
	}
	/// <summary>
	/// 获取回合总下注
	/// </summary>
	public long GetTurnChip2()
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				return mUIGame4PlayerPokerGame.GetJetton();
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				return mUIGame4PlayerPokerWatch.GetJetton();
			}
		}
		return 0;
	}

	public int GetBetState2()
	{
		return mBetState;
	}

	public void SetEmojInfo2(string emoj, float time)
	{
		if (mUIGame4PlayerPokerGame != mUIGame4PlayerPokerWatch && mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			mUIGame4PlayerPokerGame.SetEmojInfo(emoj, time);
		}
	}


	void OnInvite2()
	{
		SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
		Debug.Log("邀请好友");
	}

	public void SetSettlementChip2(long chip1, long chip2, long chip3)
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.SetGetChipsAnimation(chip1, chip2, chip3);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.SetGetChipsAnimation(chip1, chip2, chip3);
			}
		}
	}

	/// <summary>
	/// 获取Player用户ID
	/// </summary>
	/// <returns></returns>
	public string GetPlayerID2()
	{
		return mID;
	}

	/// <summary>
	/// 发牌动画是否在播放
	/// </summary>
	/// <returns></returns>
	public bool IsReceiveCardPlay2()
	{
		bool isPlay = false;
		if(gameObject.activeSelf && mIsPlaying)
		{
			isPlay = true; 
		}
		return isPlay;
	}

	/// <summary>
	/// 设置筹码
	/// </summary>
	/// <param name="chip"></param>
	public void SetChips2(long chip)
	{
		Debug.LogError("SetChips:" + GetChairID() + ":" + chip);
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.SetChips(chip);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.SetChips(chip);
			}
		}
	}

	/// <summary>
	/// 清空发牌时候状态
	/// </summary>
	public void ClearSendCardState2()
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.ClearSendCardState(true);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.ClearSendCardState(true);
			}
		}
	}

	/// <summary>
	/// 是否正在玩
	/// </summary>
	/// <returns></returns>
	public bool IsPlayingMinePoker2()
	{
		return mIsPlaying;
	}

	public void SendOnlyAnim2()
	{
		var anim = GetPokerSendAnim();
		if (anim != null)
			anim.PlayOnlyAnim();
	}

	public void SetBetState(int betState)
	{
		mBetState = betState;
	}

	public void SetBetState2(int betState)
	{
		mBetState = betState;
	}

	/// <summary>
	/// 恢复打牌状态
	/// </summary>
	public void RenewalPoker2()
	{
		if (mPlayerStartUpChip.transform.localScale.y == 1f)
		{
			mPlayerStartUpChip.Close();
		}
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.HandUp(false);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.HandUp(false);
			}
		}
	}

	public void SetTurnJetton2(long addChip)
	{
		Debug.LogError("SetTurnChip：" + addChip);
		mTurnAllChip = addChip;
	}

	/// <summary>
	/// 打牌状态
	/// </summary>
	public void SetPlayingtState2()
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.ShowHandCardBack();
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.ShowHandCardBack();
			}
		}
	}

	/// <summary>
	/// 刷新筹码显示
	/// </summary>
	public void UpdateChip(long chip)
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.SetjettonAndIsAllIn(chip, mIsPlaying);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.SetjettonAndIsAllIn(chip, mIsPlaying);
			}
		}
	}

	/// <summary>
	/// 刷新筹码显示
	/// </summary>
	public void UpdateChip2(long chip)
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.SetjettonAndIsAllIn(chip, mIsPlaying);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.SetjettonAndIsAllIn(chip, mIsPlaying);
			}
		}
	}

	/// <summary>
	/// 变为弃牌状态
	/// </summary>
	public void SetDiscardState2()
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.ShowDeathCard();
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.ShowDeathCard();
			}
		}
	}

	public Transform GetCheckOtherCardPos2()
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				return mUIGame4PlayerPokerGame.GetCheckOtherCardPosTran();
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				return mUIGame4PlayerPokerWatch.GetCheckOtherCardPosTran();
			}
		}
		return null;
	}

	public void SetLookCard(bool isLook)
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.SetLookCard(isLook);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.SetLookCard(isLook);
			}
		}
	}

	public void SetLookCard2(bool isLook)
	{
		if (mMode == en_UIGame4PlayerMode.enPlayerMode_Game)
		{
			if (mUIGame4PlayerPokerGame != null)
			{
				mUIGame4PlayerPokerGame.SetLookCard(isLook);
			}
		}
		else if (mMode == en_UIGame4PlayerMode.enPlayerMode_Watch)
		{
			if (mUIGame4PlayerPokerWatch != null)
			{
				mUIGame4PlayerPokerWatch.SetLookCard(isLook);
			}
		}
	}

	/// <summary>
	/// 显示邀请坐下区域ui
	/// </summary>
	public void ShowSitdownUI2()
	{
		if (mSitdownRootObj != null)
		{
			mSitdownRootObj.gameObject.SetActive(true);
			//检查金币,按汇合条件下的最低门票的两倍计算
			if (LoginManager.GetInstance().GetAccountBaseInfo().coin < UIGame4Root.GetInstance().GetTableMinCoin() * 2)
			{
				mSitdownButton.enabled = true;
				mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(false);
			}
			else
			{
				mSitdownButton.enabled = true;
				mSitdownRootObj.transform.Find("jiantou").gameObject.SetActive(true);
			}
		}
	}

	public void SetMemberType2(en_UIGame4PlayerMode mode, bool state)
	{
		PlayerInit();
		mMode = mode;
		gameObject.SetActive(state);
	}

	/// <summary>
	/// 设置历史记录中的玩家信息
	/// </summary>
	public void SetHistoryInfo(TexaspokerProto.hisMemberInfo info, bool state)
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
			mUIGame4PlayerPokerGame.GameOverInfo(info, state);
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
			mUIGame4PlayerPokerGame.ResetPlayerUI();
		}
	}

	/// <summary>
	/// 设置历史记录中的玩家信息
	/// </summary>
	public void SetHistoryInfo2(TexaspokerProto.hisMemberInfo info, bool state)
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
			mUIGame4PlayerPokerGame.GameOverInfo(info, state);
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
			mUIGame4PlayerPokerGame.ResetPlayerUI();
		}
	}
}
