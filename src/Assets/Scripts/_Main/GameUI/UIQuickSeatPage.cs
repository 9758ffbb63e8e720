/*
 * Drives a quick-seat filter page with three tab bars: table type, player count and speed. The
 * chosen tabs are kept in static indices, so they survive across page instances. OpenQuickSeatPage
 * wires the tab listeners, subscribes to OPEN_QUICK and paints the tabs. It then either asks
 * LobbyManager for quick-seat info or filters against the cached info. ReValidatelimit shows only
 * the player and speed tabs that the server's openThings offer for the chosen table type, and
 * snaps unavailable choices to the lowest offered one. Search sends the indices and locks the
 * button for one second, and Update unlocks it.
 */
using UnityEngine.UI;
using UnityEngine;
using DG.Tweening;
using UnityEngine.Events;

public class UIQuickSeatPage : MonoBehaviour
{

    [SerializeField]
    private Button mSearchBtn;

    [SerializeField]
    private Button[] mTableLimitTapBar;
    [SerializeField]
    private Button[] mPlayerLimitTapBar;
    [SerializeField]
    private Button[] mSpeedLimitTapBar;
    [SerializeField]
    private Button mCloseButton;

    /// <summary>
    /// Each index is a position in its tap bar array, shared by every instance of the page and kept
    /// after it closes. Highlighting compares this index with array position, while clicks take the
    /// index from the button's name, so a button's name has to equal its position.
    /// </summary>
    public static int sTableLimitIndex = 0;
    public static int sPlayerLimitIndex = 0;
    public static int sSpeedLimitIndex = 0;

    /// <summary>
    /// Selected tabs get black text and unselected tabs get white text.
    /// </summary>
    Color mTextChooseBlack = new Color(0x00 / 255f, 0x00 / 255f, 0x00 / 255f, 1);
    Color mTextUnChooseWhite = new Color(0xFF / 255f, 0xFF / 255f, 0xFF / 255f, 1);

    string mGameId = string.Empty;
    /// <summary>
    /// A value of -1 means no unlock is pending; otherwise it is the real time at which the search
    /// button is switched back on.
    /// </summary>
    float mNextShowSearchButtonTime = -1;

    // Use this for initialization
    void Start()
    {

    }

    private void OnEnable()
    {

    }

    private void OnDisable()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Real time since startup keeps counting while Time.timeScale is 0, so the cooldown still
        // ends when the game is paused.
        if (mNextShowSearchButtonTime > 0 && Time.realtimeSinceStartup > mNextShowSearchButtonTime)
        {
            mNextShowSearchButtonTime = -1;
            mSearchBtn.enabled = true;
        }
    }

    public void OpenQuickSeatPage(string gameId)
    {
        mGameId = gameId;

        // This subscription is removed only in OnDestroy.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.OPEN_QUICK, OnReceiveQuickSeatInfo);

        for (int i = 0; i < mTableLimitTapBar.Length; ++i)
        {
            // The button is copied into a local for each pass so every lambda captures its own
            // button rather than the shared loop counter.
            Button tableButton = mTableLimitTapBar[i];
            mTableLimitTapBar[i].onClick.AddListener(() =>
            {
                // The GameObject name has to parse as an integer, otherwise int.Parse throws when
                // the tab is clicked.
                onClickTableLimit(int.Parse(tableButton.gameObject.name));
            });
        }

        for (int i = 0; i < mPlayerLimitTapBar.Length; ++i)
        {
            Button playerButton = mPlayerLimitTapBar[i];
            mPlayerLimitTapBar[i].onClick.AddListener(() =>
            {
                onClickPlayerLimit(int.Parse(playerButton.gameObject.name));
            });
        }

        for (int i = 0; i < mSpeedLimitTapBar.Length; ++i)
        {
            Button speedButton = mSpeedLimitTapBar[i];
            mSpeedLimitTapBar[i].onClick.AddListener(() =>
            {
                onClickSpeedLimit(int.Parse(speedButton.gameObject.name));
            });
        }

        mSearchBtn.onClick.AddListener(OnClickSearchButton);
        mCloseButton.onClick.AddListener(OnClickCloseButton);

        Debug.LogError("OpenQuickSeatPage");

        updateTableLimit();
        updatePlayerLimit();
        updateSpeedLimit();

        // A new request goes out when nothing is cached or the cached request was for a different
        // game; the answer comes back through OPEN_QUICK.
        if (LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatInfo == null || LMMonoSingleton<LobbyManager>.GetInstance().mInquiringGameId.CompareTo(gameId) != 0)
        {
            LMMonoSingleton<LobbyManager>.GetInstance().InquiringQuickSeatInfo(gameId);
            LMMonoSingleton<LobbyManager>.GetInstance().EnterQuickSeatPage(mGameId);
        }
        else
        {
            // The cached info already belongs to this game, so the tabs are filtered at once
            // without a request.
            ReValidatelimit();
        }
    }

    void OnReceiveQuickSeatInfo(int eventId, object param)
    {
        // The event's param is ignored and the info is read from LobbyManager's cache instead.
        ClientProto.SC_CMD_QUICKSEAT_INFO_body data = LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatInfo;
        if (data != null)
        {
            ReValidatelimit();
        }

    }

    private void OnDestroy()
    {
        // Checking without creating keeps teardown from building a new notifier just to
        // unsubscribe from it.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.OPEN_QUICK, OnReceiveQuickSeatInfo);
        }
    }

    void updateTableLimit()
    {
        for (int i = 0; i < mTableLimitTapBar.Length; ++i)
        {
            UpdateButton(mTableLimitTapBar[i], i == sTableLimitIndex);
        }
    }

    void onClickTableLimit(int index)
    {
        Debug.LogError("onClick:" + index);

        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);

        sTableLimitIndex = index;


        updateTableLimit();

        // Changing the table type can remove player and speed options, so both are filtered again.
        ReValidatelimit();
    }

    void updatePlayerLimit()
    {
        Debug.LogError("UIQuickSeatPage.sPlayerLimitIndex" + sPlayerLimitIndex);
        for (int i = 0; i < mPlayerLimitTapBar.Length; ++i)
        {
            UpdateButton(mPlayerLimitTapBar[i], i == sPlayerLimitIndex);
        }
    }
    void UpdateButton(Button btn, bool selected)
    {

        // The child named "Image" marks the selected tab; a button without that child or without a
        // "Text" child just skips that part.
        var image = btn.transform.Find("Image");
        if (image != null)
        {
            if (selected)
            {

                image.gameObject.SetActive(true);
            }
            else
            {

                image.gameObject.SetActive(false);
            }
        }

        var txt = btn.transform.Find("Text");

        if (txt != null)
        {
            if (selected)
            {

                txt.GetComponent<Text>().color = mTextChooseBlack;
            }
            else
            {
                txt.GetComponent<Text>().color = mTextUnChooseWhite;
            }
        }
    }

    void onClickPlayerLimit(int index)
    {
        Debug.LogError("onClick:" + index);

        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);

        sPlayerLimitIndex = index;
        updatePlayerLimit();
        // The player count limits which speeds exist, so the speed tabs are filtered again; speed
        // clicks need no filtering because nothing depends on speed.
        ReValidatelimit();
    }


    void updateSpeedLimit()
    {
        for (int i = 0; i < mSpeedLimitTapBar.Length; ++i)
        {
            UpdateButton(mSpeedLimitTapBar[i], i == sSpeedLimitIndex);
        }
    }

    void onClickSpeedLimit(int index)
    {
        Debug.LogError("onClick:" + index);

        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);

        sSpeedLimitIndex = index;

        updateSpeedLimit();
    }

    void OnClickSearchButton()
    {
        mSearchBtn.enabled = false;
        // The one-second lock stops repeated clicks from sending a burst of requests.
        mNextShowSearchButtonTime = Time.realtimeSinceStartup + 1;

        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);

        // Table and player indices are sent with an offset of 2, so table tab 2 asks for roomType
        // 4 and player tab 0 for 2 players. The speed index goes out unchanged: 0 is normal and 1
        // is fast.
        LMMonoSingleton<LobbyManager>.GetInstance().ReqQuickSeatInfo(mGameId, sTableLimitIndex + 2, sPlayerLimitIndex + 2, sSpeedLimitIndex);
    }

    void OnClickCloseButton()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.OpenUI(UIManager.LobbyUI, false);
    }

    void ReValidatelimit()
    {
        Debug.LogError("ReValidatelimit");

        ClientProto.SC_CMD_QUICKSEAT_INFO_body data = LMMonoSingleton<LobbyManager>.GetInstance().mQuickSeatInfo;
        if (data != null)
        {
            //////////////////////////////玩家数量限制/////////////////////////////
            bool hasPlayer = false;
            // 10000 is a "none found" sentinel, and the >100 checks below test for it.
            int minPlayerLimitIndex = 10000;

            for (int j = 0; j < mPlayerLimitTapBar.Length; ++j)
            {
                // Every player and speed tab is hidden first, and only the options the server
                // offers are shown again. Table tabs are never hidden.
                mPlayerLimitTapBar[j].gameObject.SetActive(false);
            }

            for (int j = 0; j < mSpeedLimitTapBar.Length; ++j)
            {
                mSpeedLimitTapBar[j].gameObject.SetActive(false);
            }

            for (int i = 0; i < data.openThings.Length; ++i)
            {
                // Only entries for the chosen table type with maxPlayer from 2 to 9 count.
                // maxPlayer 6 maps to player tab 4, so the player tab bar needs a slot for each
                // offered count.
                if (sTableLimitIndex + 2 == data.openThings[i].roomType && data.openThings[i].maxPlayer < 10 && data.openThings[i].maxPlayer > 1)
                {
                    if (data.openThings[i].maxPlayer - 2 == sPlayerLimitIndex)
                    {
                        hasPlayer = true;
                    }
                    if (minPlayerLimitIndex > data.openThings[i].maxPlayer - 2)
                    {
                        minPlayerLimitIndex = data.openThings[i].maxPlayer - 2;
                    }
                    if (!mPlayerLimitTapBar[data.openThings[i].maxPlayer - 2].gameObject.activeSelf)
                    {
                        mPlayerLimitTapBar[data.openThings[i].maxPlayer - 2].gameObject.SetActive(true);
                    }
                }
            }
            Debug.LogError("player:" + sPlayerLimitIndex + ":" + hasPlayer + ":" + minPlayerLimitIndex);
            // If the current player choice is not offered, it falls back to the smallest offered
            // index, or to 0 when this table type offers nothing.
            if (!hasPlayer)
            {
                if (minPlayerLimitIndex > 100)
                {
                    sPlayerLimitIndex = 0;
                }
                else
                {
                    sPlayerLimitIndex = minPlayerLimitIndex;
                }
            }

            //////////////////////////////模式限制/////////////////////////////
            bool hasSpeed = false;
            int minSpeedLimitIndex = 10000;

            for (int i = 0; i < data.openThings.Length; ++i)
            {
                // This pass uses the player index after any correction above, so player has to be
                // settled before speed.
                if (sTableLimitIndex + 2 == data.openThings[i].roomType && sPlayerLimitIndex + 2 == data.openThings[i].maxPlayer)
                {
                    // Fast rooms map to speed tab 1 and normal rooms to tab 0.
                    int spedLimitIndex = data.openThings[i].isFast == true ? 1 : 0;
                    if (sSpeedLimitIndex == spedLimitIndex)
                    {
                        hasSpeed = true;
                    }
                    if (minSpeedLimitIndex > spedLimitIndex)
                    {
                        minSpeedLimitIndex = spedLimitIndex;
                    }
                    if (!mSpeedLimitTapBar[spedLimitIndex].gameObject.activeSelf)
                    {
                        mSpeedLimitTapBar[spedLimitIndex].gameObject.SetActive(true);
                    }
                }
            }
            // A speed choice that is not offered falls back to normal (0) if available, else fast,
            // or 0 when no room matches.
            if (!hasSpeed)
            {
                if (minSpeedLimitIndex > 100)
                {
                    sSpeedLimitIndex = 0;
                }
                else
                {
                    sSpeedLimitIndex = minSpeedLimitIndex;
                }
            }

            // Both bars are repainted because the indices above may have changed.
            updatePlayerLimit();
            updateSpeedLimit();
        }

    }
}
