/*
 * Shows the round history of one game room in two panels: a list of entries on the left and the
 * details of one entry on the right. OpenHistoryPage hides both panels, subscribes to the
 * Game6RoomHistory event and sends a ROOM_HISTORY query as JSON. HandleQueryHistoryEvent parses
 * the reply into historyItemsLst, fills the left buttons, sizes the scroll content and shows entry
 * 0. Clicking a left button highlights it and fills the right panel: player, bet, score, date and
 * hand type, with key cards drawn white and the other cards gray. The event subscription is
 * dropped in OnDestroy.
 */
using ClientProto;
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace Game6
{
    public class UIGame6HistoryPage : MonoBehaviour
    {
        [SerializeField] Button mCloseButton ;
        [SerializeField] Button mMaskButton ;
        [SerializeField] Button[] mLeftButtonArray;
        [SerializeField] GameObject mItemButtonObj ;
        [SerializeField] GameObject mLeftRootObj ;
        [SerializeField] GameObject mRightRootObj ;
        [SerializeField] RectTransform mContenRect ;
        [SerializeField] Image[] mCardImage ;
        [SerializeField] Text mPlayerText ;
        [SerializeField] Text mTypeText ;
        [SerializeField] Text mBetText ;
        [SerializeField] Text mScoreText ;
        [SerializeField] Text mDateText ;
        [SerializeField] Text mHistoryIdText ;
        [SerializeField] Text mPeriodeText;
        /// <summary>
        /// Rebuilt on each reply. Entry i belongs to mLeftButtonArray[i].
        /// </summary>
        private List<HistoryItem> historyItemsLst;
        void Start()
        {
            AddButtonListener();
        }
        
        private void OnDestroy()
        {
            RemoveButtonListener();
            mMaskButton = null;
            mHistoryIdText = null;
            mCardImage = null;
            mItemButtonObj = null;
            mLeftRootObj = null;
            mRightRootObj = null;
            mPlayerText = null;
            mTypeText = null;
            mBetText = null;
            mScoreText = null;
            mDateText = null;
            mPeriodeText = null;
            // GetInstance is only called when an instance already exists.
            if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
            {
                GlobalEventNotify.GetInstance().RemoveEvent(EventType.Game6RoomHistory, HandleQueryHistoryEvent);
            }
        }
        /// <summary>
        /// 进入界面
        /// </summary>
        public void OpenHistoryPage(int gameId,int historyId)
        {
            // Both panels stay hidden until a reply with at least one entry arrives.
            mLeftRootObj.SetActive(false);
            mRightRootObj.SetActive(false);
            // Pads to three digits: 7 shows as "007", and 123 stays "123".
            mHistoryIdText.text = historyId.ToString().PadLeft(3, '0');
            // Removing before adding stops repeated opens from stacking duplicate registrations of
            // the handler.
            GlobalEventNotify.GetInstance().RemoveEvent(EventType.Game6RoomHistory, HandleQueryHistoryEvent);
            GlobalEventNotify.GetInstance().AddEvent(EventType.Game6RoomHistory, HandleQueryHistoryEvent);
            var param = new Poker7Proto.CS_CMD_QUERY_GAMEHISTORY_POKER7()
            {
                cmd = (int)CmdType.CMD_GAME_MESSAGE,
                gameid = gameId.ToString(),
                roomid = historyId
            };
            string json = JsonUtility.ToJson(param);
            JokerPokerHandle.Send(param.gameid, Poker7Proto.Poker7Cmd.ROOM_HISTORY, json);
        }
        void HandleCloseEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            UIManager.CloseUI(UIGame6Config.S_GAME6_HISTORYPAGE);
        }
        void AddButtonListener()
        {
            mCloseButton.onClick.AddListener(HandleCloseEvent);
            mMaskButton.onClick.AddListener(HandleCloseEvent);
            for (int i = 0; i < mLeftButtonArray.Length; i++)
            {
                var index = i;
                var btn = mLeftButtonArray[index];
                // index is copied on each pass so that each lambda keeps its own value. Capturing
                // i directly would give every button the loop's final value.
                btn.onClick.AddListener(() => HandleHitstoryItemShowEvent(index));
            }
        }
        /// <summary>
        /// 查询回来刷新
        /// </summary>
        void HandleQueryHistoryEvent(int cmd, object param)
        {
            //下载完成
            UIManager.CloseUI(UIManager.WaitingUI);
            // The cast assumes the event payload is this response type.
            Poker7Proto.RSP_CMD_GAMEHISTORY_POKER7 msg = (Poker7Proto.RSP_CMD_GAMEHISTORY_POKER7)param;
            // The list is reset before the null check, so a null msg leaves an empty list and the
            // panels stay hidden.
            historyItemsLst = new List<HistoryItem>();
            if (msg.msg == null)
            {
                Debug.LogError("empty history");    
                return;
            } 
            int historyId = 0;
            // Walks the reply backwards, so the last string in msg.msg becomes historyItemsLst[0]
            // and is the entry shown first.
            for (int i = msg.msg.Count - 1; i >= 0 ; i--)
            {
                var tmp = JsonUtility.FromJson<Poker7Proto.GameHistory>(msg.msg[i]);
                // After the loop this holds the roomId of msg.msg[0], the last entry parsed.
                historyId = tmp.roomId;
                // Date turns Unix seconds into a DateTime, adds 7 hours and formats it as
                // day-month-year. For example, time 0 becomes "01-01-1970    07:00".
                historyItemsLst.Add(new HistoryItem
                {
                    Periode = tmp.uniqueId,
                    Tipe = tmp.tipe,
                    PlayerName = tmp.name,
                    Bet = tmp.bet,
                    Score = tmp.score,
                    Card = tmp.cardList,
                    KeyCard = tmp.ShowKeyCard,
                    Date = (new DateTime(1970, 01, 01, 0, 0, 0, 0)).AddSeconds(tmp.time).AddHours((double)7).ToString("dd-MM-yyyy    HH:mm")
                 });
                
            }
            // With no parsed entries the method returns before the panels are shown.
            if (historyItemsLst.Count == 0)
            {
                return;
            }
            //刷新界面
            mHistoryIdText.text = historyId.ToString().PadLeft(3, '0');
            CreateItemButton();
            HandleHitstoryItemShowEvent(0);
            mLeftRootObj.SetActive(true);
            mRightRootObj.SetActive(true);
        }
        void RemoveButtonListener()
        {
            mCloseButton.onClick.RemoveListener(HandleCloseEvent);
            mCloseButton = null;
            mMaskButton.onClick.RemoveListener(HandleCloseEvent);
            mMaskButton = null;
            for (int i = 0; i < mLeftButtonArray.Length; i++)
            {
                var index = i;
                var btn = mLeftButtonArray[index];
                // RemoveAllListeners is used because the per-index lambdas from AddButtonListener
                // were never stored, so they cannot be removed one by one.
                btn.onClick.RemoveAllListeners();
                mLeftButtonArray[index] = null;
            }
            mLeftButtonArray = null;
        }
        /// <summary>
        /// 动态创建左边物理
        /// </summary>
        void CreateItemButton()
        {
            if (historyItemsLst != null || historyItemsLst.Count>0 )
            {
                // Buttons past the entry count are hidden. Entries past the number of buttons get
                // no button.
                for (int i = 0; i < mLeftButtonArray.Length; i++)
                {
                    if (i < historyItemsLst.Count)
                    {
                        mLeftButtonArray[i].gameObject.SetActive(true);
                    mLeftButtonArray[i].GetComponentInChildren<Text>().text = historyItemsLst[i].Tipe;
                    }
                    else
                    {
                        mLeftButtonArray[i].gameObject.SetActive(false);
                    }
                }
                //超过10条记录需要增加content的size
                if (historyItemsLst.Count > 10)
                {
                    mContenRect.sizeDelta = new Vector2(mContenRect.sizeDelta.x, mLeftButtonArray[0].GetComponent<RectTransform>().sizeDelta.y * historyItemsLst.Count);
                    // Sets the content's y position to minus half its height, for example -240 for
                    // a height of 480.
                    mContenRect.anchoredPosition = new Vector2(0, -mContenRect.sizeDelta.y / 2);
                }
                else
                {
                    mContenRect.sizeDelta = new Vector2(mContenRect.sizeDelta.x, mLeftButtonArray[0].GetComponent<RectTransform>().sizeDelta.y * 10);
                    mContenRect.anchoredPosition = new Vector2(0, -mContenRect.sizeDelta.y / 2);
                }
            }
        }
        /// <summary>
        /// 展示信息
        /// </summary>
        void HandleHitstoryItemShowEvent(int id)
        {
            
            // Returns when the list is empty, so no button is highlighted and no details are
            // shown.
            if (historyItemsLst.Count == 0)
            {
                return;
            }

            // Each left button's first child Image is its highlight. Only the button at id has it
            // enabled.
            for (int i = 0; i < mLeftButtonArray.Length; i++)
            {
                if (i == id)
                {
                    mLeftButtonArray[i].transform.GetChild(0).GetComponent<Image>().enabled = true;
                }
                else
                {
                    mLeftButtonArray[i].transform.GetChild(0).GetComponent<Image>().enabled = false;
                }
            }
            SetHistoryItem(historyItemsLst[Mathf.Clamp(id, 0, historyItemsLst.Count)]);
        }
        void SetHistoryItem(HistoryItem historyInfo)
        {
            
            // Unity's bool test on the object skips this step when mPeriodeText is not assigned.
            if (mPeriodeText)
            {
                mPeriodeText.text = UIGame6Config.GetPeriodeStr(historyInfo.Periode);
            }
            mPlayerText.text = (historyInfo.PlayerName);
            mBetText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORYPAGE_BET) + NumberFormat.CoinFormat(historyInfo.Bet);
            mScoreText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORYPAGE_SCORE) +NumberFormat.CoinFormat( historyInfo.Score);
            mDateText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORYPAGE_DATE) + historyInfo.Date;
            // Resizes the player text rect to the text's preferred width and keeps its height.
            mPlayerText.GetComponent<RectTransform>().sizeDelta = new Vector2(mPlayerText.preferredWidth, mPlayerText.GetComponent<RectTransform>().sizeDelta.y);
            // Types outside this list get the label wrapped in a red rich-text color tag. The
            // listed types are shown plain.
            if (historyInfo.Tipe.CompareTo("m4K") != 0 && historyInfo.Tipe.CompareTo("m4Kf") != 0 && historyInfo.Tipe.CompareTo("4K") != 0 && historyInfo.Tipe.CompareTo("4Kf") != 0 && historyInfo.Tipe.CompareTo("FUL") != 0 && historyInfo.Tipe.CompareTo("JP4K") != 0 && historyInfo.Tipe.CompareTo("JP4Kf") != 0)
            {
                mTypeText.text =LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORYPAGE_TIPE) + "<color=#FF0000FF>" + historyInfo.Tipe + "</color>";
            }
            else
            {
                mTypeText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_HISTORYPAGE_TIPE) + historyInfo.Tipe;
            }
            // KeyCard is sorted in place because SelectIndex runs a binary search, which needs
            // ascending order.
            Array.Sort(historyInfo.KeyCard);
            if (historyInfo.Card != null)
            {
                for (int i = 0; i < mCardImage.Length; i++)
                {
                    if (i < historyInfo.Card.Length)
                    {
                        mCardImage[i].gameObject.SetActive(true);
                        mCardImage[i].sprite = UIGame6Root.GetPokerFormIdx(historyInfo.Card[i]);
                        // A card found in KeyCard is drawn white, and any other card is drawn
                        // gray.
                        mCardImage[i].color = SelectIndex(historyInfo.KeyCard, historyInfo.Card[i]) == -1 ? Color.gray : Color.white;
                    }
                    else
                    {
                        mCardImage[i].gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                for (int i = 0; i < mCardImage.Length; i++)
                {
                    mCardImage[i].gameObject.SetActive(false);
                }
            }
        }
        /// <summary>
        /// 二分法查找卡牌是否存在   -1是不存在  其他存在
        /// </summary>
        private int SelectIndex(int[] location, int ths)
        {
            int start = 0;
            int end = location.Length - 1;
            int index = location.Length / 2;
            while (start <= end)
            {
                index = (start + end) / 2;
                if (location[index] < ths)
                {
                    start = index + 1;
                }
                else if (location[index] > ths)
                {
                    end = index - 1;
                }
                else
                {
                    return index;
                }
            }
            return -1;
        }

        /// <summary>
        /// One parsed history record. Card holds the ids passed to GetPokerFormIdx, and KeyCard
        /// holds the ids of the cards to draw white.
        /// </summary>
        public struct HistoryItem
        {
            public int Periode;
            public string PlayerName;
            public string Tipe;//牌型
            public long Bet;
            public long Score;
            public string Date;
            public int[] Card;
            public int[] KeyCard;
        }
    }
    
}
