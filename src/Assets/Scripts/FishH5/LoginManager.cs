/*
 * Runs the client's account flow. It builds register, login, room-query, ad-URL and language
 * requests as JSON and sends them through __GameNetManager, then handles the matching server
 * replies. The replies fill shared state such as account info, game and server lists, and display
 * flags, which later handlers and getters read. On_CMD_GAMELIST decides where the UI goes after
 * login. The app identifier is matched once against built-in identifier groups to pick a variant,
 * which is cached in a static and drives the static layout flags and some routing. Init registers
 * the reply handlers, so it has to run before replies are expected, and OnDestroy removes them.
 */
using System;
using ClientProto;
using UnityEngine;

public sealed partial class LoginManager : LMMonoSingleton<LoginManager>
{
	/// <summary>
	/// Name and password of a registration still waiting for its reply, kept so On_CMD_REGISTER can
	/// save them and log in; a second Register call before the reply overwrites them.
	/// </summary>
	private string mNewRegisteName;

	private string mNewRegistePassword;

	private AudioClip mForNormalBgm;

	private AudioClip mForFishBgm;

	/// <summary>
	/// Set only by a successful login reply and cleared by Init, so it is null before login.
	/// </summary>
	public AccountBaseInfo mAccountBaseInfo;

	public SC_CMD_GAMELIST_body mGameListBody;

	public SC_CMD_SERVERLIST_body mServerListBody;

	private bool mIsShowChat;

	private bool mIsShowChat_game5;

	private bool mIsDownloadNow;

	private string mCurrentIp;

	private int[] mGames_skin5;

	private int[] mGames_skin6;

	private int mOpenCenterGameId;

	private bool bChips;

	private bool bOpenDomino;

	public static bool IsSkin5 = false;

	public static bool IsSkin6 = false;

	public static bool IsVerticalMode = false;

	public static bool IsSkin12 = false;

	public static bool IsSkin11 = false;

	public static bool IsBankRequireRule = true;

	public static bool IsOpenDomino = false;

	public static bool IsOpen7Poker = false;

	public static bool isGetAdUrl = false;

	public static bool isDuoMiNo = false;

	/// <summary>
	/// Sent as the client version in both login and register requests.
	/// </summary>
	public static int version = 218;

	public string mBackLoginReason = string.Empty;

	/// <summary>
	/// Sent as the website flag in login and register requests.
	/// </summary>
	public static bool isDownLoadFromWebSite = true;

	/// <summary>
	/// Starts true, so before a login reply arrives getIsShowCashier and IsVIPMode both report
	/// true.
	/// </summary>
	private bool mIsShowCashier_H5 = true;

	/// <summary>
	/// Holds the realtimeSinceStartup seen by the latest Update; the initial -1 makes
	/// OnApplicationFocus ignore focus events before any frame has run.
	/// </summary>
	public float focusTime = -1f;

	/// <summary>
	/// Filled only when a login reply carries the outdated-version error, and opened by
	/// callback_gotoUpdate.
	/// </summary>
	private string mUpdateUrl_H5 = string.Empty;

	/// <summary>
	/// The first entry is also the app id sent from a Windows player and the fallback when no
	/// identifier group matches.
	/// </summary>
	public static string[] NORMAL_APP_ID = new string[1]
	{
		"com.psnwer.nsp"
	};

	public static string NORMAL_APP_LIVE_ID = "com.CalriTia.THGameLive";

	/// <summary>
	/// Each entry is a comma-separated group of identifiers; a match in the entry at index i
	/// resolves to the enH_Type whose value is i + 1.
	/// </summary>
	private static string[] s_HUANPI_APP_ID = new string[25]
	{
		"com.spi.soer,com.qlxq.lxgk,com.fixbig.fix,com.fixbig.fix2",
		"com.cjscm.bcwo,com.hunsan.pr,com.erskin.er,com.erskin.er2",
		"com.acpae.oer,com.haixing.bucuo,com.haixing.bucuo2",
		"com.mamin.sgcba,com.puset.bli,com.shangpin.hong,com.shangpin.hong2",
		"com.tangkas.eig,com.tangkas.eig2",
		"com.kuafen.ideb,com.fengkuang.bbb,com.fengkuang.bbb2",
		"com.sqq.be4,com.verydd.nnn,com.verydd.nnn2",
		"com.eighter.eiger,com.eighter.eiger2",
		"com.giu.lakg,com.ggg.hong,com.ggg.hong2",
		"com.chidouzi.chi,com.chidouzi.chi2",
		"com.huifeng.sss",
		"com.sonyoutu.bbd2222",
		"com.pabu.dsfz,com.sgp.swd,com.sgp.swd2",
		"com.willfine.fun,com.willfine.fun2",
		"com.roul.ette,com.roul.tte",
		"com.sixten.spl,com.sixten.spl2",
		"com.sonyoutu.bbd",
		"com.svtm.fegw,com.svtm.fegw2",
		"com.edwcs.fced,com.edwcs.fced2",
		"net.hawkeagle.game,com.ndcb.fgcw,com.ndcb.fgcw2",
		"com.ttneg.fxg,com.ttneg.fxg2",
		"net.games.mkv,com.dssg.cceg,com.dssg.cceg2",
		"com.wtgtc.hgtc,com.wttc.hghs,com.wttc.hghs2",
		"com.ecwt.begc,com.ecwt.begc2",
		"com.wtca.gctw,com.wtca.gctw2"
	};

	/// <summary>
	/// Filled as a side effect of GetNameType with the matched identifier, or with the first
	/// identifier of the matched group.
	/// </summary>
	private static string sCurrentVersion = string.Empty;

	/// <summary>
	/// None is the "not resolved yet" sentinel for the lazy lookup in GetType4Huanpi.
	/// </summary>
	private static LoginManager.enH_Type m_enType4Huanpi = LoginManager.enH_Type.None;

	private static bool m_bHasGetHuanpi = false;

	public string GetAppID
	{
		get
		{
			// Reading GetType4Huanpi first forces the lookup, which is what fills sCurrentVersion.
			if (GetType4Huanpi != LoginManager.enH_Type.None)
			{
				return sCurrentVersion;
			}
			return string.Empty;
		}
	}

	public AudioClip gForNormalBgm
	{
		get
		{
			return mForNormalBgm;
		}
		private set
		{
			mForNormalBgm = value;
		}
	}

	public AudioClip gForFishBgm
	{
		get
		{
			return mForFishBgm;
		}
		private set
		{
			mForFishBgm = value;
		}
	}

	internal string gCurrentIp
	{
		get
		{
			return mCurrentIp;
		}
		set
		{
			mCurrentIp = value;
		}
	}

	public int[] gGames_skin5
	{
		get
		{
			return mGames_skin5;
		}
		private set
		{
			mGames_skin5 = value;
		}
	}

	internal int[] gGames_skin6
	{
		get
		{
			return mGames_skin6;
		}
		private set
		{
			mGames_skin6 = value;
		}
	}

	internal int gOpenCenterGameId
	{
		get
		{
			return mOpenCenterGameId;
		}
		private set
		{
			mOpenCenterGameId = value;
		}
	}

	public bool gChips
	{
		get
		{
			return bChips;
		}
		private set
		{
			bChips = value;
		}
	}

	internal bool gOpenDomino
	{
		get
		{
			return bOpenDomino;
		}
		private set
		{
			bOpenDomino = value;
		}
	}

	internal bool gIsDownloadNow
	{
		get
		{
			return mIsDownloadNow;
		}
		private set
		{
			mIsDownloadNow = value;
		}
	}

	internal string gUpdateUrl_H5
	{
		get
		{
			return mUpdateUrl_H5;
		}
	}

	public bool IsHuanpi
	{
		get
		{
			// True for values 1 through 25, which are the types that come from s_HUANPI_APP_ID;
			// Normal (0) and Normal_Live (-1) give false.
			if (1 <= (int)GetType4Huanpi && GetType4Huanpi < LoginManager.enH_Type.End)
			{
				return true;
			}
			return false;
		}
	}

	public bool IsVIPMode_BankCheckBox
	{
		get
		{
			// True only for Huanpi_11_COPY, which has value 17 and so matches the group at index
			// 16 of s_HUANPI_APP_ID.
			return is_huanpi_11_copy();
		}
	}

	public SC_CMD_GAMELIST_body getGameList()
	{
		return mGameListBody;
	}

	public void SetBgm(AudioClip normalBgm, AudioClip fishBgm)
	{
		gForNormalBgm = normalBgm;
		gForFishBgm = fishBgm;
	}

	/// <summary>
	/// Chooses the screen after login. Without the cashier, or in the live app off Windows, it
	/// resumes the current game if one is set and otherwise goes to the lobby. Some variants, or
	/// chips mode, go straight to the lobby. Every other case shows the announcement page.
	/// </summary>
	private void On_CMD_GAMELIST(JsonWrapper stData)
	{
		UIManager.CloseUI(UIManager.UI_LOADING);
		if (stData != null)
		{
			SC_CMD_GAMELIST sC_CMD_GAMELIST = JsonUtility.FromJson<SC_CMD_GAMELIST>(stData.jsonData);
			if (sC_CMD_GAMELIST != null)
			{
				UIManager.CloseUI(UIManager.WaitingUI);
				mGameListBody = sC_CMD_GAMELIST.body;
				// GetAccount clears the current game before logging in, so this check finds no
				// game unless something sets one in between.
				if (!getIsShowCashier())
				{
					if (LMMonoSingleton<LobbyManager>.GetInstance().getCurrentGame() != null)
					{
						__StateStack.SwitchState("CStateGame", false);
					}
					else
					{
						LMMonoSingleton<LoginManager>.GetInstance().GotoLobby();
					}
				}
				else if (Application.identifier == NORMAL_APP_LIVE_ID && Application.platform != RuntimePlatform.WindowsPlayer)
				{
					if (LMMonoSingleton<LobbyManager>.GetInstance().getCurrentGame() != null)
					{
						__StateStack.SwitchState("CStateGame", false);
					}
					else
					{
						LMMonoSingleton<LoginManager>.GetInstance().GotoLobby();
					}
				}
				else if (gChips || is_huanpi_12() || is_huanpi_11() || is_huanpi_5() || is_huanpi_6() || is_huanpi_15() || is_huanpi_16())
				{
					LMMonoSingleton<LoginManager>.GetInstance().GotoLobby();
				}
				else
				{
					ShowAnnouncementPage(null);
				}
			}
			else
			{
				Debug.LogError("Actor is not create !!!");
			}
		}
	}

	/// <summary>
	/// Reply to GoGame. It enters the game only when the server reports the player is inside a
	/// room, using the game and room ids from the reply; otherwise it does nothing beyond closing
	/// the loading UI.
	/// </summary>
	private void On_CMD_QUERY_CURRENTFIXROOM(JsonWrapper stData)
	{
		UIManager.CloseUI(UIManager.UI_LOADING);
		if (stData != null)
		{
			SC_CMD_QUERY_CURRENTFIXROOM sC_CMD_QUERY_CURRENTFIXROOM = JsonUtility.FromJson<SC_CMD_QUERY_CURRENTFIXROOM>(stData.jsonData);
			if (sC_CMD_QUERY_CURRENTFIXROOM != null && sC_CMD_QUERY_CURRENTFIXROOM.body != null && sC_CMD_QUERY_CURRENTFIXROOM.body.isInRoom)
			{
				string gameid = sC_CMD_QUERY_CURRENTFIXROOM.body.gameid;
				string roomid = sC_CMD_QUERY_CURRENTFIXROOM.body.roomid;
				LMMonoSingleton<LobbyManager>.GetInstance().EnterGame(gameid, roomid, -1L);
			}
		}
	}

	public void Register(string name, string psw, string email, string phone_number)
	{
		// The waiting UI stays open until On_CMD_REGISTER closes it.
		UIManager.OpenUI(UIManager.WaitingUI, false);
		mNewRegisteName = name;
		mNewRegistePassword = psw;
		CS_CMD_REGISTER cS_CMD_REGISTER = new CS_CMD_REGISTER();
		cS_CMD_REGISTER.cmd = 2;
		cS_CMD_REGISTER.body = new CS_CMD_REGISTER_body();
		cS_CMD_REGISTER.body.account = name;
		cS_CMD_REGISTER.body.password = psw;
		cS_CMD_REGISTER.body.email = email;
		cS_CMD_REGISTER.body.phone = phone_number;
		cS_CMD_REGISTER.body.website = isDownLoadFromWebSite;
		// A Windows player has no meaningful Application.identifier for the server, so it sends
		// the first normal app id instead.
		cS_CMD_REGISTER.body.appid = ((Application.platform != RuntimePlatform.WindowsPlayer) ? Application.identifier : NORMAL_APP_ID[0]);
		cS_CMD_REGISTER.body.version = version;
		cS_CMD_REGISTER.body.media = "android";
		cS_CMD_REGISTER.body.language = (int)UIDropDown.GetSelectLanguage();
		string message = JsonUtility.ToJson(cS_CMD_REGISTER);
		__GameNetManager.SendMsg(message, false);
	}

	private void On_CMD_REGISTER(JsonWrapper stData)
	{
		UIManager.CloseUI(UIManager.WaitingUI);
		if (stData != null)
		{
			// Unlike the other handlers, this reads body without a null check, so a reply without
			// a body would throw here.
			SC_CMD_REGISTER sC_CMD_REGISTER = stData.Parse<SC_CMD_REGISTER>();
			if (sC_CMD_REGISTER.body.result)
			{
				GameObject gameObject = UIManager.OpenUI(UIManager.GetTipsUI(), false);
				if (gameObject != null)
				{
					UITipsPage component = gameObject.GetComponent<UITipsPage>();
					if (component != null)
					{
						component.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_REGISTER_SUCCESS), 1f);
					}
				}
				UIManager.CloseUI(UIManager.RegisterUI);
				// The credentials come from the fields stored by Register, not from the reply.
				PlayerPrefs.SetString(PrefsTag.StringPrefs.Username, mNewRegisteName);
				PlayerPrefs.SetString(PrefsTag.StringPrefs.Password, mNewRegistePassword);
				UILoginPage.GetSingletonLogin().setAccount(mNewRegisteName, mNewRegistePassword);
				// Filling the login page and pressing its login button chains registration
				// straight into a normal login.
				UILoginPage.GetSingletonLogin().LoginButtonClick();
			}
			else
			{
				GameManager.tran(sC_CMD_REGISTER.body.errmsg, GameManager.MsgType.enType_Box, string.Empty);
			}
		}
	}

	public void GetAccount(string name, string psw, bool Login_twice = false)
	{
		Debug.LogError("APPiD:" + Application.identifier);
		// Clearing the current game here is what makes the later On_CMD_GAMELIST route to the
		// lobby instead of back into a game.
		LMMonoSingleton<LobbyManager>.GetInstance().setCurrentGame(null);
		UIManager.OpenUI(UIManager.WaitingUI, false);
		CS_CMD_LOGIN cS_CMD_LOGIN = new CS_CMD_LOGIN();
		cS_CMD_LOGIN.cmd = 1;
		cS_CMD_LOGIN.body = new CS_CMD_LOGIN_body();
		cS_CMD_LOGIN.body.account = name;
		cS_CMD_LOGIN.body.password = psw;
		cS_CMD_LOGIN.body.version = version;
		cS_CMD_LOGIN.body.isLoginTwice = Login_twice;
		cS_CMD_LOGIN.body.deviceToken = Boot.GetInstance().deviceToken;
		// Same Windows fallback to the first normal app id as in Register.
		cS_CMD_LOGIN.body.appId = ((Application.platform != RuntimePlatform.WindowsPlayer) ? Application.identifier : NORMAL_APP_ID[0]);
		cS_CMD_LOGIN.body.website = isDownLoadFromWebSite;
		cS_CMD_LOGIN.body.media = "android";
		cS_CMD_LOGIN.body.language = (int)UIDropDown.GetSelectLanguage();
		Debug.LogError("loginReq.body.deviceToken:" + cS_CMD_LOGIN.body.deviceToken);
		string message = JsonUtility.ToJson(cS_CMD_LOGIN);
		__GameNetManager.SendMsg(message, false);
	}

	/// <summary>
	/// Handles the login reply. The download base is stored even when the login fails. On success
	/// the waiting UI stays open, because On_CMD_GAMELIST closes it later.
	/// </summary>
	private void On_CMD_LOGIN(JsonWrapper stData)
	{
		if (stData != null)
		{
			SC_CMD_LOGIN sC_CMD_LOGIN = JsonUtility.FromJson<SC_CMD_LOGIN>(stData.jsonData);
			gCurrentIp = sC_CMD_LOGIN.body.gameDownloadUrlBase;
			if (sC_CMD_LOGIN.body.result)
			{
				mAccountBaseInfo = sC_CMD_LOGIN.body.data;
				mIsShowCashier_H5 = sC_CMD_LOGIN.body.isShowCashier;
				mIsShowChat = sC_CMD_LOGIN.body.isShowChat;
				mIsShowChat_game5 = sC_CMD_LOGIN.body.isShowChat_game5;
				gGames_skin5 = sC_CMD_LOGIN.body.gameId;
				gChips = sC_CMD_LOGIN.body.isChips;
				gGames_skin6 = sC_CMD_LOGIN.body.newIconGameId;
				gOpenCenterGameId = sC_CMD_LOGIN.body.centerGameId;
				PlayerPrefs.SetString(H5StringKey.KEY_H5LOGOBG, sC_CMD_LOGIN.body.logoUrl);
				// Stores the chips flag as one of two preset int values, so it is known on a later
				// launch before any login reply.
				PlayerPrefs.SetInt(H5StringKey.KEY_H5ISSKIN6, gChips ? H5StringKey.VALUE_H5LOGOBG_IS_SKIN6_YES : H5StringKey.VALUE_H5LOGOBG_IS_SKIN6_NO);
			}
			else
			{
				UIManager.CloseUI(UIManager.WaitingUI);
				GameObject item = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
				if (item != null)
				{
					UIMessageBoxPage component = item.GetComponent<UIMessageBoxPage>();
					if (component != null)
					{
						// This error text is the one case that gets the outdated-version box with
						// an update button; every other error closes that box and is shown through
						// GameManager.tran.
						if (sC_CMD_LOGIN.body.errmsg == "329")
						{
							Debug.LogError("loginRes.body.updateUrl:" + sC_CMD_LOGIN.body.updateUrl);
							mUpdateUrl_H5 = sC_CMD_LOGIN.body.updateUrl;
							component.ShowBoxContent(MessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE), LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_VERSION_IS_OLD), callback_gotoUpdate);
						}
						else
						{
							UIManager.CloseUI(UIManager.GetMessageBoxUI());
							GameManager.tran(sC_CMD_LOGIN.body.errmsg, GameManager.MsgType.enType_Box, string.Empty);
						}
					}
				}
				Debug.LogError("Login Account Failed !!! Error Msg : " + sC_CMD_LOGIN.body.errmsg);
			}
		}
	}

	private void callback_gotoUpdate(MessageButtonType obj)
	{
		UIManager.CloseUI(UIManager.GetMessageBoxUI());
		Application.OpenURL(mUpdateUrl_H5);
	}

	/// <summary>
	/// Switches to the home state and then asks the server whether the player is already in a fixed
	/// room for game id "4"; the reply goes to On_CMD_QUERY_CURRENTFIXROOM.
	/// </summary>
	public void GotoLobby()
	{
		LMMonoSingleton<GameManager>.GetInstance().setIsChaoGuo(true);
		LMMonoSingleton<GameManager>.GetInstance().SetNextFunc(enFunc.enFunc_Default);
		__StateStack.SwitchState("CStateHome", false);
		LMMonoSingleton<LoginManager>.GetInstance().GoGame("4");
	}

	private void ShowAnnouncementPage(string msg)
	{
		GameObject gameObject = UIManager.OpenUI(UIManager.AnnouncementUI, false);
		if (gameObject != null)
		{
			UIAnnouncementPage component = gameObject.GetComponent<UIAnnouncementPage>();
			if (component != null)
			{
				component.SetMessageBox(msg);
			}
		}
	}

	public void GoGame(string id)
	{
		UIManager.OpenUI(UIManager.WaitingUI, false);
		CS_CMD_QUERY_CURRENTFIXROOM cS_CMD_QUERY_CURRENTFIXROOM = new CS_CMD_QUERY_CURRENTFIXROOM();
		// Command 46 is the one whose reply is registered to On_CMD_QUERY_CURRENTFIXROOM.
		cS_CMD_QUERY_CURRENTFIXROOM.cmd = 46;
		cS_CMD_QUERY_CURRENTFIXROOM.body = new CS_CMD_QUERY_CURRENTFIXROOM_body();
		cS_CMD_QUERY_CURRENTFIXROOM.body.gameid = id;
		string message = JsonUtility.ToJson(cS_CMD_QUERY_CURRENTFIXROOM);
		__GameNetManager.SendMsg(message, false);
	}

	private void On_CMD_SERVERLIST(JsonWrapper stData)
	{
		if (stData != null)
		{
			SC_CMD_SERVERLIST sC_CMD_SERVERLIST = JsonUtility.FromJson<SC_CMD_SERVERLIST>(stData.jsonData);
			if (sC_CMD_SERVERLIST != null)
			{
				mServerListBody = sC_CMD_SERVERLIST.body;
			}
			else
			{
				Debug.LogError("Actor is not create !!!");
			}
		}
	}

	public ClientProto.AccountBaseInfo GetAccountBaseInfo()
	{
		return mAccountBaseInfo;
	}

	public SC_CMD_SERVERLIST_body getServerList()
	{
		return mServerListBody;
	}

	/// <summary>
	/// Needs a prior successful login, because mAccountBaseInfo is null until On_CMD_LOGIN sets it.
	/// </summary>
	public void setAllCoin(long _A)
	{
		Debug.LogError("SetAllCoin:" + _A);
		mAccountBaseInfo.coin = _A;
	}

	public bool getIsShowCashier()
	{
		return mIsShowCashier_H5;
	}

	public bool getShowChat()
	{
		return mIsShowChat;
	}

	public bool getShowChat_game5()
	{
		return mIsShowChat_game5;
	}

	/// <summary>
	/// Resets the cached server data, registers the reply handlers and computes the static layout
	/// flags from the resolved app type.
	/// </summary>
	public void Init()
	{
		mNewRegisteName = null;
		mNewRegistePassword = null;
		mAccountBaseInfo = null;
		mGameListBody = null;
		mServerListBody = null;
		regist_msg();
		IsSkin5 = is_huanpi_5();
		IsSkin6 = is_huanpi_6();
		if (is_huanpi_5() || is_huanpi_6() || is_huanpi_12() || is_huanpi_15() || is_huanpi_16())
		{
			IsVerticalMode = true;
		}
		else
		{
			IsVerticalMode = false;
		}
		// This assignment runs after the branch above, so IsVerticalMode ends up true for every
		// type.
		IsVerticalMode = true;
		if (is_huanpi_12())
		{
			IsSkin12 = true;
		}
		else
		{
			IsSkin12 = false;
		}
		if (is_huanpi_11())
		{
			IsSkin11 = true;
		}
		else
		{
			IsSkin11 = false;
		}
		IsBankRequireRule = true;
		// The range covers values 18 to 25, which are the groups at indexes 17 to 24 of
		// s_HUANPI_APP_ID.
		if (GetType4Huanpi >= LoginManager.enH_Type.Huanpi_17 && GetType4Huanpi <= LoginManager.enH_Type.Huanpi_24)
		{
			gOpenDomino = true;
		}
		else
		{
			gOpenDomino = false;
		}
	}

	/// <summary>
	/// Used as the Array.FindIndex predicate: it splits one group on commas and checks each
	/// identifier against Application.identifier with CompareTo.
	/// </summary>
	private static bool HuanpiName(string stName)
	{
		string[] array = stName.Split(',');
		if (array != null)
		{
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i].CompareTo(Application.identifier) == 0)
				{
					return true;
				}
			}
		}
		return false;
	}

	private void gotoLobby(MessageButtonType obj)
	{
		UIManager.CloseUI(UIManager.GetMessageBoxUI());
	}

	/// <summary>
	/// Both branches return mIsShowCashier_H5, so the bank check box variant does not change the
	/// result.
	/// </summary>
	public bool IsVIPMode()
	{
		if (mIsShowCashier_H5 && IsVIPMode_BankCheckBox)
		{
			return true;
		}
		return mIsShowCashier_H5;
	}

	private static bool is_huanpi_12()
	{
		return GetType4Huanpi == LoginManager.enH_Type.Huanpi_12;
	}

	private static bool is_huanpi_5()
	{
		return GetType4Huanpi == LoginManager.enH_Type.Huanpi_5;
	}

	private static bool is_huanpi_6()
	{
		return GetType4Huanpi == LoginManager.enH_Type.Huanpi_6;
	}

	public static bool is_huanpi_22()
	{
		return GetType4Huanpi == LoginManager.enH_Type.Huanpi_22;
	}

	public void GetAdUrl()
	{
		LMMonoSingleton<LobbyManager>.GetInstance().setCurrentGame(null);
		UIManager.OpenUI(UIManager.UI_LOADING, false);
		CS_GET_URL_AD cS_GET_URL_AD = new CS_GET_URL_AD();
		cS_GET_URL_AD.appId = ((Application.platform != RuntimePlatform.WindowsPlayer) ? Application.identifier : NORMAL_APP_ID[0]);
		cS_GET_URL_AD.cmd = 83;
		string message = JsonUtility.ToJson(cS_GET_URL_AD);
		__GameNetManager.SendMsg(message, false);
	}

	/// <summary>
	/// Marks the ad request as answered whenever any reply arrives, but opens the ad page only when
	/// the server asks for it and gives a non-empty URL.
	/// </summary>
	private void On_CMD_GET_URL_AD(JsonWrapper stData)
	{
		UIManager.CloseUI(UIManager.UI_LOADING);
		if (stData != null)
		{
			SC_GET_URL_AD sC_GET_URL_AD = JsonUtility.FromJson<SC_GET_URL_AD>(stData.jsonData);
			isGetAdUrl = true;
			if (sC_GET_URL_AD.isShow && sC_GET_URL_AD.url != null && sC_GET_URL_AD.url != string.Empty)
			{
				GameObject gameObject = UIManager.OpenUI(UIManager.UrlAdsUI, false);
				if (gameObject != null)
				{
					gameObject.GetComponent<UIUrlAds>().ShowUrl(sC_GET_URL_AD.url);
				}
			}
		}
	}

	private void On_CMD_SYNCPUSH_ASSETCHG(JsonWrapper stData)
	{
	}

	public void LanguageChoose()
	{
		CS_LANGUAGE_CHOOSE cS_LANGUAGE_CHOOSE = new CS_LANGUAGE_CHOOSE();
		// Sends the language currently chosen in the dropdown as command 102; this class registers
		// no handler for its reply.
		cS_LANGUAGE_CHOOSE.cmd = 102;
		cS_LANGUAGE_CHOOSE.language = (int)UIDropDown.GetSelectLanguage();
		string message = JsonUtility.ToJson(cS_LANGUAGE_CHOOSE);
		__GameNetManager.SendMsg(message, false);
	}

	private static bool is_huanpi_11()
	{
		return GetType4Huanpi == LoginManager.enH_Type.Huanpi_11;
	}

	private void OnApplicationFocus(bool focus)
	{
		UnityEngine.Debug.LogError("applicationFocus:" + focus + ":" + focusTime + ":" + Time.realtimeSinceStartup);
		// Opens the loading UI when focus returns more than 200 seconds after the last Update,
		// except on the login screen. For example, a last frame at 1000 s and a return at 1300 s
		// gives a gap of 300, which is over 200, so the loading UI opens.
		if (focus && focusTime > 0f && Time.realtimeSinceStartup - focusTime > 200f && __StateStack._NowStateScriptName() != "CStateLogin")
		{
			UIManager.OpenUI(UIManager.UI_LOADING, false);
		}
	}

	private void Update()
	{
		focusTime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// Matches in priority order: a normal id, then the live id, then the identifier groups. When
	/// nothing matches it falls back to Normal, so the result is never None. For example, a match
	/// in the group at index 4 gives value 5 (Huanpi_5), and sCurrentVersion becomes that group's
	/// first identifier.
	/// </summary>
	private static LoginManager.enH_Type GetNameType()
	{
		LoginManager.enH_Type type = LoginManager.enH_Type.None;
		string identifier = Application.identifier;
		for (int i = 0; i < NORMAL_APP_ID.Length; i++)
		{
			if (identifier.CompareTo(NORMAL_APP_ID[i]) == 0)
			{
				type = LoginManager.enH_Type.Normal;
				sCurrentVersion = NORMAL_APP_ID[i];
				break;
			}
		}
		if (type == LoginManager.enH_Type.None && identifier.CompareTo(NORMAL_APP_LIVE_ID) == 0)
		{
			type = LoginManager.enH_Type.Normal_Live;
			sCurrentVersion = NORMAL_APP_LIVE_ID;
		}
		if (type == LoginManager.enH_Type.None && s_HUANPI_APP_ID != null)
		{
			int num = Array.FindIndex(s_HUANPI_APP_ID, HuanpiName);
			if (0 <= num && num < s_HUANPI_APP_ID.Length)
			{
				type = (LoginManager.enH_Type)(1 + num);
				sCurrentVersion = s_HUANPI_APP_ID[num].Split(',')[0];
			}
		}
		if (type == LoginManager.enH_Type.None)
		{
			type = LoginManager.enH_Type.Normal;
			sCurrentVersion = NORMAL_APP_ID[0];
		}
		UnityEngine.Debug.Log("------get huanpi name is :::::  " + (int)type + " " + type);
		return type;
	}

	/// <summary>
	/// Resolves the type once and caches it. Because GetNameType never returns None, later reads do
	/// not repeat the lookup.
	/// </summary>
	private static LoginManager.enH_Type GetType4Huanpi
	{
		get
		{
			if (m_enType4Huanpi == LoginManager.enH_Type.None)
			{
				m_enType4Huanpi = GetNameType();
			}
			return m_enType4Huanpi;
		}
	}

	/// <summary>
	/// Pairs with UnRegist_msg, which removes the same seven handlers when the object is destroyed.
	/// </summary>
	private void regist_msg()
	{
		__GameNetManager.AddNetCmdCallBack(CmdType.CMD_REGISTER, On_CMD_REGISTER);
		__GameNetManager.AddNetCmdCallBack(CmdType.CMD_LOGIN, On_CMD_LOGIN);
		__GameNetManager.AddNetCmdCallBack(CmdType.CMD_GAMELIST, On_CMD_GAMELIST);
		__GameNetManager.AddNetCmdCallBack(CmdType.CMD_SERVERLIST, On_CMD_SERVERLIST);
		__GameNetManager.AddNetCmdCallBack(CmdType.CMD_QUERY_CURRENTFIXROOM, On_CMD_QUERY_CURRENTFIXROOM);
		__GameNetManager.AddNetCmdCallBack(CmdType.CMD_ASSET_CHG, On_CMD_SYNCPUSH_ASSETCHG);
		__GameNetManager.AddNetCmdCallBack(CmdType.CMD_GET_URL_AD, On_CMD_GET_URL_AD);
	}

	private void UnRegist_msg()
	{
		__GameNetManager.RevertNetCmdCallBack(CmdType.CMD_REGISTER, On_CMD_REGISTER);
		__GameNetManager.RevertNetCmdCallBack(CmdType.CMD_LOGIN, On_CMD_LOGIN);
		__GameNetManager.RevertNetCmdCallBack(CmdType.CMD_GAMELIST, On_CMD_GAMELIST);
		__GameNetManager.RevertNetCmdCallBack(CmdType.CMD_SERVERLIST, On_CMD_SERVERLIST);
		__GameNetManager.RevertNetCmdCallBack(CmdType.CMD_QUERY_CURRENTFIXROOM, On_CMD_QUERY_CURRENTFIXROOM);
		__GameNetManager.RevertNetCmdCallBack(CmdType.CMD_ASSET_CHG, On_CMD_SYNCPUSH_ASSETCHG);
		__GameNetManager.RevertNetCmdCallBack(CmdType.CMD_GET_URL_AD, On_CMD_GET_URL_AD);
	}

	private void OnDestroy()
	{
		UnRegist_msg();
	}

	private static bool is_huanpi_15()
	{
		return GetType4Huanpi == LoginManager.enH_Type.Huanpi_15;
	}

	private static bool is_huanpi_11_copy()
	{
		return GetType4Huanpi == LoginManager.enH_Type.Huanpi_11_COPY;
	}

	private static bool is_huanpi_16()
	{
		return GetType4Huanpi == LoginManager.enH_Type.Huanpi_16;
	}

	/// <summary>
	/// Values 1 to 25 line up with the indexes of s_HUANPI_APP_ID plus one. Because Huanpi_11_COPY
	/// takes 17, the names Huanpi_17 to Huanpi_24 carry the values 18 to 25. End is the exclusive
	/// upper bound used by IsHuanpi.
	/// </summary>
	private enum enH_Type
	{
		None = int.MinValue,
		Normal_Live = -1,
		Normal = 0,
		Huanpi_1 = 1,
		Huanpi_2 = 2,
		Huanpi_3 = 3,
		Huanpi_4 = 4,
		Huanpi_5 = 5,
		Huanpi_6 = 6,
		Huanpi_7 = 7,
		Huanpi_8 = 8,
		Huanpi_9 = 9,
		Huanpi_10 = 10,
		Huanpi_11 = 11,
		Huanpi_12 = 12,
		Huanpi_13 = 13,
		Huanpi_14 = 14,
		Huanpi_15 = 15,
		Huanpi_16 = 16,
		Huanpi_11_COPY = 17,
		Huanpi_17 = 18,
		Huanpi_18 = 19,
		Huanpi_19 = 20,
		Huanpi_20 = 21,
		Huanpi_21 = 22,
		Huanpi_22 = 23,
		Huanpi_23 = 24,
		Huanpi_24 = 25,
		End = 26
	}
}
