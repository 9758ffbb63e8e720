using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    /// <summary>
    /// Five Dragon's gamble page: the last win is staked on the next card's colour (twice the stake) or suit (four
    /// times); a right guess stakes the new amount again, a wrong one loses it; collect takes the amount to the
    /// wallet. Shows the amount at stake, what each guess would pay, the card shown and the cards before it.
    /// </summary>
    internal sealed class UIGame17NewGamble : MonoBehaviour
    {
        [SerializeField] private Button m_RedButton;
        [SerializeField] private Button m_BlackButton;
        [SerializeField] private Button[] m_SuitButtons;
        [SerializeField] private Button m_CollectButton;
        [SerializeField] private Text m_GambleAmountText;
        [SerializeField] private Text m_DoubleAmountText;
        [SerializeField] private Text m_QuadrupleAmountText;
        [SerializeField] private Image m_CardImage;
        [SerializeField] private Image[] m_HistoryImages;
        [SerializeField] private Text m_ResultText;

        private bool _isPlaying;

        internal void InitGamble()
        {
            m_RedButton.onClick.AddListener(() => Select(CardSuit.Red));
            m_BlackButton.onClick.AddListener(() => Select(CardSuit.Black));
            for (int i = 0; i < m_SuitButtons.Length; i++)
            {
                CardSuit suit = (CardSuit)i;
                m_SuitButtons[i].onClick.AddListener(() => Select(suit));
            }
            m_CollectButton.onClick.AddListener(OnCollect);
            m_ResultText.text = string.Empty;
            UIGame17NewRoot.Instance.RequestGambleStart();
        }

        internal void SetIsPlaying(bool isPlaying)
        {
            _isPlaying = isPlaying;
            SetButtonsInteractable(isPlaying);
        }

        internal void SetGambleAmount(long amount)
        {
            m_GambleAmountText.text = NumberFormat.CoinFormat(amount);
            SetButtonsInteractable(_isPlaying && amount > 0);
        }

        internal void SetDoubleAmount(long amount)
        {
            m_DoubleAmountText.text = NumberFormat.CoinFormat(amount);
        }

        internal void SetQuadrupleAmount(long amount)
        {
            m_QuadrupleAmountText.text = NumberFormat.CoinFormat(amount);
        }

        /// <summary>The cards shown before, newest first (suit * 13 + rank - 1; -1 none).</summary>
        internal void SetCardHistory(int[] cards)
        {
            for (int i = 0; i < m_HistoryImages.Length; i++)
            {
                bool shown = cards != null && i < cards.Length && cards[i] >= 0;
                m_HistoryImages[i].gameObject.SetActive(shown);
                if (shown)
                {
                    m_HistoryImages[i].sprite = CardSprite(cards[i]);
                }
            }
        }

        /// <summary>The card shown (-1: its back).</summary>
        internal void SetShowCard(int card)
        {
            m_CardImage.sprite = card < 0 ? Resources.Load<Sprite>("Game17New/Cards/back") : CardSprite(card);
        }

        /// <summary>A guess's result: the card, and what it did to the stake.</summary>
        internal void ShowResult(int card, bool win, long amount)
        {
            SetShowCard(card);
            m_ResultText.text = win ? "WIN " + NumberFormat.CoinFormat(amount) : "LOSE";
            SetGambleAmount(amount);
            SetDoubleAmount(amount * 2L);
            SetQuadrupleAmount(amount * 4L);
        }

        internal void StopGamble()
        {
            SetButtonsInteractable(false);
        }

        private static Sprite CardSprite(int card)
        {
            return Resources.Load<Sprite>("Game17New/Cards/" + (CardSuit)(card / 13) + "_" + (card % 13 + 1));
        }

        private void SetButtonsInteractable(bool interactable)
        {
            m_RedButton.interactable = interactable;
            m_BlackButton.interactable = interactable;
            foreach (Button button in m_SuitButtons)
            {
                button.interactable = interactable;
            }
        }

        private void Select(CardSuit suit)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_CLICK);
            UIGame17NewRoot.Instance.SendGambleSelect(suit);
        }

        private void OnCollect()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_CLICK);
            UIGame17NewRoot.Instance.SendGambleCollect();
        }
    }
}
