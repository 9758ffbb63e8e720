using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The lottery's room page, opened from the lobby (with UILotteryLiveInit on it): the stake unit (currency 1: a
/// stake of 1 is 1,000 coins; currency 2: 1 coin) and the draws by country (Singapore, Malaysia, Hong Kong,
/// Indonesia); a draw's button enters its room for the currency chosen ("40" + currency + country).
/// </summary>
public class UILotteryPage : MonoBehaviour
{
    /// <summary>The draws of a page of the list: countries page * count + 1 on.</summary>
    [SerializeField] private Button[] mDrawButtons;

    private int mCurrency;
    private int mPage;

    private void OnEnable()
    {
        for (int i = 0; i < mDrawButtons.Length; i++)
        {
            int index = i;
            mDrawButtons[i].onClick.AddListener(() => OnDrawClick(index));
        }
    }

    private void OnDisable()
    {
        for (int i = 0; i < mDrawButtons.Length; i++)
        {
            mDrawButtons[i].onClick.RemoveAllListeners();
        }
    }

    public void ChangeBtnCurrency(Text currency1, Text currency2)
    {
        currency1.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_LOTTERY_CURRENCY_1);
        currency2.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_LOTTERY_CURRENCY_2);
    }

    /// <summary>The currency (0: the first, 1: the second) the draws are entered with.</summary>
    public void ClickBeforeEvent(int currency)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        mCurrency = currency;
    }

    public void SetPage(int page)
    {
        mPage = page;
        for (int i = 0; i < mDrawButtons.Length; i++)
        {
            mDrawButtons[i].transform.Find("Text").GetComponent<Text>().text = WriteAllCoinData.TurnType(Country(i));
        }
    }

    private int Country(int index)
    {
        return mPage * mDrawButtons.Length + index + 1;
    }

    private void OnDrawClick(int index)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.OpenUI(UIManager.WaitingUI, false);
        LMMonoSingleton<LobbyManager>.GetInstance().RequestRoom("40", "40" + (mCurrency + 1) + Country(index), 0);
    }

    public void CloseUI()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIRoomFivePage.ShowLobby(true);
        UIManager.CloseUI(UIManager.LotteryUI);
    }
}
