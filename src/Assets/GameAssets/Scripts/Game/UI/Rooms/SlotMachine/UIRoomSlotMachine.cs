/*
 * Runs the lobby's slot machine room: two parallel sets of game tiles, horizontal and vertical,
 * are marked opened or not opened from a server game list, and choosing a tile opens that game's
 * room page. Awake prunes tiles of games that have an old and a new variant, and OnEnable empties
 * the list and schedules an immediate request. Update asks again every 5 seconds until a reply
 * pushes the next request 40 seconds out, and the reply handler merges games into a dictionary
 * keyed by game id. Before a room page opens, ForceDown may block it with a forced download
 * prompt; a successful open stops polling and hides both tile lists until RefreshSlotMachineEnter
 * restores them.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using UnityEngine.UI;
using ClientProto;
using DG.Tweening;
using Evrolia;

internal sealed class UIRoomSlotMachine : MonoBehaviour
{
    /// <summary>
    /// Game ids as strings; EnterSlotMachineGame compares tile names against them, and the same
    /// strings are the keys of _slotGameList taken from the server's gameId. Birds Party is matched
    /// by the literal 21 instead of a constant.
    /// </summary>
    internal static readonly string GameDragonId = "17";
    internal static readonly string GameCashCoveId = "18";
    internal static readonly string GameSuperDragonId = "19";
    internal static readonly string GameSuperDragonDeluxeId = "20";
    internal static readonly string GameNostrumGemsID = "25";

    /// <summary>
    /// Each serialized reference below has a vertical twin; methods null-check the buttons, roots
    /// and scrolls and apply the same change to both sets.
    /// </summary>
    [Header("Horizontal")]
    [SerializeField]
    private Button m_CloseButton;
    [SerializeField]
    private Button m_BankButton;
    [SerializeField]
    private GameObject m_GameListRoot;
    [SerializeField]
    private ViewForDragons m_DragonScroll;
    [SerializeField]
    private UIRoomSlotMachineItem[] m_SlotMachineItemArray;

    [Header("Vertical")]
    [Space(10)]
    [SerializeField]
    private Button m_CloseButtonV;
    [SerializeField]
    private Button m_BankButtonV;
    [SerializeField]
    private GameObject m_GameListRootV;
    [SerializeField]
    private ViewForDragons m_DragonScrollV;
    [SerializeField]
    private UIRoomSlotMachineItem[] m_SlotMachineItemArrayV;

    /// <summary>
    /// Running games by server game id; cleared only in OnEnable and otherwise only added to or
    /// overwritten, so a game missing from a later reply keeps its earlier entry.
    /// </summary>
    private Dictionary<string, SoltUnitInfo> _slotGameList = new Dictionary<string, SoltUnitInfo>();
    /// <summary>
    /// Delay after a reply before the next list request; the shorter _messageWaiteTime is the retry
    /// delay while no reply has come.
    /// </summary>
    private float _requreGameListClipTime = 40f; //  40sec
    private float _messageWaiteTime = 5f; // 5sec
    /// <summary>
    /// Time of the next list request as read by Update; -1 switches polling off, which
    /// EnterSlotMachineGame does after opening a game.
    /// </summary>
    private float _nextRequreTime = -1f;

    /// <summary>
    /// Update only polls while this is None, and every assignment in this class sets None.
    /// </summary>
    private UnitGameStatus _enCurGameStatus = UnitGameStatus.None;

    // current page
    private GameObject _dragonPageGo = null;
    /// <summary>
    /// Cached room pages, one per game with its own loader; a non-null field lets the loader
    /// reactivate the page instead of opening it again, and HideGameUnitPageImmediate closes each
    /// and resets it to null.
    /// </summary>
    private GameObject _cashcovePageGo = null;
    private GameObject _sdDeluxePageGo = null;
    private GameObject _superDragonPageGo = null;
    private GameObject _birdpartyPageGo = null;
    private GameObject _NostrumGemsPageGo = null;
    /// <summary>
    /// UI name of the page opened through ForceDownByIDStr for games reached by numeric id, used to
    /// close it before another one opens.
    /// </summary>
    private string _pageOpenByGameIDStr = null;

    /// <summary>
    /// Format arguments for the localized open-room tips text shown when no game is opened on
    /// enable.
    /// </summary>
    private string _showTipsLeft = "1";
    private string _showTipsRight = "100";

    private static UIRoomSlotMachine _instance;

    /// <summary>
    /// Package names from GameManager used as a whitelist of game ids; filled once while empty, and
    /// an empty list lets every game through.
    /// </summary>
    private List<string> tempCurGameIdFromServer = new List<string>();

    /// <summary>
    /// Redraws every tile of both layouts: a tile whose GameObject name is a key of _slotGameList
    /// receives that game's info, every other tile is shown as not open. With an empty dictionary,
    /// as right after OnEnable, all tiles show as not open.
    /// </summary>
    private void ShowGameListData()
    {
        if (m_SlotMachineItemArray != null)
        {
            foreach (UIRoomSlotMachineItem uimovieItem in m_SlotMachineItemArray)
            {
                if (_slotGameList.ContainsKey(uimovieItem.name))
                {
                    uimovieItem.TurnIntoOpenedGame(_slotGameList[uimovieItem.name]);
                }
                else
                {
                    uimovieItem.TurnIntoNotOpenGame();
                }
            }
        }

        if (m_SlotMachineItemArrayV != null)
        {
            foreach (UIRoomSlotMachineItem uimovieItem in m_SlotMachineItemArrayV)
            {
                if (_slotGameList.ContainsKey(uimovieItem.name))
                {
                    uimovieItem.TurnIntoOpenedGame(_slotGameList[uimovieItem.name]);
                }
                else
                {
                    uimovieItem.TurnIntoNotOpenGame();
                }
            }
        }
    }

    /// <summary>
    /// Opens the Five Dragon room unless a forced download prompt takes over, which returns false.
    /// A cached page is reactivated rather than reopened; the result is true only when the page
    /// exists and is active, since rst is always true.
    /// </summary>
    private bool LoadSlotMachineDragon()
    {
        bool rst = true;

        if (ForceDown(UtilityDefine.FiveDragonGameStr, LocManager.GetInstance().GetText(LocKey.KEY_EVROLIA_DOWNLOAD_PROMPT_CONTENT_5DRAGON), GetGameInGameList(17.ToString())))
        {
            return false;
        }

        if (_dragonPageGo != null)
        {
            _dragonPageGo.SetActive(true);
        }
        else
        {
            _dragonPageGo = UIManager.OpenUI(Utility.ROOM_5_DRAGON, false);
        }

        return _dragonPageGo != null && _dragonPageGo.activeSelf == rst;
    }

    /// <summary>
    /// Order matters: Awake has already pruned the tile arrays, the emptied list makes every tile
    /// show as not open until a reply arrives, and setting _nextRequreTime to now makes the next
    /// Update send the request.
    /// </summary>
    private void OnEnable()
    {
        UIManager.CloseUI(UIManager.GetTipsUI());
        _slotGameList.Clear();
        ShowGameListData();
        _nextRequreTime = Time.time;
        RefreshSlotMachineOnEnable();
    }

    /// <summary>
    /// Keeps one tile of a game that has two variants; the loop checks entries from last to first.
    /// A tile named after an entry whose flag is set is renamed to the first entry's id, so its
    /// name matches the key ShowGameListData looks up; a tile named after an unset entry is
    /// destroyed; a tile matching no entry returns null without being destroyed. Example: with
    /// IsOpenFiveDragon true the flags are {false, true}, so the FiveDragonNew tile survives under
    /// the SlotMachine id and the SlotMachine tile is destroyed.
    /// </summary>
    private UIRoomSlotMachineItem GetOpenedItem(UIRoomSlotMachineItem itemSM, UtilityDefine.EnGameListId[] gameListId, bool[] isOpen)
    {
        for (int i = gameListId.Length - 1; i >= 0; i--) //  从后面的item中选出已开服的item
        {
            if (itemSM.gameObject.name == ((int)gameListId[i]).ToString()) //  判断是不是开服的id
            {
                if (isOpen[i])
                {
                    itemSM.gameObject.name = ((int)gameListId[0]).ToString(); //  改变物体名字为最新的id
                    return itemSM;
                }
                else
                {
                    itemSM.gameObject.SetActive(false);
                    GameObject.Destroy(itemSM.gameObject);

                    return null;
                }
            }
        }

        return null;
    }
    /// <summary>
    /// Brings the room back from a game page: shows both tile lists, closes every open game page,
    /// redraws the tiles from the current list, records the slot machine as the next function and
    /// restarts polling at once.
    /// </summary>
    internal void RefreshSlotMachineEnter()
    {
        _nextRequreTime = Time.time;

        if (m_GameListRoot != null)
        {
            m_GameListRoot.SetActive(true);
        }
        if (m_GameListRootV != null)
        {
            m_GameListRootV.SetActive(true);
        }

        HideGameUnitPageImmediate();

        ShowGameListData();
        GameManager.GetInstance().SetNextFunc(enFunc.enFunc_SlotMachine);

        _enCurGameStatus = UnitGameStatus.None;

        _nextRequreTime = Time.time;
    }

    /// <summary>
    /// Reply to the list request. Games pass only when the whitelist is empty or contains their
    /// gameId, and are upserted into _slotGameList; tiles are redrawn only when the reply carries a
    /// game array. The next request is then scheduled 40 seconds out, replacing the 5 second retry
    /// Update set.
    /// </summary>
    private void MessageReq_SoltGameListHandler(int sock, object message)
    {
        MC2S_SoltGameList rsp = (MC2S_SoltGameList)message;

        if (GameManager.GetInstance().AllpkgNames != null && GameManager.GetInstance().AllpkgNames.Length > 0)
        {
            // Built once; while the list is non-empty, later replies reuse it even if the package
            // names change.
            if (tempCurGameIdFromServer.Count == 0)
            {
                for (int i = 0; i < GameManager.GetInstance().AllpkgNames.Length; i++)
                {
                    tempCurGameIdFromServer.Add(GameManager.GetInstance().AllpkgNames[i].ToString());
                }
            }
        }
        else
        {
            // No package names means no filtering.
            if (tempCurGameIdFromServer.Count > 0)
                tempCurGameIdFromServer.Clear();
        }


        if (rsp.Games != null)
        {
            foreach (SoltUnitInfo ginfo in rsp.Games)
            {
                if ((tempCurGameIdFromServer.Count == 0) || tempCurGameIdFromServer.Contains(ginfo.gameId))
                {
                    if (_slotGameList.ContainsKey(ginfo.gameId))
                    {
                        _slotGameList[ginfo.gameId] = ginfo;
                    }
                    else
                    {
                        _slotGameList.Add(ginfo.gameId, ginfo);
                    }
                }
            }

            ShowGameListData();
        }

        _nextRequreTime = Time.realtimeSinceStartup + _requreGameListClipTime;
    }

    /// <summary>
    /// Closes every game page by its UI name and forgets the cached reference, so the next load
    /// opens a fresh page through UIManager instead of reactivating one.
    /// </summary>
    private void HideGameUnitPageImmediate()
    {
        if (_dragonPageGo != null)
        {
            UIManager.CloseUI(Utility.ROOM_5_DRAGON);
            _dragonPageGo = null;
        }

        if (_cashcovePageGo != null)
        {
            UIManager.CloseUI(Utility.ROOM_CASH_COVE);
            _cashcovePageGo = null;
        }

        if (_sdDeluxePageGo != null)
        {
            UIManager.CloseUI(Utility.ROOM_SUPER_DRAGON_DELUXE);
            _sdDeluxePageGo = null;
        }
        if (_superDragonPageGo != null)
        {
            UIManager.CloseUI(Utility.ROOM_SUPER_DRAGON);
            _superDragonPageGo = null;
        }

        if (_birdpartyPageGo != null)
        {
            UIManager.CloseUI(Utility.ROOM_BIRD_PARTY);
            _birdpartyPageGo = null;
        }
        if (_NostrumGemsPageGo != null)
        {
            UIManager.CloseUI(Utility.ROOM_NOSTRUM_GEMS);
            _NostrumGemsPageGo = null;
        }

        if (_pageOpenByGameIDStr != null)
        {
            UIManager.CloseUI(_pageOpenByGameIDStr);
            _pageOpenByGameIDStr = null;
        }
    }

    /// <summary>
    /// Opens the bank record page and initializes it with the lobby as its source; Start wires the
    /// bank buttons to OpenBankPage instead.
    /// </summary>
    internal void BankBtnOnClick()
    {
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        GameObject bankPage = UIManager.OpenUI(UIManager.BankRecordUI, false);
        if (bankPage != null)
        {
            UIBankRecordPage bankPageInfo = bankPage.GetComponent<UIBankRecordPage>();
            if (bankPageInfo != null)
            {
                bankPageInfo.Init(UIBankRecordPageWlClick.RecordSource.Lobby);
            }
        }
    }

    /// <summary>
    /// Runs before OnEnable, so the tile arrays are pruned before the first redraw.
    /// </summary>
    private void Awake()
    {
        _instance = this;

        ChooseOpenedGame();
    }

    /// <summary>
    /// Same pattern as LoadSlotMachineDragon for Super Dragon: a download prompt returns false,
    /// otherwise the cached page is reactivated or opened.
    /// </summary>
    private bool LoadSlotMachineSuperDragon()
    {
        bool rst = true;
        if (ForceDown(UtilityDefine.EnGameListId.SuperDragon.ToString(), LocManager.GetInstance().GetText(LocKey.KEY_GAME19_DOWNLOAD_PROMPT_CONTENT), GetGameInGameList(19.ToString())))
        {
            return false;
        }
        if (_superDragonPageGo != null)
        {
            _superDragonPageGo.SetActive(true);
        }
        else
        {
            _superDragonPageGo = UIManager.OpenUI(Utility.ROOM_SUPER_DRAGON, false);
        }

        return _superDragonPageGo != null && _superDragonPageGo.activeSelf == rst;
    }

    /// <summary>
    /// Plays the click sound and returns to the lobby only when a lobby instance exists.
    /// </summary>
    internal void OnCloseButtonClick()
    {
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        if (UILobby.Instance != null)
        {
            UILobby.Instance.BackLobby();
        }
    }

    internal void OpenBankPage()
    {
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        MathExtension.OpenBankPage(false);
    }

    /// <summary>
    /// Sends the list request once _nextRequreTime is reached and arms a 5 second retry; a reply
    /// replaces that with the 40 second delay, and -1 stops the loop.
    /// </summary>
    private void Update()
    {
        if (_nextRequreTime != -1f)
        {
            if (Time.time >= _nextRequreTime)
            {
                if (_enCurGameStatus == UnitGameStatus.None)
                {
                    LobbyManager.GetInstance().RequestSlotMachineGameList();
                    _nextRequreTime = Time.time + _messageWaiteTime;
                }
            }
        }
    }

    /// <summary>
    /// Opens a room page from a numeric game id string. The id picks the page name through
    /// Utility.GetUnitName, plus the enum name and tiles passed to ForceDown. If that page is
    /// already the recorded one, it returns true without reopening. Any other recorded page is
    /// closed before the download check, so a blocked download still leaves it closed while its
    /// name stays recorded. Only an active opened page is recorded and returns true; a non-numeric
    /// string, such as an empty saved value, returns false.
    /// </summary>
    private bool ForceDownByIDStr(string gameIDStr)
    {
        int intGameID = 0;

        if (int.TryParse(gameIDStr, out intGameID))
        {
            string objNameStr = Utility.GetUnitName(intGameID, Utility.ThingName.RoomPage, 0);

            if (_pageOpenByGameIDStr == objNameStr)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(_pageOpenByGameIDStr)) //  老页面先关闭
            {
                UIManager.CloseUI(_pageOpenByGameIDStr);
            }

            // Example: "1017" collects tiles whose GetCUrGameId is "1017".
            if (ForceDown(((UtilityDefine.EnGameListId)intGameID).ToString(), LocManager.GetInstance().GetText(LocKey.KEY_EVROLIA_DOWNLOAD_PROMPT_CONTENT), GetGameInGameList(gameIDStr)))
            {
                return false;
            }
            GameObject yeahGob = UIManager.OpenUI(objNameStr, false);
            if (yeahGob != null && yeahGob.activeSelf)
            {
                _pageOpenByGameIDStr = objNameStr;
                return true;
            }
            return false;
        }
        return false;
    }

    /// <summary>
    /// Super Dragon Deluxe counterpart of LoadSlotMachineSuperDragon, with its own download prompt
    /// text.
    /// </summary>
    private bool LoadSlotMachineSuperDragonDeluxe()
    {
        bool rst = true;
        if (ForceDown(UtilityDefine.EnGameListId.SuperDragonDeluxe.ToString(), LocManager.GetInstance().GetText(LocKey.KEY_GAME20_DOWNLOAD_PROMPT_CONTENT), GetGameInGameList(20.ToString())))
        {
            return false;
        }
        if (_sdDeluxePageGo != null)
        {
            _sdDeluxePageGo.SetActive(true);
        }
        else
        {
            _sdDeluxePageGo = UIManager.OpenUI(Utility.ROOM_SUPER_DRAGON_DELUXE, false);
        }

        return _sdDeluxePageGo != null && _sdDeluxePageGo.activeSelf == rst;
    }

    /// <summary>
    /// Switches to the lobby music, wires the close and bank buttons of both layouts and starts
    /// each dragon scroll at index 1; OnDestroy removes the same listeners.
    /// </summary>
    private void Start()
    {
        SoundManager.GetInstance().BGMStop();
        SoundManager.GetInstance().PlayBGM(FiveDragonNewSoundID.FIVEDRAGON_BG_LOBBY, true);

        if (m_CloseButton != null)
        {
            m_CloseButton.onClick.AddListener(OnCloseButtonClick);
        }
        if (m_CloseButtonV != null)
        {
            m_CloseButtonV.onClick.AddListener(OnCloseButtonClick);
        }

        if (m_DragonScroll != null)
        {
            m_DragonScroll.MyStart();
            m_DragonScroll.ForceMoveToTargetIndex(1);
        }
        if (m_DragonScrollV != null)
        {
            m_DragonScrollV.MyStart();
            m_DragonScrollV.ForceMoveToTargetIndex(1);
        }

        if (m_BankButton != null)
        {
            m_BankButton.onClick.AddListener(OpenBankPage);
        }
        if (m_BankButtonV != null)
        {
            m_BankButtonV.onClick.AddListener(OpenBankPage);
        }
    }

    /// <summary>
    /// Opens the game for a tile name, but only when the server list holds that id; unlisted ids
    /// leave bSucess false and change nothing. Five Dragon and Cash Cove go through
    /// ForceDownByIDStr with 1017 or 1018 when their new variant is switched on, otherwise through
    /// their own loaders.
    /// </summary>
    internal void EnterSlotMachineGame(string rightItemIdStr)
    {
        bool bSucess = false;
        if (_slotGameList.ContainsKey(rightItemIdStr))
        {
            if (rightItemIdStr == GameDragonId)
            {
                bSucess = UtilityDefine.IsOpenFiveDragon ? ForceDownByIDStr(1017.ToString()) : LoadSlotMachineDragon();
            }
            else if (rightItemIdStr == GameCashCoveId)
            {
                bSucess = UtilityDefine.IsOpenCashCove ? ForceDownByIDStr(1018.ToString()) : LoadCashCove();
            }
            else if (rightItemIdStr == GameSuperDragonId)
            {
                bSucess = LoadSlotMachineSuperDragon();
            }
            else if (rightItemIdStr == GameSuperDragonDeluxeId)
            {
                bSucess = LoadSlotMachineSuperDragonDeluxe();
            }
            else if (rightItemIdStr.Equals(21.ToString()))
            {
                bSucess = LoadBirdsParty();
            }
            else if (rightItemIdStr == GameNostrumGemsID)
            {
                bSucess = LoadNostrumGems();
            }
        }

        // After a successful open, polling stops and both tile lists are hidden;
        // RefreshSlotMachineEnter undoes both.
        if (bSucess)
        {
            _nextRequreTime = -1f;
            if (m_GameListRoot != null)
            {
                m_GameListRoot.SetActive(false);
            }
            if (m_GameListRootV != null)
            {
                m_GameListRootV.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Clears the singleton, closes open game pages, removes the listeners Start and
    /// RefreshSlotMachineOnEnable added, and switches to login music; the notifier and sound
    /// manager are used only if they already exist.
    /// </summary>
    private void OnDestroy()
    {
        _instance = null;

        HideGameUnitPageImmediate();

        // button
        if (m_CloseButton != null)
        {
            m_CloseButton.onClick.RemoveListener(OnCloseButtonClick);
        }
        if (m_CloseButtonV != null)
        {
            m_CloseButtonV.onClick.RemoveListener(OnCloseButtonClick);
        }

        if (m_BankButton != null)
        {
            m_BankButton.onClick.RemoveListener(OpenBankPage);
        }
        if (m_BankButtonV != null)
        {
            m_BankButtonV.onClick.RemoveListener(OpenBankPage);
        }
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEvent(EventType.SlotMachineGameListRet, MessageReq_SoltGameListHandler);
        }
        if (SoundManager.GetInstanceWithoutCreate() != null)
        {
            SoundManager.GetInstanceWithoutCreate().PlayBGM(SoundDefine.BGM_LOGIN, true);
        }
    }

    /// <summary>
    /// Enters the game of a horizontal tile by index; indexes outside that array, or a missing
    /// array, are ignored. The tile's name is used, which ConfigNeedShow may have changed.
    /// </summary>
    internal void SlotMachineGategoryClick(int buttonIndex)
    {
        if (m_SlotMachineItemArray == null)
        {
            return;
        }
        if (buttonIndex < 0 || buttonIndex >= m_SlotMachineItemArray.Length)
        {
            return;
        }

        EnterSlotMachineGame(m_SlotMachineItemArray[buttonIndex].name);
    }

    /// <summary>
    /// Collects the GameObjects of tiles in both layouts whose GetCUrGameId equals the given id,
    /// giving ForceDown every copy of a game's tile. Both arrays must be non-null here; an id with
    /// no tiles yields an empty array.
    /// </summary>
    private UnityEngine.GameObject[] GetGameInGameList(string gameIdStr)
    {
        List<GameObject> cashCoveItemList = new List<GameObject>();
        foreach (UIRoomSlotMachineItem item in m_SlotMachineItemArray)
        {
            if (item.GetCUrGameId() == gameIdStr)
            {
                cashCoveItemList.Add(item.gameObject);
            }
        }
        foreach (UIRoomSlotMachineItem item in m_SlotMachineItemArrayV)
        {
            if (item.GetCUrGameId() == gameIdStr)
            {
                cashCoveItemList.Add(item.gameObject);
            }
        }
        return cashCoveItemList.ToArray();
    }

    /// <summary>
    /// Returns the instance set in Awake, or null after OnDestroy.
    /// </summary>
    internal static UIRoomSlotMachine GetInstance()
    {
        return _instance;
    }

    /// <summary>
    /// Birds Party opens the waiting page and asks LobbyManager to enter game 21; the cached field
    /// holds that waiting page, and its active state decides the result.
    /// </summary>
    private bool LoadBirdsParty()
    {
        bool rst = true;

        if (ForceDown(UtilityDefine.EnGameListId.BirdsParty.ToString(), LocManager.GetInstance().GetText(LocKey.KEY_EVROLIA_DOWNLOAD_PROMPT_CONTENT), GetGameInGameList(21.ToString())))
        {
            return false;
        }
        if (_birdpartyPageGo != null)
        {
            _birdpartyPageGo.SetActive(true);
        }
        else
        {
            _birdpartyPageGo = UIManager.OpenUI(UIManager.WaitingUI, false);
            LMMonoSingleton<LobbyManager>.GetInstance().EnterGame21();
        }

        return _birdpartyPageGo != null && _birdpartyPageGo.activeSelf == rst;
    }

    /// <summary>
    /// Nostrum Gems counterpart of the other loaders, gated by the same download check.
    /// </summary>
    private bool LoadNostrumGems()
    {
        bool rst = true;

        if (ForceDown(UtilityDefine.NostrumGemsGameStr, LocManager.GetInstance().GetText(LocKey.KEY_EVROLIA_DOWNLOAD_PROMPT_CONTENT), GetGameInGameList(25.ToString())))
        {
            return false;
        }
        if (_NostrumGemsPageGo != null)
        {
            _NostrumGemsPageGo.SetActive(true);
        }
        else
        {
            _NostrumGemsPageGo = UIManager.OpenUI(Utility.ROOM_NOSTRUM_GEMS, false);
        }

        return _NostrumGemsPageGo != null && _NostrumGemsPageGo.activeSelf == rst;
    }

    /// <summary>
    /// Resets the download component of every tile, then opens one game if GameManager names it as
    /// the next function. Failing that, it retries the previously saved function number through
    /// ForceDownByIDStr and clears it on success; otherwise it shows the open-room tips for 2
    /// seconds. Each call adds the list reply handler.
    /// </summary>
    internal void RefreshSlotMachineOnEnable()
    {
        UIDoItemDownScp downloadFIODatDataScp = null;
        if (m_SlotMachineItemArray != null)
        {
            foreach (UIRoomSlotMachineItem uimovieItem in m_SlotMachineItemArray)
            {
                downloadFIODatDataScp = uimovieItem.GetComponent<UIDoItemDownScp>();
                if (downloadFIODatDataScp != null)
                {
                    downloadFIODatDataScp.Init();
                }
            }
        }
        if (m_SlotMachineItemArrayV != null)
        {
            foreach (UIRoomSlotMachineItem uimovieItem in m_SlotMachineItemArrayV)
            {
                downloadFIODatDataScp = uimovieItem.GetComponent<UIDoItemDownScp>();
                if (downloadFIODatDataScp != null)
                {
                    downloadFIODatDataScp.Init();
                }
            }
        }

        //判断是否执行打开龙的逻辑
        if (GameManager.GetInstance().GetNextFunc() == enFunc.enFunc_FiveDragon)
        {
            LoadSlotMachineDragon();
        }
        else if (GameManager.GetInstance().GetNextFunc() == enFunc.enFunc_CashCove)
        {
            LoadCashCove();
        }
        else if (GameManager.GetInstance().GetNextFunc() == enFunc.enFunc_SDDeluxe)
        {
            LoadSlotMachineSuperDragonDeluxe();
        }
        else if (GameManager.GetInstance().GetNextFunc() == enFunc.enFunc_SuperDragon)
        {
            LoadSlotMachineSuperDragon();
        }
        else if (GameManager.GetInstance().GetNextFunc() == enFunc.enFunc_BirdParty)
        {
            LoadBirdsParty();
        }
        else if (GameManager.GetInstance().GetNextFunc() == enFunc.enFunc_NostrumGems)
        {
            LoadNostrumGems();
        }
        else if (ForceDownByIDStr(GameManager.GetInstance().GetPrvFuncNum()))
        {
            GameManager.GetInstance().SavePrvFuncEnum_Num(string.Empty);
        }
        else
        {
            GameObject tipsPage = UIManager.OpenUI(UIManager.GetTipsUI(), false);
            if (tipsPage != null)
            {
                UITipsPage uiTipsPageInfo = tipsPage.GetComponent<UITipsPage>();
                if (uiTipsPageInfo != null)
                {
                    string tipsContent = string.Format(LocManager.GetInstance().GetText(LocKey.KEY_EVROLIA_OPEN_ROOM_TIPS), _showTipsLeft, _showTipsRight);
                    uiTipsPageInfo.OpenTipsPage(tipsContent, 2f);
                }
            }
        }

        GlobalEventNotify.GetInstance().AddEvent(EventType.SlotMachineGameListRet, MessageReq_SoltGameListHandler);
    }

    /// <summary>
    /// Cash Cove counterpart of the other loaders, with its own download prompt text.
    /// </summary>
    private bool LoadCashCove()
    {
        bool rst = true;
        if (ForceDown(UtilityDefine.EnGameListId.CashCove.ToString(), LocManager.GetInstance().GetText(LocKey.KEY_GAME18_DOWNLOAD_PROMPT_CONTENT), GetGameInGameList(18.ToString())))
        {
            return false;
        }
        if (_cashcovePageGo != null)
        {
            _cashcovePageGo.SetActive(true);
        }
        else
        {
            _cashcovePageGo = UIManager.OpenUI(Utility.ROOM_CASH_COVE, false);
        }

        return _cashcovePageGo != null && _cashcovePageGo.activeSelf == rst;
    }

    /// <summary>
    /// Returns true when a forced download prompt was shown, which callers treat as blocking the
    /// open. Only the first tile with a UIDoItemDownScp decides whether a download is needed and
    /// shows the prompt; its callback calls Redownload on the remaining ones, such as the twin tile
    /// of the other layout. No download components, no download needed, or a prompt that reports
    /// false all return false, letting the page open.
    /// </summary>
    bool ForceDown(string intGameID, string strTipsContent, params GameObject[] targetGameobjects)
    {
        if (targetGameobjects != null)
        {
            List<UIDoItemDownScp> downloadFIODatDataScpList = new List<UIDoItemDownScp>();
            for (int i = 0; i < targetGameobjects.Length; i++)
            {
                UIDoItemDownScp downloadFIODatDataScpTemp = targetGameobjects[i].GetComponent<UIDoItemDownScp>();
                if (downloadFIODatDataScpTemp != null)
                {
                    downloadFIODatDataScpList.Add(downloadFIODatDataScpTemp);
                }
            }

            if (downloadFIODatDataScpList.Count == 0)
            {
                Debug.Log("------------ no data-------------");
                return false; //no data
            }
            if (downloadFIODatDataScpList[0].IsNeedDownLoad())
            {
                if (downloadFIODatDataScpList[0].ShowForceDownloadUI(strTipsContent, delegate { for (int i = 1; i < downloadFIODatDataScpList.Count; i++) { downloadFIODatDataScpList[i].Redownload(); } }))
                {
                    return true;
                }
            }
        }

        return false;
    }

    private enum UnitGameStatus
    {
        None,       // 没有开始游戏
        FiveDragon,
    }

    /// <summary>
    /// Called from Awake; replaces both tile arrays with their pruned versions.
    /// </summary>
    private void ChooseOpenedGame()
    {
        m_SlotMachineItemArray = ConfigNeedShow(m_SlotMachineItemArray);
        m_SlotMachineItemArrayV = ConfigNeedShow(m_SlotMachineItemArrayV);
    }

    /// <summary>
    /// Prunes one tile array. Tiles whose GetCUrGameId is 17 or 18 go through GetOpenedItem with
    /// flag arrays holding exactly one true entry, chosen by IsOpenFiveDragon or IsOpenCashCove;
    /// other tiles are kept unchanged. Null results are removed and every remaining tile is
    /// activated, so tiles inactive in the scene become visible.
    /// </summary>
    private Evrolia.UIRoomSlotMachineItem[] ConfigNeedShow(Evrolia.UIRoomSlotMachineItem[] itemSMArray)
    {
        List<Evrolia.UIRoomSlotMachineItem> itemSMList = new List<Evrolia.UIRoomSlotMachineItem>(itemSMArray);
        UtilityDefine.EnGameListId[] gameListId = new UtilityDefine.EnGameListId[2] { UtilityDefine.EnGameListId.SlotMachine, UtilityDefine.EnGameListId.FiveDragonNew }; //  按从新到旧顺序排列
        bool[] isOpened = new bool[2] { !UtilityDefine.IsOpenFiveDragon, UtilityDefine.IsOpenFiveDragon };
        UtilityDefine.EnGameListId[] gameIdCashCove = new UtilityDefine.EnGameListId[2] { UtilityDefine.EnGameListId.CashCove, UtilityDefine.EnGameListId.CashCoveNew }; //  按从新到旧顺序排列
        bool[] isOpenedCashCove = new bool[2] { !UtilityDefine.IsOpenCashCove, UtilityDefine.IsOpenCashCove };

        for (int i = 0; i < itemSMList.Count; i++)
        {
            if (itemSMArray[i].GetCUrGameId() == 17.ToString())
            {
                itemSMList[i] = GetOpenedItem(itemSMArray[i], gameListId, isOpened);
            }
            else if (itemSMArray[i].GetCUrGameId() == 18.ToString())
            {
                itemSMList[i] = GetOpenedItem(itemSMArray[i], gameIdCashCove, isOpenedCashCove);
            }
        }
        itemSMList.RemoveAll(item_1 => item_1 == null); //  移除空数据
        itemSMList.ForEach(item_2 => item_2.gameObject.SetActive(true)); //  显示

        return itemSMList.ToArray();
    }
}
