using UnityEngine;
using UnityEngine.UI;

/// <summary>The result banner's line for one kind of hand: the kind and the cards that make it.</summary>
public class UIGame4ResultItem : MonoBehaviour
{
    [SerializeField] private Image[] mCardImages;
    [SerializeField] private Text mTypeText;

    /// <summary>The kinds of hand by number (1 high card ... 10 royal flush).</summary>
    private static readonly LocKey[] CardTypeKeys =
    {
        LocKey.KEY_GAME4_CARDTYPE_HIGH_CARD, LocKey.KEY_GAME4_CARDTYPE_PAIR, LocKey.KEY_GAME4_CARDTYPE_TWO_PAIR,
        LocKey.KEY_GAME4_CARDTYPE_3KIND, LocKey.KEY_GAME4_CARDTYPE_STRAIGHT, LocKey.KEY_GAME4_CARDTYPE_FLUSH,
        LocKey.KEY_GAME4_CARDTYPE_FULL_HOUSE, LocKey.KEY_GAME4_CARDTYPE_4KIND, LocKey.KEY_GAME4_CARDTYPE_STRAIGHT_FLUSH,
        LocKey.KEY_GAME4_CARDTYPE_ROYAL_FLUSH,
    };

    /// <summary>
    /// Hand kinds run from 1 to 10 and map to CardTypeKeys[cardType - 1], so 7 gives full house.
    /// Anything outside that range gives an empty string.
    /// </summary>
    public static string GetCardTypeText(int cardType)
    {
        if (cardType < 1 || cardType > CardTypeKeys.Length)
        {
            return string.Empty;
        }
        return LMMonoSingleton<LocManager>.GetInstance().GetText(CardTypeKeys[cardType - 1]);
    }

    /// <summary>
    /// The label comes from winNoticeType and the images from showKeyCard. Images past the end of
    /// the card list are hidden, and a null list hides them all.
    /// </summary>
    public void ShowCards(int[] showKeyCard, int winNoticeType)
    {
        gameObject.SetActive(true);
        mTypeText.text = GetCardTypeText(winNoticeType);
        for (int i = 0; i < mCardImages.Length; i++)
        {
            bool shown = showKeyCard != null && i < showKeyCard.Length;
            mCardImages[i].gameObject.SetActive(shown);
            if (shown)
            {
                mCardImages[i].sprite = PokerCardHelper.GetSpriteSmall(showKeyCard[i]);
            }
        }
    }
}
