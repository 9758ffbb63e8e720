using System;
using System.Linq;
using System.Text;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using ClientProto;
using System.Collections;
using System.Collections.Generic;
using Poker7Proto;

public class UIRoomSevenPage : MonoBehaviour
{
    
    #region ui element

    [SerializeField]
    private UIRoomSevenPageItem[] mItemCatch = null;

    [SerializeField]
    private int ITEM_COUNT_MAX = 13;
    [SerializeField]
    private float SCROLL_CONTENT_START_LOCAL_Y = 213.5f;
    [SerializeField]
    private int READ_AHEAD_COUNT = 2;

    //show position
    [SerializeField]
    private int ITEM_POSITION_LOCAL_X = 540;
    [SerializeField]
    private int ITEM_POSITION_LOCAL_Y = -25;

    [SerializeField]
    private GameObject mTableItemObj = null;

    [SerializeField]
    private GameObject mTableRootObj = null;

    [SerializeField]
    private Button[] mRoomTypeButton = null;

    [SerializeField]
    private Button[] mSortButton = null;

    [SerializeField]
    private Button mCashierButton = null;
    
    [SerializeField]
    private Button mRefreshButton = null;

    [SerializeField]
    private Button mHomeButton = null;
    

    [SerializeField]
    private InputField mSearchInput = null;
    #endregion

    #region others
    private List<RoomInfo> mRoomCatchLst = null;   //短时间内的列表缓存，当从小到大或者从大到小排序时再使用
    private List<RoomInfo> mRoomAllLst = null;     //一级缓存
    private int HideTypeButton = 2;
    int mGameId = int.Parse(Poker7Cmd.GameId);
    private bool isSortRefreash = false;
    private List<string> historyStrLst = null;
    #endregion
    #region sort var
    private int CurRoomIndex = 0;
    private int CurSortIndex = 0;
    private int CurSortType = 0;
    #endregion

    #region  structure
    public struct RoomInfo
    {
        public int roomID;
        public string name;
        public long royal;
        public long five;
        public long straight;
        public long four;
        public int[] legal;
        public int[] year;
    }

    #endregion


    #region ui function
	private void OnErrorBox(int id, System.Object data){
		string msg = (string)data;
		if (string.IsNullOrEmpty(msg)) {
			return;
		}
		if (LoginManager.IsVerticalMode) {
			if (gameObject.name.Equals ("SevenPokerRoomPage_V")) {
				Debug.Log ("********************竖版 不弹出****************");
				return;
			}
		}
		GameObject go = UIManager.OpenUI (UIManager.GetMessageBoxUI (), false);         
		if (go) {
			UIMessageBoxPage page = go.GetComponent<UIMessageBoxPage> ();
			if (page != null) {
				page.ShowBoxContent (MessageBoxType.enMessageBoxType_OK, 
					LMMonoSingleton<LocManager>.GetInstance().GetText (LocKey.KEY_GAME6_LOBBY_BOX_TITLE), 
					msg, 
					delegate(MessageButtonType obj) {
						if (obj == MessageButtonType.OK) {
							UIManager.CloseUI (UIManager.GetMessageBoxUI ());
						}
					});
			}
		}
	}

    private void _OnSubscribeRoomRefresh(string gameIdRoomId, int roomIndex)
    {
        if (roomIndex > mRoomTypeButton.Length)
        {
            return;
        }
        Select_RoomType(roomIndex);
        LMMonoSingleton<LobbyManager>.GetInstance().subscribeRefreshRoom(gameIdRoomId, roomIndex + 2);
    }

    private void Start()
    {
        if (mItemCatch != null)
        {
            for (int i = 0; i < mItemCatch.Length; i++)
            {
                mItemCatch[i].Init();
            }
        }
        RegButtonEvent();
        UpdateUILangugage();
        historyStrLst = new List<string>() {
            LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORY_MROYAL),  LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORY_MROYALF),  
            LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORY_ROYAL),   LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORY_ROYALF),   
            LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORY_5K),      LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORY_5Kf),      
            LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORY_mSTR),     LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORY_mSTRF),     
            LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORY_STR),      LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORY_STRf),      
            LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORY_m4K),      LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORY_m4Kf),      
            LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORY_4K),       LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORY_4Kf),       
            LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORY_FUL)       
        };
        if (!LoginManager.IsVerticalMode)
        {
            for (int i = 0; i < mRoomTypeButton.Length; i++)
            {
                mRoomTypeButton[i].gameObject.SetActive(false);
            }
        }
    }

    void OnNoticeClicked(MessageButtonType obj)
    {
        UIManager.CloseUI (UIManager.GetMessageBoxUI ());
    }

    private void SortAllRoomState()
    {
        if (mTableRootObj == null || mTableItemObj == null)
        {
            return;
        }
        //计算可以显示的范围
        int minIndex = (int)((mTableRootObj.transform.localPosition.y) / (mTableItemObj.GetComponent<RectTransform>().sizeDelta.y) - READ_AHEAD_COUNT);
        int maxIndex = minIndex + ITEM_COUNT_MAX;
        //所有的先清空
        for (int i = 0; i < mItemCatch.Length; i++)
        {
            mItemCatch[i].gameObject.SetActive(false);
        }

        for (int i = (minIndex >= 0 ? minIndex : 0); i < maxIndex && i < mRoomCatchLst.Count; i++)
        {
            //获取Item
            RoomInfo temp = mRoomCatchLst[i];
            UIRoomSevenPageItem realItem = null;

            for (int j = 0; j < mItemCatch.Length; j++)
            {
                if (mItemCatch[j].gameObject.activeSelf == false)
                {
                    realItem = mItemCatch[j];
                    break;
                }
            }

            if (realItem != null)
            {
				realItem.gameObject.name = temp.roomID.ToString();
                realItem.gameObject.SetActive(true);
                realItem.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * i, 0);
                realItem.UpdateUI(mGameId, temp);

                realItem.SetOddEven(i % 2 == 0);
            }

        }
    }

    private void UpdateRoomState()
    {
        if (mItemCatch == null || mRoomCatchLst == null)
        {
            return;
        }
        if (mTableRootObj == null || mTableItemObj == null)
        {
            return;
        }
        //计算可以显示的范围
        int minIndex = (int)((mTableRootObj.transform.localPosition.y) / (mTableItemObj.GetComponent<RectTransform>().sizeDelta.y) - READ_AHEAD_COUNT);
        int maxIndex = minIndex + ITEM_COUNT_MAX;
        //隐藏超出范围的item
        for (int i = 0; i < mItemCatch.Length; i++)
        {
            int index = mRoomCatchLst.IndexOf(mItemCatch[i].GetRoomInfo());
            if (index < minIndex || index >= maxIndex || index == -1)
            {
                if (mItemCatch[i].gameObject.activeSelf)
                {
                    mItemCatch[i].gameObject.SetActive(false);
                }
            }
        }

        for (int i = (minIndex >= 0 ? minIndex : 0); i < maxIndex && i < mRoomCatchLst.Count; i++)
        {
            RoomInfo temp = mRoomCatchLst[i];
            bool isShown = false;

            for (int j = 0; j < mItemCatch.Length; j++)
            {
                if (mItemCatch[j].gameObject.activeSelf && mItemCatch[j].GetRoomInfo().roomID == temp.roomID)
                {
                    isShown = true;
                    break;
                }
            }

            if (isShown)
            {
                continue;
            }

            //获取Item
            UIRoomSevenPageItem realItem = null;

            for (int j = 0; j < mItemCatch.Length; j++)
            {
                if (mItemCatch[j].gameObject.activeSelf == false)
                {
                    realItem = mItemCatch[j];
                    break;
                }
            }

            if (realItem != null)
            {
                realItem.gameObject.name = temp.roomID.ToString();
                realItem.gameObject.SetActive(true);
                realItem.transform.localPosition = new Vector3(ITEM_POSITION_LOCAL_X, ITEM_POSITION_LOCAL_Y - mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * i, 0);
                realItem.UpdateUI(mGameId, temp);

                realItem.SetOddEven(i % 2 == 0);
            }
        }
    }

    private void UpdateLocalSortButton(string name)
    {
        for (int i = 0; i < mSortButton.Length; i++)
        {
            GameObject ImageObj = mSortButton[i].gameObject.transform.Find("Text/IconSort").gameObject;
            Image image = ImageObj.GetComponent<Image>();
            if (mSortButton[i].name == name)
            {
                image.rectTransform.localRotation = new Quaternion(0f, 0f, image.rectTransform.localRotation.z == 1f ? 0 : 1, 0f);

                image.color = Color.yellow;
                LocalSort(name, image.rectTransform.localRotation.z == 1f);
                isSortRefreash = true;

                CurSortIndex = i;
                CurSortType = image.rectTransform.localRotation.z == 1f ? 1 : 0;
            }
            else
            {
                image.color = Color.white;
            }

        }
    }

    private void OnSortClicked(Button currentBtn)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UpdateLocalSortButton(currentBtn.name);
    }


    /// <summary>
    /// Interface
    /// </summary>
    /// <param name="percent"></param>
    public void SetListMovePercent(float percent)
    {
        if (mItemCatch == null || mRoomCatchLst == null)
        {
            return;
        }
        if (mTableRootObj == null || mTableItemObj == null)
        {
            return;
        }
        if (percent < 0.0f || percent > 1.0f)
        {
            return;
        }

        mTableRootObj.transform.localPosition = new Vector2(0, percent * (mTableRootObj.GetComponent<RectTransform>().sizeDelta.y));
    }



    private void _LocalInsert(RoomInfo roomInfo)
    {
        mRoomCatchLst.Add(roomInfo);
    }
    #endregion

    #region  method

    void OnRoomClassBtnClicked(Button button,int typeIndex)
    {
        CurRoomIndex = typeIndex;
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        Select_RoomType(button.name);
        LMMonoSingleton<LobbyManager>.GetInstance().subscribeRefreshRoom(mGameId.ToString(), typeIndex + 2);
    }

    void OnCashierBtnClicked()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        if (Application.identifier != LoginManager.NORMAL_APP_LIVE_ID||Application.platform == RuntimePlatform.WindowsPlayer)
        {
            GameObject go = UIManager.OpenUI(UIManager.GetBankPageResPath(), false);
            if (go)
            {
                if (LoginManager.IsBankRequireRule)
                {
                    UIBankPageForVertical page = go.GetComponent<UIBankPageForVertical>();
                    if (page != null)
                    {
                        page.OpenBankPage(false, true, string.Empty, false);
                    }
                }
                else
                {
                    UIBankPage page = go.GetComponent<UIBankPage>();
                    if (page != null)
                    {
                        page.OpenBankPage(false, true, string.Empty);
                    }
                }

            }
        }
        else
        {
            GameObject go = UIManager.OpenUI(UIManager.BankGartaroUI, false);
            if (go)
            {
                UIBankGartaroPage page = go.GetComponent<UIBankGartaroPage>();
                if (page != null)
                {
                    page.OpenBankPage(false, true, string.Empty);
                }
            }
        }
    }

    /// <summary>
    /// 订阅房间状态的刷新回调
    /// </summary>
    /// <param name="data"></param>
    void OnSubscribeRoomRefresh(int id, System.Object data)
    {
        RoomListNotify notify = (RoomListNotify) data;
        Poker7Proto.SC_SUBS_QUERY_ROOMLIST _RoomList = notify.roomListData;
        if(_RoomList.willShowMessage!= null&&_RoomList.willShowMessage.Length>0)
        {
            int msgKey = 0;
            string msg = string.Empty;
            if(int.TryParse(_RoomList.willShowMessage,out msgKey))
            {
                msg = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)msgKey);  
            }else
            {
                msg = _RoomList.willShowMessage;
            }
            if(msg!=null && msg!= string.Empty)
            {
                var go = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);         
                if (go!=null) {                     
                    var page = go.GetComponent<UIMessageBoxPage> ();             
                    if (page != null) {                         
                        page.ShowBoxContent(MessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE), msg, OnNoticeClicked);                     
                    }                 
                }
            }
        }
        ResetOnDataFromSvr(_RoomList);
        LocalSort();
        Select_RoomType((_RoomList.roomType - 2).ToString());
        //resresh your info
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.UpdateCoin, null);
    }

    void OnRefreshClicked()
    {
        _OnSubscribeRoomRefresh(mGameId.ToString(), CurRoomIndex);
    }

    void OnHomeClicked()
    {
        Debug.Log("返回主界面");
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.Game6RoomList, OnSubscribeRoomRefresh);
        }
        if (UILobby.Instance != null)
        {
            UILobby.Instance.BackLobby();
        }
        if (LoginManager.IsVerticalMode && UILobby.Instance != null)
        {
            UILobby.Instance.BackLobby();
        }
    }


    private void Awake()
    {
        if (LMMonoSingleton<LoginManager>.GetInstance().getIsShowCashier())
        {
            mCashierButton.gameObject.SetActive(true);
        }
        else
        {
            mCashierButton.gameObject.SetActive(false);
        }
        if (LMMonoSingleton<LoginManager>.GetInstance().getIsShowCashier())
        {
            mCashierButton.gameObject.SetActive(true);
        }
    }
    void OnSearchValueChanged(string text)
    {
        IEnumerable<RoomInfo> query = from RoomInfo in mRoomAllLst where RoomInfo.roomID.ToString().EndsWith(text) select RoomInfo;
        mRoomCatchLst = query.ToList<RoomInfo>();

        mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);

        //clear old item
        for (int i = 0; i < mItemCatch.Length; i++)
        {
            mItemCatch[i].gameObject.SetActive(false);
        }
        UpdateRoomState();

    }
    #endregion

    #region local method
    private void LocalSort(string type, bool isAsc)
    {
        #region compare 
        mRoomCatchLst.Sort(delegate(RoomInfo a, RoomInfo b)
            {
                RoomInfo left = isAsc ? a : b;
                RoomInfo right = isAsc ? b : a;
                if (type == mSortButton[0].name)  // roomID
                {
                    return right.roomID.CompareTo(left.roomID);
                }
                else if (type == mSortButton[1].name)
                {
                    return right.name.CompareTo(left.name);
                }
                else if (type == mSortButton[2].name)
                {
                    if(right.royal == left.royal)
                    {
                        return right.roomID.CompareTo(left.roomID);
                    }
                    return right.royal.CompareTo(left.royal);
                }
                else if (type == mSortButton[3].name)
                {
                    if(right.five == left.five)
                    {
                        return right.roomID.CompareTo(left.roomID);
                    }
                    return right.five.CompareTo(left.five);
                }
                else if (type == mSortButton[4].name)
                {
                    if(right.straight == left.straight)
                    {
                        return right.roomID.CompareTo(left.roomID);
                    }
                    return right.straight.CompareTo(left.straight);
                }
                else if (type == mSortButton[5].name)
                {
                    if(right.four == left.four)
                    {
                        return right.roomID.CompareTo(left.roomID);
                    }
                    return right.four.CompareTo(left.four);
                }
                Debug.LogError("error sort");
                return 0;
            });
        #endregion

    }
    #endregion

    /// <summary>
    /// 按当前排序按钮的状态重新排序
    /// </summary>
    private void LocalSort()
    {
        isSortRefreash = true;
        for (int i = 0; i < mSortButton.Length; ++i)
        {
            if (mSortButton[i] != null)
            {
                GameObject image = mSortButton[i].gameObject.transform.Find("Text/IconSort").gameObject;
                image.GetComponent<Image>().rectTransform.localRotation = new Quaternion(0f, 0f, 0f, 0f);
                image.GetComponent<Image>().color = Color.white;
                if (i == CurSortIndex)
                {
                    image.GetComponent<Image>().color = Color.yellow;
                    if (CurSortType == 1)
                    {
                        image.GetComponent<Image>().rectTransform.localRotation = new Quaternion(0f, 0f, 1f, 0f);
                    }
                    LocalSort(mSortButton[i].name, CurSortType == 1);
                }
            }
        }
    }

    void Select_RoomType(string name)
    {
        int roomTypeIndex = -1;

        if (int.TryParse(name, out roomTypeIndex) && roomTypeIndex != -1)
        {
            for (int i = 0; i < mRoomTypeButton.Length; i++)
            {      
                bool isMatch = (i == roomTypeIndex);

                mRoomTypeButton[i].gameObject.GetComponent<Image>().enabled = !isMatch;
                mRoomTypeButton[i].gameObject.transform.Find("Image").GetComponent<Image>().enabled = isMatch;
            }
        }
    }

    void Select_RoomType(int roomIndex)
    {
        roomIndex = Mathf.Clamp(roomIndex, 0, mRoomTypeButton.Length);
        for (int i = 0; i < mRoomTypeButton.Length; i++)
        {
            if (i == roomIndex)
            {
                mRoomTypeButton[i].GetComponentsInChildren<Image>()[1].enabled = true;
            }
            else
            {
                mRoomTypeButton[i].GetComponentsInChildren<Image>()[0].enabled = true;
                mRoomTypeButton[i].GetComponentsInChildren<Image>()[1].enabled = true;
            }
        }
    }

    void RegButtonEvent()
    {
        for (int i = 0; i < mRoomTypeButton.Length; ++i)
        {
            int typeIndex = i;
            mRoomTypeButton[i].onClick.AddListener(() => OnRoomClassBtnClicked(mRoomTypeButton[typeIndex], typeIndex));
        }

        mCashierButton.onClick.AddListener(OnCashierBtnClicked);

        for (int i = 0; i < mSortButton.Length; ++i)
        {
            int typeIndex = i;
            mSortButton[typeIndex].onClick.AddListener(() => OnSortClicked(mSortButton[typeIndex]));
        }

        mSearchInput.onValueChanged.AddListener(OnSearchValueChanged);


        mRefreshButton.onClick.AddListener(OnRefreshClicked);
        mHomeButton.onClick.AddListener(OnHomeClicked);
    }

    void RemoveButtonEvent()
    {
        for (int i = 0; i < mRoomTypeButton.Length; ++i)
        {
            int typeIndex = i;
            mRoomTypeButton[typeIndex].onClick.RemoveAllListeners();
        }
        mCashierButton.onClick.RemoveAllListeners();
        for (int i = 0; i < mSortButton.Length; ++i)
        {
            int typeIndex = i;
            mSortButton[typeIndex].onClick.RemoveAllListeners();
        }
        mSearchInput.onValueChanged.RemoveAllListeners();
        mRefreshButton.onClick.RemoveAllListeners();
        mHomeButton.onClick.RemoveAllListeners();
    }

    void UpdateUILangugage()
    {
        for (int i = 0; i < mSortButton.Length; ++i)
        {
            Text text = mSortButton[i].transform.GetChild(0).GetComponent<Text>();
            text.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_TITLE_ROOMNUM + i);
            text.GetComponent<RectTransform>().sizeDelta = new Vector2(text.preferredWidth + 30.0f, text.GetComponent<RectTransform>().sizeDelta.y);
        }
    }
    #region interface
    /// <summary>
    /// Gets the list move percent.
    /// </summary>
    /// <returns>The list move percent.</returns>
    public float GetListMovePercent()
    {   
        if (mItemCatch == null || mRoomCatchLst == null)
        {
            return -1.0f;
        }
        if (mTableRootObj == null || mTableItemObj == null)
        {
            return -1.0f;
        }
        if (mTableRootObj.GetComponent<RectTransform>().sizeDelta.y == 0.0f)
        {
            return 0f;
        }
        var x = mTableRootObj.transform.localPosition.y / mTableRootObj.GetComponent<RectTransform>().sizeDelta.y;
        return x;
    }



    /// <summary>
    /// 退出游戏
    /// </summary>
    public void DestroyGameLobby()
    {
        Debug.LogError("Destory:" + GlobalEventNotify.GetInstanceWithoutCreate() + ":" + gameObject.name);
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.Game6RoomList, OnSubscribeRoomRefresh);
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.Game6ErrorBox, OnErrorBox);
            
        }
    }

    private void _ClearData()
    {
        if (mRoomAllLst != null)
        {
            mRoomAllLst.Clear();
        }
        if (mRoomCatchLst != null)
        {
            mRoomCatchLst.Clear();
        }
        if (mItemCatch != null)
        {
            for (int i = 0; i < mItemCatch.Length; i++)
            {
                mItemCatch[i].gameObject.SetActive(false);
            }
        }
    }

    void OnDestroy()
    {

        RemoveButtonEvent();
        _ClearData();
        mItemCatch = null;
        mTableRootObj = null;
        mTableItemObj = null;
        mRoomTypeButton = null;
        mSortButton = null;
        mRefreshButton = null;
        mCashierButton = null;
        mRoomCatchLst = null;

        mHomeButton = null;
        mSearchInput = null;

        mRoomAllLst = null;
        historyStrLst = null;
        DestroyGameLobby();
    }
    #endregion
    // Update is called once per frame
    void Update()
    {
        if (isSortRefreash == false)
        {
            UpdateRoomState();//update my room state
        }else
        {
            isSortRefreash = false;
            SortAllRoomState();
        }
    }

    /// <summary>
    /// 设置房间排序数据的来源缓存
    /// </summary>
    /// <param name="roomList"></param>
    private void ResetOnDataFromSvr(Poker7Proto.SC_SUBS_QUERY_ROOMLIST roomList)
    {
        if (roomList.roomList == null)
        {
            Debug.LogError("null room");
            return;
        }
        CurRoomIndex = roomList.roomType - 2;
        Select_RoomType(mRoomTypeButton[CurRoomIndex].name);
        if (roomList.roomTypeList != null && roomList.roomTypeList.Length != 0) {
            int index = 0;
            for (int i = 0; i < mRoomTypeButton.Length; ++i) {
                if (index < roomList.roomTypeList.Length && i+2 == roomList.roomTypeList[index]) {
                    mRoomTypeButton [i].gameObject.SetActive (true);
                    ++index;
                } else {
                    mRoomTypeButton [i].gameObject.SetActive (false);
                }
            }
        } else {
            for (int i = 0; i < mRoomTypeButton.Length; ++i) {
                if (i < HideTypeButton) {
                    mRoomTypeButton [i].gameObject.SetActive (false);
                } else {
                    mRoomTypeButton [i].gameObject.SetActive (true);
                }
            }
        }
        mRoomAllLst = new List<RoomInfo>();
        mRoomCatchLst = new List<RoomInfo>();
        for (int i = 0; i < roomList.roomList.Length; i++)
        {
            mRoomAllLst.Add(new RoomInfo
                {
                    roomID = roomList.roomList[i].roomId,
                    name = roomList.roomList[i].nowName,
                    royal = roomList.roomList[i].royal,
                    five = roomList.roomList[i].k5,
                    straight = roomList.roomList[i].str,
                    four = roomList.roomList[i].k4,
                    legal = roomList.roomList[i].hisToday, 
                    year = roomList.roomList[i].hisYesterday,
                });


        }
        mRoomAllLst.ForEach(_LocalInsert);


        if (mTableRootObj != null || mTableItemObj != null)
        {
            mTableRootObj.GetComponent<RectTransform>().sizeDelta = new Vector2(mTableItemObj.GetComponent<RectTransform>().sizeDelta.x, mTableItemObj.GetComponent<RectTransform>().sizeDelta.y * mRoomCatchLst.Count);
        }
        UpdateRoomState();
        mTableItemObj.transform.parent.GetComponent<RectTransform>().anchorMin = Vector2.zero;
        mTableItemObj.transform.parent.GetComponent<RectTransform>().anchorMax = Vector2.one;
    }

    /// <summary>Opened from the lobby with the game's id (the lobby's message to its room pages).</summary>
    public void Initialize(string gameId)
    {
        AddRoomListener(gameId);
    }

    public void AddRoomListener(string gameId,bool requestRoom = true)
    {
        if (requestRoom)
        {
            CS_CMD_LOBBY_body cs = new CS_CMD_LOBBY_body { gameid = gameId };
            cs.roomType = -10;
            string json_str = JsonUtility.ToJson(cs);
            LMMonoSingleton<LobbyManager>.GetInstance().subscribeRefreshRoom(cs.gameid, cs.roomType);
        }

        UpdateUILangugage();

        mGameId = int.Parse(gameId);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.Game6RoomList, OnSubscribeRoomRefresh);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.Game6RoomList, OnSubscribeRoomRefresh);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.Game6ErrorBox, OnErrorBox);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.Game6ErrorBox, OnErrorBox);

        if(requestRoom)
            _OnSubscribeRoomRefresh(gameId, -10);

        if (!LMMonoSingleton<LoginManager>.GetInstance().getIsShowCashier() || (!LoginManager.IsSkin6 && !LoginManager.IsBankRequireRule))
        {
            GameObject go = UIManager.OpenUI(UIManager.GetTipsUI(), false);
            if (go)
            {
                UITipsPage page = go.GetComponent<UITipsPage>();
                if (page != null)
                {
                    page.OpenTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_ENTER_LOBBY), 2.0f);
                }
            }
        }
    }
}
