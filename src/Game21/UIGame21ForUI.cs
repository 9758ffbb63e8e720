using System;
using System.Collections;
using BirdsPartyProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
    /// <summary>The Birds Party table's frame: leaving, the bet (a step down or up at the side, or a pick from the bet
    /// menu), the stage or the free game with its spins and win, the progress to the next stage, the round and table
    /// numbers, and the short shows between the board's changes (the stage's band, the loading of another stage, the
    /// free game's flag and its coins).</summary>
    class UIGame21ForUI : MonoBehaviour
    {
        [SerializeField]
        private Button mBackButton;
        [SerializeField]
        private Button mBetSubButton;
        [SerializeField]
        private Button mBetAddButton;
        [SerializeField]
        private Button mBetMenuButton;
        [SerializeField]
        private GameObject mBetMenu;
        [SerializeField]
        private Button[] mBetItems;
        [SerializeField]
        private Text mBetText;
        [SerializeField]
        private Text mStageText;
        [SerializeField]
        private Text mTotalWinText;
        [SerializeField]
        private Text mNeedSymbolText;
        [SerializeField]
        private Text mPeriodText;
        [SerializeField]
        private Text mTableIdText;
        [SerializeField]
        private Text mOverrideText;
        [SerializeField]
        private GameObject mFreeGamePanel;
        [SerializeField]
        private Text mFreeCountText;
        [SerializeField]
        private Text mFreeCoinText;
        [SerializeField]
        private GameObject mBand;
        [SerializeField]
        private Text mLoadText;
        [SerializeField]
        private Text mFreeFlagText;
        [SerializeField]
        private Text mCoinRainText;

        internal event Action onBackEvent;
        internal event Action<int> onBetChangeByMenuEvent;
        internal event Action<int> onBetChangeBySideBtnEvent;

        int mCurBet;
        int[] mBetList = new int[0];

        internal void Init()
        {
            mBackButton.onClick.AddListener(() => { if (onBackEvent != null) onBackEvent(); });
            mBetSubButton.onClick.AddListener(() => { if (onBetChangeBySideBtnEvent != null) onBetChangeBySideBtnEvent(-1); });
            mBetAddButton.onClick.AddListener(() => { if (onBetChangeBySideBtnEvent != null) onBetChangeBySideBtnEvent(1); });
            mBetMenuButton.onClick.AddListener(() => mBetMenu.SetActive(!mBetMenu.activeSelf));
            for (int i = 0; i < mBetItems.Length; i++)
            {
                int index = i;
                mBetItems[i].onClick.AddListener(() => { if (onBetChangeByMenuEvent != null) onBetChangeByMenuEvent(index); });
            }
            mBetMenu.SetActive(false);
            StopAllAnimation();
        }

        internal void EnableBetBtn(bool enable)
        {
            mBetSubButton.interactable = enable;
            mBetAddButton.interactable = enable;
            mBetMenuButton.interactable = enable;
        }

        /// <summary>The stage's name, or the free game's, and its panel.</summary>
        internal void EnableRules(eGameState state, int level)
        {
            bool free = state == eGameState.enGameState_In_SmallGame;
            LocManager loc = LMMonoSingleton<LocManager>.GetInstance();
            mStageText.text = free ? loc.GetText(LocKey.KEY_BIRDSPARTY_FREE_GAME) : string.Format(loc.GetText(LocKey.KEY_BIRDSPARTY_STAGE), level);
            mFreeGamePanel.SetActive(free);
        }

        /// <summary>The bets of the table in the bet menu, as many as it has places for.</summary>
        internal void SetBetList(int[] bets)
        {
            mBetList = bets ?? new int[0];
            for (int i = 0; i < mBetItems.Length; i++)
            {
                mBetItems[i].gameObject.SetActive(i < mBetList.Length);
                if (i < mBetList.Length)
                    mBetItems[i].GetComponentInChildren<Text>().text = mBetList[i].ToString();
            }
        }

        internal void SetCurBetCount(int bet)
        {
            mCurBet = bet;
            mBetText.text = bet.ToString();
        }

        /// <summary>The bet is set: the menu folds and marks it.</summary>
        internal void SetCurBetCoinDown()
        {
            mBetMenu.SetActive(false);
            for (int i = 0; i < mBetItems.Length && i < mBetList.Length; i++)
                mBetItems[i].interactable = mBetList[i] != mCurBet;
        }

        internal void SetCurPeriod(string period)
        {
            mPeriodText.text = period;
        }

        internal void SetCurTableID(string tableId)
        {
            mTableIdText.text = tableId;
        }

        internal void SetCurOverride(int times)
        {
            mOverrideText.text = "x" + times;
        }

        internal void UpdateTotalWinCoin(long win)
        {
            mTotalWinText.text = NumberFormat.CoinFormat(win);
        }

        internal void UpdateNeedSymbol(int count, int total)
        {
            mNeedSymbolText.text = count + "/" + total;
        }

        internal void UpdateFreeGameCount(int used, int total)
        {
            mFreeCountText.text = used + "/" + total;
        }

        internal void UpdateFreeGameCoin(long coin)
        {
            mFreeCoinText.text = NumberFormat.CoinFormat(coin);
        }

        internal void StopAllAnimation()
        {
            StopAllCoroutines();
            mBand.SetActive(false);
            mLoadText.gameObject.SetActive(false);
            mFreeFlagText.gameObject.SetActive(false);
            mCoinRainText.gameObject.SetActive(false);
        }

        /// <summary>The stage's band runs across the board as its columns drop.</summary>
        internal IEnumerator ChangeBandAnimationShow(int level, float seconds)
        {
            mBand.SetActive(true);
            yield return new WaitForSeconds(seconds);
            mBand.SetActive(false);
        }

        /// <summary>From one stage to another (kMaxLevel + 1: the free game).</summary>
        internal IEnumerator ChangeLoadAnimation(int fromLevel, int toLevel)
        {
            mLoadText.text = StageName(fromLevel) + " > " + StageName(toLevel);
            mLoadText.gameObject.SetActive(true);
            yield return new WaitForSeconds(kGameConstTime.fPlaySleepTime);
            mLoadText.gameObject.SetActive(false);
        }

        /// <summary>The free game is won: its flag at the free symbols, with the times it was won.</summary>
        internal IEnumerator ShowFreeGameFlagAnimation(int times, float x, float y)
        {
            mFreeFlagText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BIRDSPARTY_FREE_GAME) + " x" + times;
            mFreeFlagText.transform.localPosition = new Vector3(x, y, 0);
            mFreeFlagText.gameObject.SetActive(true);
            yield return new WaitForSeconds(kGameConstTime.fPlaySleepTime);
            mFreeFlagText.gameObject.SetActive(false);
        }

        /// <summary>The free game is over: its coins rain down.</summary>
        internal IEnumerator CleanGameCoinAnimationShow(long win)
        {
            mCoinRainText.text = NumberFormat.CoinFormat(win);
            mCoinRainText.gameObject.SetActive(true);
            yield return new WaitForSeconds(kGameConstTime.fPlaySleepTime);
            mCoinRainText.gameObject.SetActive(false);
        }

        static string StageName(int level)
        {
            LocManager loc = LMMonoSingleton<LocManager>.GetInstance();
            return level > kGameConstTime.kMaxLevel ? loc.GetText(LocKey.KEY_BIRDSPARTY_FREE_GAME) : string.Format(loc.GetText(LocKey.KEY_BIRDSPARTY_STAGE), level);
        }
    }
}
