using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Game6
{
    /// <summary>A row of the machine's seven cards (the card view or the sport view): the cards dealt so far, dealt
    /// one by one, the game's logo while it waits for a bet, and the cards that make the hand picked out at the end.</summary>
    public class UIGame6Poker : MonoBehaviour
    {
        [SerializeField]
        Image[] mCardImages;
        [SerializeField]
        GameObject mLogo;
        [SerializeField]
        GameObject mWinImage;
        [SerializeField]
        GameObject mFulWinImage;
        [SerializeField]
        Sprite mCardBackSprite;

        int[] mCards = new int[0];

        public void Init(int[] cards, bool isBack)
        {
            mWinImage.SetActive(false);
            mFulWinImage.SetActive(false);
            mLogo.SetActive(false);
            SetCards(cards, isBack);
        }

        /// <summary>Deals the cards not yet shown, one at a time; then the callback.</summary>
        public IEnumerator ShowCardAni2(int[] cards, float time, Action onComplete)
        {
            mLogo.SetActive(false);
            int shown = Math.Min(mCards.Length, cards.Length);
            SetCards(Sub(cards, shown), false);
            for (int i = shown; i < cards.Length; i++)
            {
                yield return new WaitForSeconds(UIGame6Config.TWEEN_SHOWCARD_TIME);
                SetCards(Sub(cards, i + 1), false);
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }

        public void SetHandCard(int[] cards)
        {
            SetCards(cards, false);
        }

        public void ShowLastThreeCard(bool show)
        {
            for (int i = 4; i < mCardImages.Length; i++)
            {
                mCardImages[i].gameObject.SetActive(show && i < mCards.Length);
            }
        }

        /// <summary>The machine waiting for a player: the cards of its show.</summary>
        public void ShowPokerAni(int[] cards)
        {
            SetCards(cards, false);
        }

        public void ShowLogo(bool show)
        {
            mLogo.SetActive(show);
            if (show)
            {
                SetCards(new int[0], false);
            }
        }

        /// <summary>Ends a deal in progress: every card it was dealing is shown.</summary>
        public void StopCardAnimator()
        {
            SetCards(mCards, false);
        }

        public void ShowWinImg()
        {
            mWinImage.SetActive(true);
        }

        public void ShowFulWin()
        {
            mFulWinImage.SetActive(true);
        }

        public void GetPokerFromServer(int[] cards, bool isNewHand)
        {
            if (isNewHand)
            {
                mWinImage.SetActive(false);
                mFulWinImage.SetActive(false);
            }
            SetCards(cards, false);
        }

        /// <summary>After a short wait, the cards that make the hand stay bright and the others go grey.</summary>
        public IEnumerator SelectWinCard(int[] winCards)
        {
            yield return new WaitForSeconds(UIGame6Config.TWEEN_SELECT_WITE_TIME);
            for (int i = 0; i < mCards.Length && i < mCardImages.Length; i++)
            {
                bool win = winCards != null && Array.IndexOf(winCards, mCards[i]) >= 0;
                mCardImages[i].color = win ? Color.white : Color.gray;
            }
        }

        void SetCards(int[] cards, bool isBack)
        {
            mCards = cards ?? new int[0];
            for (int i = 0; i < mCardImages.Length; i++)
            {
                bool has = i < mCards.Length;
                mCardImages[i].gameObject.SetActive(has);
                mCardImages[i].color = Color.white;
                if (has)
                {
                    Sprite card = UIGame6Root.GetPokerFormIdx(mCards[i]);
                    mCardImages[i].sprite = isBack ? mCardBackSprite : card != null ? card : Resources.Load<Sprite>("Poker/Joker");
                }
            }
        }

        static int[] Sub(int[] cards, int count)
        {
            int[] part = new int[count];
            Array.Copy(cards, part, count);
            return part;
        }
    }
}
