using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;

namespace Game6
{
    public class UIGame6UserBar : MonoBehaviour
    {
        [SerializeField]
        private Button[] mCardAsBetButton; // 扑克图标

        [SerializeField]
        private Button mCrditAsCoinButton; // 剩余点数

        [SerializeField]
        private Button mLogoAsBetButton; // 游戏图标

        [SerializeField]
        private Button mFullHouseBtn; // 赔率表


        [SerializeField]
        private Button mBetButton;

        [SerializeField]
        private Button mFoldButton;

        [SerializeField]
        private Button mConvertButton;

        [SerializeField]
        private Button mCoinInButton;

        [SerializeField]
        private Button mCoinOutButton;

        [SerializeField]
        private Button mCashRefreshButton;
        [SerializeField]
        private Animator mBetAni;
        [SerializeField]
        private Animator mFoldAni;

        [SerializeField]
        private GameObject mCoinBtnRoot;
        [SerializeField]
        private GameObject mBetFoldRoot;
        [SerializeField]
        private GameObject mFullCahRoot;

        [SerializeField]
        private Sprite mFULBtnSprite;
        [SerializeField]
        private Sprite mGrayBtnSprite;

        [SerializeField]
        private Text mCashText; // 点数文字

        private Dictionary<string, DG.Tweening.Tween> mButtonFlyDic; // 记录按钮动画播放
        private int mOffsetCount = 600;
        private Color fulTextColor = new Color(0/255f, 0/255f, 0/255f, 1);
        private bool IsShowSave = false;
        private bool IsShowBet = true;
        private bool IsShowFold = true;
        private float WillShowBetTime = -1f;
        private Coroutine ShowBetBtnCor;

        private delegate void OnCompleteDo();
        private event OnCompleteDo onCompletDo;

        private void ChangeCardAsBetBtnClick(UnityEngine.Events.UnityAction action)
        {
            for (int i = 0; i < mCardAsBetButton.Length; i++)
            {
                mCardAsBetButton[i].onClick.RemoveAllListeners();
            }
            if (action != null)
            {
                for (int i = 0; i < mCardAsBetButton.Length; i++)
                {
                    mCardAsBetButton[i].onClick.AddListener(action);
                }
            }
        }
		void OnDestroy()
        {
            RemoveButtonListener();
            DestoryGameObject();
        }
        void RemoveButtonListener()
        {
            mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
            mFullHouseBtn = null;

            mBetButton.onClick.RemoveAllListeners();
            mBetButton = null;

            mFoldButton.onClick.RemoveListener(HandleFlodEvent);
            mFoldButton = null;

            mConvertButton.onClick.RemoveListener(HandleConvertEvent);
            mConvertButton = null;

            mCoinInButton.onClick.RemoveListener(HandleConvertEvent);
            mCoinInButton = null;

            mCrditAsCoinButton.onClick.RemoveAllListeners();
            mCrditAsCoinButton = null;
            
            mCoinOutButton.onClick.RemoveListener(HandleCoinOutEvent);
            mCoinOutButton = null;
            ChangeCardAsBetBtnClick(null);
            mCardAsBetButton = null;

            mLogoAsBetButton = null;

            mCashRefreshButton.onClick.RemoveAllListeners();
            mCashRefreshButton = null;
           
        }

        void DestoryGameObject()
        {
            mCoinBtnRoot = null;
            mBetFoldRoot = null;
            mFullCahRoot = null;
        }

        void DestoryAnimator()
        {
            mBetAni = null;
            mFoldAni = null;
        }
        // Use this for initialization
        void Start()
        {
            AddButtonListener();
        }
        void AddButtonListener()
        {
            mConvertButton.onClick.AddListener(HandleConvertEvent);
            mCoinInButton.onClick.AddListener(HandleConvertEvent);
            mCrditAsCoinButton.onClick.AddListener(HandleConvertEvent);

            mCoinOutButton.onClick.AddListener(HandleCoinOutEvent);

            mLogoAsBetButton.onClick.AddListener(HandleBetEvent);

            mCashRefreshButton.onClick.AddListener(UIGame6Root.GetInstance().RefreshBalance);
        }

        void HandleFullHouseOpenEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_CLICK);
            UIGame6Root.GetInstance().ShowEditFULPage();
        }

        void HandleCoinOutEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_CLICK);
            UIGame6Root.GetInstance().AddJetton(2);
        }
        void HandleConvertEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_CHIPS_REDEEM);
            UIGame6Root.GetInstance().AddJetton(1);
        }

        void HandleBetEvent()
        {
            if (UIGame6Root.GetInstance().SendBet(5))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_GAME_BET);
            }
            else
            {
                UIGame6Root.GetInstance().ShowTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_INFO_NOCHIPS));
            }
        }
        void HandleFlodEvent()
        {
            if (UIGame6Root.GetInstance().SendBet(1))
            {
                LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_GAME_FOLD);
            }
            else
            {
                UIGame6Root.GetInstance().ShowTipsPage(LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_INFO_NOCHIPS));
            }
        }

        public void ShowFulButton(bool active)
        {
            if(!active)
            {
                mFullHouseBtn.GetComponent<Image>().sprite = mGrayBtnSprite;
                mFullHouseBtn.onClick.RemoveListener(HandleFullHouseOpenEvent);
            }
            else
            {
                mFullHouseBtn.GetComponent<Image>().sprite = mFULBtnSprite;
                mFullHouseBtn.onClick.AddListener(HandleFullHouseOpenEvent);
            }
            mCoinOutButton.gameObject.SetActive(active);
        }

        public void ShowBFButton()
        {
            mBetButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_BUTTON_BET);
            ShowBetFoldButton(false, true, true, IsShowFold);
            ChangeBetButtonEvent(true);
        }

        public void ShowSaveButton()
        {
            mBetButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_BUTTON_SAVE);
            ShowBetFoldButton(false, false, true, false);
            ChangeBetButtonEvent(false);
        }
		#region new uibar
        public void SetGameStart()
        {
		}

        void ChangeBetButtonEvent(bool isSave)
        {
            mBetButton.onClick.RemoveAllListeners();
            if (isSave)
            {
                mBetButton.onClick.AddListener(HandleBetEvent);
                ChangeCardAsBetBtnClick(HandleBetEvent);
            }
            else
            {
                mBetButton.onClick.AddListener(HandleSaveEvent);
                ChangeCardAsBetBtnClick(HandleSaveEvent);
            }
        }

        void HandleSaveEvent()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE(ESoundType.SevenPoker_CLICK);
            /// 保存牌
            UIGame6Root.GetInstance().SendSave();
        }

        public void Init(UIGame6Root.EGAMESTATE _type, bool needShowMoney = true)
        {
            StopAllTween();
            mBetButton.gameObject.SetActive(_type == UIGame6Root.EGAMESTATE.Watcher ? false : true);
            mFoldButton.gameObject.SetActive(_type == UIGame6Root.EGAMESTATE.Watcher ? false : true);
            mCoinBtnRoot.SetActive(_type == UIGame6Root.EGAMESTATE.Watcher ? false : true);
            mFullCahRoot.SetActive(_type == UIGame6Root.EGAMESTATE.Watcher ? false : true);
            if (needShowMoney)
            {
                mCashText.gameObject.SetActive(_type == UIGame6Root.EGAMESTATE.Watcher ? false : true);
            }
            mBetButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_BUTTON_BET);
        }

        /// <summary>
        /// 根据转换筹码的状态来显示并移动转换、投币和退币按钮
        /// </summary>
        public void ShowCoinButton(bool showConvert, bool state, int convertState)
        {
            mConvertButton.gameObject.SetActive(convertState == 0 ? false : true);
            mCoinInButton.gameObject.SetActive(convertState == 0 ? false : true);
            mCoinOutButton.gameObject.SetActive(convertState == 0 ? false : true);

               if (convertState == 1)
            {
                DoButtonLocalMovexX(0, state, 0, mConvertButton.gameObject);
                DoButtonLocalMovexX(-mOffsetCount, state, 0, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
            else if (convertState == 2)
            {
                DoButtonLocalMovexX(-mOffsetCount, state, 0, mConvertButton.gameObject);
                DoButtonLocalMovexX(0, state, 0, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
            else if (convertState == 3)
            {
                DoButtonLocalMovexX(-mOffsetCount, state, 0, mConvertButton.gameObject);
                DoButtonLocalMovexX(0, state, 0, mCoinInButton.gameObject, mCoinOutButton.gameObject);
                mCoinOutButton.gameObject.SetActive(false);
            }
            else
            {
                DoButtonLocalMovexX(0, false, 0, mConvertButton.gameObject, mCoinInButton.gameObject, mCoinOutButton.gameObject);
            }
        }

        /// <summary>
        /// 设置下注和弃牌按钮的点击事件和透明度
		/// </summary>
		public void ShowBetFoldButton(bool isBonusGet, bool state, bool showBet = true, bool showFold = true)
        {
            mBetButton.onClick.RemoveAllListeners();
            mFoldButton.onClick.RemoveAllListeners();
            ChangeCardAsBetBtnClick(null);
            IsShowBet = showBet;
		    IsShowFold = showFold;
            float waitTime = 0;
            waitTime = isBonusGet ? mOffsetCount : 0;

            if (isBonusGet)
            {
                Color betImageColor = mBetButton.GetComponent<Image>().color;
                Color betTextColor = mBetButton.GetComponentInChildren<Text>().color;
                mBetButton.GetComponent<Image>().color = new Color(betImageColor.r, betImageColor.g, betImageColor.b, 0.5f);
                mBetButton.GetComponentInChildren<Text>().color = new Color(betTextColor.r, betTextColor.g, betTextColor.b, 0.5f);
                Color foldImageColor = mFoldButton.GetComponent<Image>().color;
                Color foldTextColor = mFoldButton.GetComponentInChildren<Text>().color;
                mFoldButton.GetComponent<Image>().color = new Color(foldImageColor.r, foldImageColor.g, foldImageColor.b, 0.5f);
                mFoldButton.GetComponentInChildren<Text>().color = new Color(foldTextColor.r, foldTextColor.g, foldTextColor.b, 0.5f);
            }
            else
            {
                if (IsShowBet)
                {
                    mBetButton.onClick.AddListener(HandleBetEvent);
                    ChangeCardAsBetBtnClick(HandleBetEvent);
                }
                if (IsShowFold)
                {
                    mFoldButton.onClick.AddListener(HandleFlodEvent);
                }
                Color betImageColor = mBetButton.GetComponent<Image>().color;
                Color betTextColor = mBetButton.GetComponentInChildren<Text>().color;
                mBetButton.GetComponent<Image>().color = new Color(betImageColor.r, betImageColor.g, betImageColor.b, showBet ? 1 : 0.5f);
                mBetButton.GetComponentInChildren<Text>().color = new Color(betTextColor.r, betTextColor.g, betTextColor.b, showBet ? 1 : 0.5f);
                Color foldImageColor = mFoldButton.GetComponent<Image>().color;
                Color foldTextColor = mFoldButton.GetComponentInChildren<Text>().color;
                mFoldButton.GetComponent<Image>().color = new Color(foldImageColor.r, foldImageColor.g, foldImageColor.b, showFold ? 1 : 0.5f);
                mFoldButton.GetComponentInChildren<Text>().color = new Color(foldTextColor.r, foldTextColor.g, foldTextColor.b, showFold ? 1 : 0.5f);
            }
        }

        public void ShowBetFoldButtonAfterSendCard()
        {
            IsShowBet = true;
            
            WillShowBetTime = Time.realtimeSinceStartup;
        }

        void Update()
        {
            if (WillShowBetTime != -1f && IsShowBet && Time.realtimeSinceStartup >= WillShowBetTime + 1)
            {
                WillShowBetTime = -1;
                ShowBetFoldButton(false, true);
            }
        }

        public void HideBetButton()
        {
        }

        public void HideBFButton()
        {
            ShowBetFoldButton(false, false, false, false);
        }

        void DoButtonLocalMovexX(float targetOffset, bool doAnim, float waitTime, params GameObject[] targetGo)
        {
            mButtonFlyDic = mButtonFlyDic != null ? mButtonFlyDic : new Dictionary<string, Tween>();
            Tween tempTween = null;
            if (doAnim)
            {
                for (int i = 0; i < targetGo.Length; i++)
                {
                    if (targetGo[i].activeSelf)
                    {
                        if (mButtonFlyDic.ContainsKey(targetGo[i].name))
                        {
                            mButtonFlyDic[targetGo[i].name].Kill(false);
                            mButtonFlyDic[targetGo[i].name] = null;
                        }

                        int index = i;
                        tempTween = targetGo[i].transform.DOLocalMoveX(targetOffset, UIGame6Config.TWEEN_BUTTON_FLY_TIME).SetDelay(waitTime)
                            .OnComplete(() =>
                            {
                                mButtonFlyDic.Remove(targetGo[index].name);
                                tempTween = null;
                                targetGo[index].transform.localPosition = new Vector3(targetOffset, targetGo[index].transform.localPosition.y);
                            });
                        tempTween.timeScale = 6;
                        if (mButtonFlyDic.ContainsKey(targetGo[i].name))
                        {
                            mButtonFlyDic[targetGo[i].name] = tempTween;
                        }
                        else
                        {
                            mButtonFlyDic.Add(targetGo[index].name, tempTween);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < targetGo.Length; i++)
                {
                    targetGo[i].transform.localPosition = new Vector3(targetOffset, targetGo[i].transform.localPosition.y);
                }
            }
        }
        #endregion

        private void StopAllTween(bool peek = true)
        {
            if (mButtonFlyDic != null && mButtonFlyDic.Count > 0)
            {
                for (int i = 0; i < mButtonFlyDic.Count; i ++)
                {
                    mButtonFlyDic.ElementAt(i).Value.Kill(peek);
                }
                mButtonFlyDic.Clear();
            }

            if (ShowBetBtnCor != null)
            {
                StopCoroutine(ShowBetBtnCor);
                ShowBetBtnCor = null;
            }
        }

        void AfterClick()
        {
            if (ShowBetBtnCor != null)
            {
                StopCoroutine(ShowBetBtnCor);
                ShowBetBtnCor = null;
            }
            ShowBetBtnCor = StartCoroutine(ENAfterClick());
        }

        IEnumerator ENAfterClick()
        {
            ShowBetFoldButton(true, false, IsShowBet, IsShowFold);
            yield return new WaitForSeconds(1);
            ShowBetFoldButton(false, false, IsShowBet, IsShowFold);
        }
    }
}
