using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
    /// <summary>A domino seat's view on the 2D table (the seat's own one, or the one it shows when watched): the
    /// player's name, head and money at the table, the four dominoes, the bet of the turn, the point, tips, and the
    /// fold, win and all-in marks. Tapping the head opens the player's info panel.</summary>
    public class UIPointPlayerPoker : MonoBehaviour
    {
        [SerializeField] private Text mNameText;
        [SerializeField] private Text mCoinText;
        [SerializeField] private Text mBetText;
        [SerializeField] private Text mTipsText;
        [SerializeField] private Text mPointText;
        [SerializeField] private Text mResultText;
        [SerializeField] private Image mHeadImage;
        [SerializeField] private Button mHeadButton;
        [SerializeField] private Image[] mCardImages;
        [SerializeField] private GameObject mFoldObj;
        [SerializeField] private GameObject mOperateObj;
        [SerializeField] private GameObject mWinEffectObj;
        [SerializeField] private GameObject mAllInEffectObj;
        [SerializeField] private Transform mFlyChipTransform;
        [SerializeField] private UIPointSendCardAnimation mSendCardAnimation;

        private ClientProto.RoomMember mMember;
        private long mCoin;
        private int[] mCards = new int[0];
        private float mTipsEndTime = -1f;

        private void OnEnable()
        {
            mHeadButton.onClick.AddListener(OnHeadClick);
        }

        private void OnDisable()
        {
            mHeadButton.onClick.RemoveListener(OnHeadClick);
        }

        private void Update()
        {
            if (mTipsEndTime > 0f && Time.time > mTipsEndTime)
            {
                mTipsEndTime = -1f;
                mTipsText.text = string.Empty;
            }
        }

        /// <summary>The player's profile (its money at the table; for the player, the wallet less those chips).</summary>
        private void OnHeadClick()
        {
            if (mMember == null)
            {
                return;
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            UIManager.OpenUI(UIManager.Game5ProfileUI, false).GetComponent<Game5.UIGame5ProfilePage>().setData(mMember);
        }

        public string GetUID()
        {
            return mMember == null ? string.Empty : mMember.id;
        }

        public void ReInitInfo(ClientProto.RoomMember member)
        {
            mMember = member;
            mNameText.text = member.name;
            int icon;
            mHeadImage.sprite = UIUtility.GetHeadSprite(int.TryParse(member.icon, out icon) ? icon : 0);
            RefreshCoin(member.jetton, true, true);
            ResetToNotPlaying();
        }

        /// <summary>A seat as the table's history has it (a player coming back to a running round).</summary>
        public void ReInitInfo(DominoProto.hisMemberInfo info, bool isWatch, bool isInit)
        {
            ReInitInfo(new ClientProto.RoomMember { id = info.playerid, name = info.name, icon = info.icon, jetton = info.totalJetton, chair = info.iChairId });
            mBetText.text = info.turnJetton > 0 ? NumberFormat.CoinFormat(info.turnJetton) : string.Empty;
            mFoldObj.SetActive(info.betState == (int)EnBetState.enTPBetState_FOLD);
            if (info.handCards != null && info.handCards.Length > 0)
            {
                ShowCards(info.handCards);
            }
        }

        public void RefreshCoin(long coin, bool isPlaying, bool now)
        {
            mCoin = coin;
            if (mMember != null)
            {
                mMember.jetton = coin;
            }
            mCoinText.text = NumberFormat.CoinFormat(coin);
        }

        /// <summary>Chips won come to the seat.</summary>
        public void DrawGold(long coin, bool now)
        {
            RefreshCoin(coin, true, now);
        }

        public void HandleMyselfChip(long chips, bool now)
        {
            RefreshCoin(chips, true, now);
        }

        public long GetJettonCoin()
        {
            return mCoin;
        }

        /// <summary>The bet of the turn so far, with its kind.</summary>
        public void HistoryJetton(EnBetState betState, long turnChip, bool now)
        {
            mBetText.text = turnChip > 0 ? NumberFormat.CoinFormat(turnChip) : string.Empty;
            mFoldObj.SetActive(betState == EnBetState.enTPBetState_FOLD);
            if (betState == EnBetState.enTPBetState_ALLIN)
            {
                PlayAllInEffect();
            }
        }

        public void ShowCards(int[] cards)
        {
            mCards = cards ?? new int[0];
            for (int i = 0; i < mCardImages.Length; i++)
            {
                bool shown = i < mCards.Length;
                mCardImages[i].gameObject.SetActive(shown);
                if (shown)
                {
                    mCardImages[i].sprite = Resources.Load<Sprite>("Domino/" + mCards[i]);
                }
            }
        }

        /// <summary>The dominoes compared at the round's end: the player's own cards face up.</summary>
        public void CompareAnimaition(DominoProto.CmpPlayer player, int[] cards)
        {
            ShowCards(cards);
            mResultText.text = CardTypeJudgeLogic.GetCardType(cards) == LocKey.KEY_NONE ? string.Empty : CardTypeJudgeLogic.GetCardTypeText(cards);
        }

        /// <summary>Shows the card at the index face up (the last domino shown to the table).</summary>
        public void RefreshWatchCard(bool isSelf, int index)
        {
            if (index >= 0 && index < mCardImages.Length)
            {
                mCardImages[index].gameObject.SetActive(true);
            }
        }

        public void ShowCardPoint(int first, int second)
        {
            mPointText.text = first + "/" + second;
        }

        public void ShowCardResult()
        {
            mPointText.gameObject.SetActive(true);
        }

        public void ShowPotCompare(DominoProto.PotCmpRes result)
        {
            mWinEffectObj.SetActive(result.winJetton > 0);
            mResultText.text = result.winJetton > 0 ? "+" + NumberFormat.CoinFormat(result.winJetton) : string.Empty;
        }

        public void ShowTips(string text, float duration)
        {
            mTipsText.text = text;
            mTipsEndTime = duration > 0f ? Time.time + duration : -1f;
        }

        public void ShowFold(bool fold)
        {
            mFoldObj.SetActive(fold);
        }

        public void PlayAllInEffect()
        {
            mAllInEffectObj.SetActive(true);
        }

        public void ShowSelfOperate()
        {
            mOperateObj.SetActive(true);
        }

        public void SetOperateActive(bool active)
        {
            mOperateObj.SetActive(active);
        }

        public Transform GetFlyChipTransform()
        {
            return mFlyChipTransform;
        }

        public UIPointSendCardAnimation GetSendCardAnimation()
        {
            return mSendCardAnimation;
        }

        /// <summary>The bet's chips fly to the target (the pot), or are put back.</summary>
        public Tween ShowFlyChipTween(bool show, Transform target, bool now)
        {
            if (!show || target == null)
            {
                mFlyChipTransform.localPosition = Vector3.zero;
                return null;
            }
            mBetText.text = string.Empty;
            return mFlyChipTransform.DOMove(target.position, now ? 0f : 0.4f);
        }

        public void RefreshWithRoomCount(int roomCount, bool isPlaying)
        {
        }

        public void ResetCardPosition()
        {
            for (int i = 0; i < mCardImages.Length; i++)
            {
                mCardImages[i].transform.localPosition = Vector3.zero;
            }
        }

        public void StopDispatchCardAnim()
        {
            if (mSendCardAnimation != null)
            {
                mSendCardAnimation.StopSendCardAniamtion();
            }
        }

        /// <summary>The seat between rounds: no cards, bet, point or marks.</summary>
        public void ResetToNotPlaying()
        {
            ShowCards(new int[0]);
            mBetText.text = string.Empty;
            mPointText.text = string.Empty;
            mResultText.text = string.Empty;
            mFoldObj.SetActive(false);
            mWinEffectObj.SetActive(false);
            mAllInEffectObj.SetActive(false);
            mOperateObj.SetActive(false);
        }

        public void ClearPokerHand()
        {
            mMember = null;
            ResetToNotPlaying();
        }

        /// <summary>Dominoes dealt to the seat: shown face up when open, else as backs.</summary>
        public void DispatchNewCard(int[] cards, bool isOpen)
        {
            if (isOpen)
            {
                ShowCards(cards);
                return;
            }
            for (int i = 0; i < mCardImages.Length; i++)
            {
                mCardImages[i].gameObject.SetActive(i < cards.Length);
                mCardImages[i].sprite = Resources.Load<Sprite>("Domino/back");
            }
        }

        /// <summary>The player's own dominoes, with the dealing effect unless direct.</summary>
        public void DispatchCurrCards(int[] cards, bool direct, float delayTime, bool onlyShowDispatchEffect)
        {
            if (!direct && mSendCardAnimation != null)
            {
                mSendCardAnimation.PlaySendCardAniamtion();
            }
            if (!onlyShowDispatchEffect)
            {
                ShowCards(cards);
            }
        }

        /// <summary>The bet's chips go (to the pot, or back to the seat).</summary>
        public void FlyChip(UIPointPlayerChip.Slot slot, bool now)
        {
            mBetText.text = string.Empty;
        }

        /// <summary>The domino at eleid lights up (the one the point is counted from).</summary>
        public void HighLightItem(float timeCount, int eleid, bool isSelf, bool isGame)
        {
            if (eleid >= 0 && eleid < mCardImages.Length)
            {
                mCardImages[eleid].color = Color.yellow;
            }
        }

        /// <summary>The seat's place in the result (1: the winner).</summary>
        public void ShowResultByPosition(bool isSelf, int position)
        {
            mWinEffectObj.SetActive(position == 1);
        }

        public void RefreshWatchCard(int index)
        {
            RefreshWatchCard(false, index);
        }

        /// <summary>The seat gave up the round.</summary>
        public void GiveUp()
        {
            ShowFold(true);
            ShowCards(new int[0]);
        }

        public void ShowWinEffect()
        {
            mWinEffectObj.SetActive(true);
        }

        /// <summary>The round's settlement of the seat: money after, won, fee.</summary>
        public void ShowSettleResult(long total, long win, long fee)
        {
            RefreshCoin(total, false, true);
            mResultText.text = win > 0 ? "+" + NumberFormat.CoinFormat(win) : string.Empty;
        }
    }
}
