/*
 * Runs a slide-in chat panel with two tabs: a chat tab filled with emotion and short-message
 * buttons, and a game-move tab that shows a text log. CreatePage must run before the first Update.
 * It decides which tabs are available, keeps a reference to the caller's move list, renders the
 * log, builds the buttons and slides the panel in. The move list is shared state: element 0 holds
 * a Done/UnDone flag and the later elements are log lines. Whenever Update finds UnDone it redraws
 * the log and resets the flag. Clicking a button closes the window and sends the chat through the
 * lobby manager.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using LMGame;

namespace IxlaRio
{
    public class UIPointChatPage : MonoBehaviour
    {

        /// <summary>
        /// The names of these values, produced by ToString, are what element 0 of the move list is
        /// compared with and set to.
        /// </summary>
        public enum GameMoveState
        {
            UnDone,
            Done
        }


        [SerializeField]
        Image mRootImage;
        [SerializeField]
        Button mCloseButton;
        [SerializeField]
        Button mCloseMask;

        [SerializeField]
        GameObject mEmotionRootObj;

        [SerializeField]
        GameObject mEmotionPrefabObj;

        [SerializeField]
        GameObject mShorMsgRootObj;

        [SerializeField]
        GameObject mShorMsgPrefabObj;

        [SerializeField]
        GameObject mChatTransFather;

        [SerializeField]
        GameObject mGameMoveTransFather;


        [SerializeField]

        Toggle mTapBarChat;
        [SerializeField]
        Toggle mTapBarGameMove;
        [SerializeField]
        Text mGameMoveText;
        [SerializeField]
        ScrollRect mGameMoveScroll;
        [SerializeField]
        Sprite[] mEmojItemSprite;
        [SerializeField]
        GameObject[] selectLine;
        [SerializeField]
        GameObject mShugang;
        [SerializeField]
        GameObject mOnlyChatText;


        List<string> mOriginalGameMoveList; //First Value isDone?
        /// <summary>
        /// Rebuilt on every refresh. Its count from the previous refresh tells
        /// UpdateGameMoveContent how many entries the text already holds.
        /// </summary>
        List<string> mShowContentList = new List<string>();
        /// <summary>
        /// How far the log text's preferred height exceeds the scroll view's height; this is zero
        /// or negative when the text fits.
        /// </summary>
        float mGameMoveTextHeight;

        /// <summary>
        /// Four suit symbols, indexed 0 to 3.
        /// </summary>
        public static string[] CARD_TYPE_SHOW = { "♦", "♥", "♣", "♠" };

        private void OnEnable()
        {
            mCloseMask.onClick.AddListener(closeThisPage);
            mCloseButton.onClick.AddListener(closeThisPage);
            mTapBarChat.onValueChanged.AddListener(OnTapBarChatClick);
        }
        private void OnDisable()
        {
            mCloseMask.onClick.RemoveListener(closeThisPage);
            mCloseButton.onClick.RemoveListener(closeThisPage);
        }

        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // The list is the caller's own object, so a caller that writes UnDone into element 0
            // triggers a redraw on the next frame.
            if (mOriginalGameMoveList[0] == GameMoveState.UnDone.ToString())
            {
                SubmitGameMoveData();
            }
        }

        public void CreatePage(List<string> GameMoveList, bool showChat)
        {

            // When chat is disabled for this game, only the game-move log can be shown. The chat
            // toggle and divider are hidden, both select lines are shown, and the tab is forced to
            // game moves.
            if (!LMMonoSingleton<LoginManager>.GetInstance().getShowChat_game5())
            {
                showChat = false;

                mTapBarChat.gameObject.SetActive(false);
                mShugang.SetActive(false);

                selectLine[0].SetActive(true);

                selectLine[1].SetActive(true);
                mOnlyChatText.SetActive(true);
                mTapBarGameMove.gameObject.SetActive(false);

            }
            else
            {
                mShugang.SetActive(true);
                mOnlyChatText.SetActive(false);
                mTapBarGameMove.gameObject.SetActive(true);
            }
            if (showChat)
            {
                mTapBarChat.isOn = true;
                mTapBarGameMove.isOn = false;
            }
            else
            {
                mTapBarChat.isOn = false;
                mTapBarGameMove.isOn = true;
            }
            // Keeps the reference rather than a copy; later edits made by the caller are what
            // Update polls.
            mOriginalGameMoveList = GameMoveList;
            // The first render appends every entry, because mShowContentList starts empty.
            SubmitGameMoveData(false);

            List<ChatEmojItem> emojItemData = LMMonoSingleton<LobbyManager>.GetInstance().GetChatEmojList("4");

            for (int i = 0; i < emojItemData.Count; i++)
            {
                GameObject emotionItem = Instantiate(mEmotionPrefabObj) as GameObject;
                if (emotionItem != null)
                {
                    // SetParent keeps the world transform by default, so the scale and position
                    // are reset afterwards to sit neatly inside the layout root.
                    emotionItem.transform.SetParent(mEmotionRootObj.transform);
                    emotionItem.transform.localScale = new Vector3(1f, 1f, 1f);
                    emotionItem.transform.localPosition = Vector3.zero;

                    UIPointChatEmotionItem emotionItemOj = emotionItem.GetComponent<UIPointChatEmotionItem>();
                    if (emotionItemOj != null)
                    {
                        // Gives the item a reference back to this page.
                        emotionItemOj.mFather = this;
                        emotionItemOj.SetData(emojItemData[i], mEmojItemSprite);
                    }
                }

            }

            List<ChatCommonItem> shorMsgItemData = LMMonoSingleton<LobbyManager>.GetInstance().GetChatCommonList("4");

            for (int i = 0; i < shorMsgItemData.Count; i++)
            {
                GameObject shorMsgItem = Instantiate(mShorMsgPrefabObj) as GameObject;
                if (shorMsgItem != null)
                {
                    shorMsgItem.transform.SetParent(mShorMsgRootObj.transform);
                    shorMsgItem.transform.localScale = new Vector3(1f, 1f, 1f);
                    shorMsgItem.transform.localPosition = Vector3.zero;

                    UIPointChatShortMsgItem shorMsgItemOj = shorMsgItem.GetComponent<UIPointChatShortMsgItem>();
                    if (shorMsgItemOj != null)
                    {
                        shorMsgItemOj.mFather = this;
                        shorMsgItemOj.SetData(shorMsgItemData[i]);
                    }
                }
            }

            // A name ending in "v", in any case, selects the vertical layout, which slides in
            // along Y. Any other name slides in along X. Both reach anchored position 0 over 0.4 s
            // after a 0.1 s delay.
            if (gameObject.name.ToLower().EndsWith("v")) //Vertical
            {
                mRootImage.rectTransform.DOAnchorPosY(0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(delegate
                {
                });
            }
            else
            {
                mRootImage.rectTransform.DOAnchorPosX(0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(delegate
                {
                });
            }

            SetTapContentShow();

        }

        void closeThisPage()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);

            float width = mRootImage.rectTransform.sizeDelta.x;
            float height = mRootImage.rectTransform.sizeDelta.y;

            // The window is closed only inside the tween's completion callback, once the slide-out
            // has finished. The horizontal slide-out is shorter, at 0.25 s.
            if (gameObject.name.ToLower().EndsWith("v"))
            {
                mRootImage.rectTransform.DOAnchorPosY(-width, 0.4f).SetEase(Ease.OutQuad).OnComplete(delegate
                {
                    UGUIHelper.CloseWindow(LMMonoSingleton<UGUIHelper>.GetInstance().IxlaRioChatPagePrefab);
                });

            }
            else
            {
                mRootImage.rectTransform.DOAnchorPosX(-height, 0.25f).SetEase(Ease.OutQuad).OnComplete(delegate
                {
                    UGUIHelper.CloseWindow(LMMonoSingleton<UGUIHelper>.GetInstance().IxlaRioChatPagePrefab);
                });
            }
        }

        public void OnShorMsgClick(GameObject obj, string textString)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            UGUIHelper.CloseWindow(LMMonoSingleton<UGUIHelper>.GetInstance().IxlaRioChatPagePrefab);
            // Short messages pass true to SendChat and play the click sound. Emotion clicks pass
            // false and play no sound.
            LMMonoSingleton<LobbyManager>.GetInstance().SendChat(true, textString);
        }
        public void OnEmotionItemClick(GameObject obj, string textString)
        {
            UGUIHelper.CloseWindow(LMMonoSingleton<UGUIHelper>.GetInstance().IxlaRioChatPagePrefab);
            LMMonoSingleton<LobbyManager>.GetInstance().SendChat(false, textString);
        }

        public void OnTapBarChatClick(bool isOn)
        {
            // Assumes the parent has two children at indexes 0 and 1. 1 - index picks the other
            // one, which SendMessage asks by method name to refresh its tabs too.
            int mOwnSiblingIndex = gameObject.transform.GetSiblingIndex();
            transform.parent.GetChild(1 - mOwnSiblingIndex).SendMessage("SetTapContentShow");
            SetTapContentShow();
        }

        void SetTapContentShow()
        {
            if (mTapBarChat.isOn)
            {
                RootForIxlaRio.GetInstance().SetChatPageInitChat(true);
                mChatTransFather.gameObject.SetActive(true);
                mGameMoveTransFather.gameObject.SetActive(false);
                // The select lines are swapped only when both tabs are visible. In chat-disabled
                // mode CreatePage leaves both lines on.
                if (!mOnlyChatText.activeSelf)
                {
                    selectLine[0].SetActive(false);
                    selectLine[1].SetActive(true);
                }
            }
            else
            {
                RootForIxlaRio.GetInstance().SetChatPageInitChat(false);
                mChatTransFather.gameObject.SetActive(false);
                mGameMoveTransFather.gameObject.SetActive(true);
                // A normalized vertical position of 0 is the bottom of a ScrollRect, so the newest
                // log lines are in view.
                mGameMoveScroll.verticalNormalizedPosition = 0;
                if (!mOnlyChatText.activeSelf)
                {
                    selectLine[0].SetActive(true);
                    selectLine[1].SetActive(false);

                }
            }

        }

        void SubmitGameMoveData(bool isUpdate = true)
        {
            // Writing Done first stops Update from calling this again on the following frames.
            mOriginalGameMoveList[0] = GameMoveState.Done.ToString();
            UpdateGameMoveContent();
            SetTextByTextHeight();
        }

        void UpdateGameMoveContent()
        {
            // The number of entries shown by the previous refresh. In the short-list branch, only
            // entries from this index onward are appended to the text.
            int lastCount = mShowContentList.Count;
            mShowContentList.Clear();

            int indexMaxValue = 0;
            // Example: the last refresh showed 5 entries and the list now has 8 elements. Entries
            // 1 to 7 are copied, and only entries 5 and 6 (list elements 6 and 7) are appended. If
            // the list has shrunk, nothing is appended.
            if (mOriginalGameMoveList.Count <= 190)
            {
                for (int i = 1; i < mOriginalGameMoveList.Count; i++)
                {
                    mShowContentList.Add(mOriginalGameMoveList[i]);
                }

                indexMaxValue = mShowContentList.Count;
            }
            else //Coucunt > 190
            {
                // Element 190 is read as the start index of a rotation. Only elements 1 through
                // 190 are used. With findIndex 50, elements 50 to 190 (141 lines) come first, then
                // 1 to 49 (49 lines), giving 190 lines in all.
                int findIndex = int.Parse(mOriginalGameMoveList[190]);

                for (int i = findIndex; i <= 190; i++)
                {
                    mShowContentList.Add(mOriginalGameMoveList[i]);
                }

                for (int i = 1; i < findIndex; i++)
                {
                    mShowContentList.Add(mOriginalGameMoveList[i]);
                }

                // This branch rebuilds the whole log, so the text is replaced rather than appended
                // to.
                lastCount = 0;
                indexMaxValue = 190;
            }

            string result = string.Empty;
            for (int j = lastCount; j < indexMaxValue; j++)
            {
                result += mShowContentList[j] + "\n";
            }

            if (mOriginalGameMoveList.Count <= 190)
            {
                mGameMoveText.text += result;
            }
            else
            {
                mGameMoveText.text = result;
            }

        }

        void SetTextByTextHeight()
        {
            // Sizes the text rect to fit all of its lines, so the overflow can be measured against
            // the scroll view.
            mGameMoveText.GetComponent<RectTransform>().sizeDelta = new Vector2(mGameMoveText.GetComponent<RectTransform>().sizeDelta.x, mGameMoveText.preferredHeight);

            float fullHeight = mGameMoveText.preferredHeight;
            float contentHeight = mGameMoveScroll.GetComponent<RectTransform>().sizeDelta.y;
            mGameMoveTextHeight = fullHeight - contentHeight;

            // Example: preferred height 800 and scroll view height 500 give an overflow of 300.
            // The text is moved to y = 300 so its bottom lines show. The two-argument Vector3
            // leaves z at 0.
            if (mGameMoveTextHeight > 0)
            {
                mGameMoveText.GetComponent<RectTransform>().localPosition =
                    new Vector3(mGameMoveText.GetComponent<RectTransform>().localPosition.x, mGameMoveTextHeight);
            }
        }

        /// <summary>
        /// Drops the serialized references when the page is destroyed.
        /// </summary>
        void OnDestroy()
        {
            mRootImage = null;
            mCloseButton = null;
            mCloseMask = null;
            mEmotionRootObj = null;
            mEmotionPrefabObj = null;
            mShorMsgRootObj = null;
            mShorMsgPrefabObj = null;
            mTapBarChat = null;
            mTapBarGameMove = null;
            mGameMoveText = null;
        }








    }

}
