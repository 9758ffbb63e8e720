using UnityEngine;
using UnityEngine.UI;

/// <summary>The lottery table's keypad: the digits 0-9 and backspace go to the game page being filled (through
/// UIGame40Root.MinusOrPlus: the number or the stake, as the page chose), double doubles the stakes, clear clears the
/// page's bets, random picks numbers, confirm sends the page's bets, close puts the keypad down. On the quick bet page
/// a mask covers the key that the page does not take (CloseBet).</summary>
public class UIGame40Keys : MonoBehaviour
{
    [SerializeField] private Button[] mNumberButtons;
    [SerializeField] private Button mBackButton;
    [SerializeField] private Button mDoubleButton;
    [SerializeField] private Button mClearButton;
    [SerializeField] private Button mRandomButton;
    [SerializeField] private Button mConfirmButton;
    [SerializeField] private Button mCloseButton;
    /// <summary>The "." and ".5" keys of the stakes that take halves.</summary>
    [SerializeField] private GameObject mPointButton;
    [SerializeField] private GameObject mHalfPointButton;
    /// <summary>Covers the random key where the page has no numbers to pick.</summary>
    [SerializeField] private GameObject mBetMask;
    /// <summary>What was keyed since the keypad came up.</summary>
    [SerializeField] private Text mNumberText;

    private void OnEnable()
    {
        for (int i = 0; i < mNumberButtons.Length; i++)
        {
            int digit = i;
            mNumberButtons[i].onClick.AddListener(() => OnDigit(digit));
        }
        mBackButton.onClick.AddListener(OnBack);
        mDoubleButton.onClick.AddListener(OnDouble);
        mClearButton.onClick.AddListener(OnClear);
        mRandomButton.onClick.AddListener(OnRandom);
        mConfirmButton.onClick.AddListener(OnConfirm);
        mCloseButton.onClick.AddListener(OnClose);
    }

    private void OnDisable()
    {
        for (int i = 0; i < mNumberButtons.Length; i++)
        {
            mNumberButtons[i].onClick.RemoveAllListeners();
        }
        mBackButton.onClick.RemoveListener(OnBack);
        mDoubleButton.onClick.RemoveListener(OnDouble);
        mClearButton.onClick.RemoveListener(OnClear);
        mRandomButton.onClick.RemoveListener(OnRandom);
        mConfirmButton.onClick.RemoveListener(OnConfirm);
        mCloseButton.onClick.RemoveListener(OnClose);
    }

    private void OnDigit(int digit)
    {
        if (mNumberText.text.Length < UIGame40Root.Instance().betCount)
        {
            mNumberText.text += digit;
        }
        UIGame40Root.Instance().MinusOrPlus(digit);
    }

    private void OnBack()
    {
        if (mNumberText.text.Length > 0)
        {
            mNumberText.text = mNumberText.text.Substring(0, mNumberText.text.Length - 1);
        }
        UIGame40Root.Instance().MinusOrPlus(-1);
    }

    private void OnDouble()
    {
        UIGame40Root.Instance().SetDoubleBet(true);
    }

    private void OnClear()
    {
        UIGame40Root.Instance().ClearKeys();
        UIGame40Root.Instance().CancelSelect();
    }

    private void OnRandom()
    {
        UIGame40Root.Instance().OnClickRandom();
    }

    private void OnConfirm()
    {
        UIGame40Root.Instance().ConfirmAllBet();
    }

    private void OnClose()
    {
        UIGame40Root.Instance().ShowKeysEvent();
    }

    public void ClearNumber()
    {
        mNumberText.text = string.Empty;
    }

    /// <summary>The quick bet page takes stakes only: the mask covers random.</summary>
    public void CloseBet(bool isClose)
    {
        mBetMask.SetActive(isClose);
    }

    public void ShowHalfPoint(bool isShow)
    {
        mHalfPointButton.SetActive(isShow);
    }

    public void ShowAllPoint(bool isShow)
    {
        mPointButton.SetActive(isShow);
        mHalfPointButton.SetActive(isShow);
    }

    public void ChangeQuicklyBetButton()
    {
        mBetMask.SetActive(!mBetMask.activeSelf);
    }
}
