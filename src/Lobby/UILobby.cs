using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The lobby page: the player bar, the carousel of games, and the room page of the game the player picks.</summary>
public class UILobby : MonoBehaviour
{
    /// <summary>The room page of each game id; a game's page comes with its game. The page is told its game id
    /// (Initialize).</summary>
    static readonly Dictionary<string, string> RoomPages = new Dictionary<string, string>
    {
        { "4", UIManager.Game4RoomUI },
        { "6", UIManager.SevenRoomUI },
        { "7", UIManager.RouletteRoomUI },
        { "13", UIManager.RouletteRoomUI },
        { "14", UIManager.Big2RoomUI },
        { "5", UIManager.DominoHallUI },
        { "17", UIManager.SlotMachineUI },
        { "25", UIManager.Room25UI },
        { "30", UIManager.JokerRoomUI },
        { "40", UIManager.LotteryUI },
    };

    [SerializeField]
    private UIPlayerInfo mPlayerInfo;
    [SerializeField]
    private InfiniteLoopView mGameLoopView;
    [SerializeField]
    private UINetPing mNetPing;
    [SerializeField]
    private Button mMailButton;
    [SerializeField]
    private Button mJackpotButton;
    [SerializeField]
    private Button mQuickSeatButton;
    [SerializeField]
    private Button mStoreButton;
    [SerializeField]
    private Button mBankButton;
    [SerializeField]
    private Button mSettingButton;

    public static UILobby Instance { get; private set; }

    void Awake()
    {
        Instance = this;
        mSettingButton.onClick.AddListener(OnSettingButtonClick);
        mMailButton.onClick.AddListener(() => OpenPage(UIManager.MailUI));
        mJackpotButton.onClick.AddListener(() => OpenPage(UIManager.JackpotUI).GetComponent<UIJackpotPage>().onShowSecondMenu());
        mStoreButton.onClick.AddListener(() => OpenPage(UIManager.StoreUI));
        mBankButton.onClick.AddListener(OnBankButtonClick);
        mQuickSeatButton.onClick.AddListener(() => OpenPage(UIManager.QuickSeatUI).GetComponent<UIQuickSeatPage>().OpenQuickSeatPage("4"));
    }

    GameObject OpenPage(string page)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        return UIManager.OpenUI(page, false);
    }

    void OnSettingButtonClick()
    {
        OpenPage(UIManager.SettingUI).GetComponent<UISettingPage>().RegisterEvent();
    }

    /// <summary>The cashier: the live app's withdraw-only bank; else the bank page the rule flag chooses.</summary>
    void OnBankButtonClick()
    {
        if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID && Application.platform != RuntimePlatform.WindowsPlayer)
        {
            OpenPage(UIManager.BankGartaroUI).GetComponent<UIBankGartaroPage>().OpenBankPage(false, true, string.Empty);
        }
        else if (LoginManager.IsBankRequireRule)
        {
            OpenPage(UIManager.GetBankPageResPath()).GetComponent<UIBankPageForVertical>().OpenBankPage(false, true, string.Empty, false);
        }
        else
        {
            OpenPage(UIManager.GetBankPageResPath()).GetComponent<UIBankPage>().OpenBankPage(false, true, string.Empty);
        }
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>Back from a game's room page to the lobby.</summary>
    public void BackLobby()
    {
        foreach (string page in RoomPages.Values)
        {
            UIManager.CloseUI(page);
        }
    }

    public void PlayGame(string gameId)
    {
        if (gameId == LobbyManager.Game21Id) { LMMonoSingleton<LobbyManager>.GetInstance().EnterGame21(); return; } // until the slot room opens it
        string page;
        if (RoomPages.TryGetValue(gameId, out page))
        {
            UIManager.OpenUI(page, false).SendMessage("Initialize", gameId);
            return;
        }
        string text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME_NOT_OPEN).Replace("{GAMENAME}", Tools.GetLobbyNameByID(gameId));
        UIManager.OpenUI(UIManager.GetTipsUI(), false).GetComponent<UITipsPage>().OpenTipsPage(text, 2f);
    }
}
