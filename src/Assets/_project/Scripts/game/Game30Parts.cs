using System;
using System.Collections;
using JokerPokerProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The sounds of the Joker poker table (clip names the sound manager knows them by).</summary>
public enum LocSEType
{
    FivePoker_BG,
    FivePoker_CLICK,
    FivePoker_GAME_IN,
    FivePoker_GAME_OUT,
    FivePoker_GAME_coinend,
    FivePoker_Fulsh,
    FivePoker_Bouns,
}

/// <summary>The two jackpots of the Joker poker table: this room's (local) and all rooms' (online).</summary>
public class UIGame30Jackpot : MonoBehaviour
{
    [SerializeField] private Text mLocalText;
    [SerializeField] private Text mOnlineText;

    public void SetLocalJackpotScore(int score)
    {
        mLocalText.text = NumberFormat.CoinFormat(score);
    }

    public void SetOnlineJackpotScore(int score)
    {
        mOnlineText.text = NumberFormat.CoinFormat(score);
    }
}

/// <summary>The big win shown when a jackpot is won: the number, shown for a few seconds.</summary>
public class UIGame30BigWin : MonoBehaviour
{
    [SerializeField] private Text mWinText;

    public IEnumerator SetWinNumber(string win)
    {
        mWinText.text = NumberFormat.CoinFormat(long.Parse(win));
        mWinText.gameObject.SetActive(true);
        yield return new WaitForSeconds(3f);
        mWinText.gameObject.SetActive(false);
    }
}

/// <summary>The gamble of a win: the dealer's card face up, four cards face down; a higher card picked doubles the
/// amount, a lower one loses it, the same keeps it. Double stakes the amount again from the money; save keeps it.</summary>
public class UIGame30Gamble : MonoBehaviour
{
    [SerializeField] private Image mDealerCard;
    [SerializeField] private Button[] mCardButtons;
    [SerializeField] private Sprite[] mCardSprites;
    [SerializeField] private Text mAmountText;
    [SerializeField] private Text mResultText;
    [SerializeField] private Button mDoubleButton;
    [SerializeField] private Button mSaveButton;

    private Action mOnDouble;
    private Action mOnSave;
    private bool mPicked;

    private void Awake()
    {
        for (int i = 0; i < mCardButtons.Length; i++)
        {
            int index = i;
            mCardButtons[i].onClick.AddListener(() => OnPick(index));
        }
        mDoubleButton.onClick.AddListener(() => mOnDouble());
        mSaveButton.onClick.AddListener(() => mOnSave());
    }

    /// <summary>A gamble starts (or starts again, doubled) on this amount against the dealer's card.</summary>
    public void Open(long amount, int dealerCard, Action onDouble, Action onSave)
    {
        mOnDouble = onDouble;
        mOnSave = onSave;
        mPicked = false;
        mDealerCard.sprite = CardSprite(dealerCard);
        foreach (Button b in mCardButtons)
        {
            b.GetComponent<Image>().sprite = mCardSprites[mCardSprites.Length - 1];
        }
        mAmountText.text = NumberFormat.CoinFormat(amount);
        mResultText.text = LocManager.GetInstance().GetText(LocKey.KEY_GAME30_GAMBLE_PICK);
        mDoubleButton.interactable = mSaveButton.interactable = true;
    }

    private void OnPick(int index)
    {
        if (mPicked)
        {
            return;
        }
        mPicked = true;
        LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(LocSEType.FivePoker_CLICK);
        JokerPokerHandle.Send(JokerPokerHandle.GameId, (int)JokerPokerHandle.MessageType.CS_SubGambleSelect, JsonUtility.ToJson(new CS_SUBS_GAMBLE_SELECT { index = index }));
    }

    /// <summary>The pick's result: the cards turned, won, lost or a draw, and the amount now at stake.</summary>
    public void SetGambleSelectResult(SC_SUBS_GAMBLE_SELECT result)
    {
        for (int i = 0; i < mCardButtons.Length && i < result.cardList.Length; i++)
        {
            mCardButtons[i].GetComponent<Image>().sprite = CardSprite(result.cardList[i]);
        }
        LocKey text = result.result > 0 ? LocKey.KEY_GAME30_GAMBLE_WIN : result.result < 0 ? LocKey.KEY_GAME30_GAMBLE_LOSE : LocKey.KEY_GAME30_GAMBLE_DRAW;
        mResultText.text = LocManager.GetInstance().GetText(text);
        mAmountText.text = NumberFormat.CoinFormat(result.GambleAmount);
        mDoubleButton.interactable = mSaveButton.interactable = result.GambleAmount > 0;
    }

    private Sprite CardSprite(int card)
    {
        return card == 66 ? mCardSprites[52] : mCardSprites[card / 16 * 13 + card % 16 - 1];
    }
}
