using UnityEngine;
using UnityEngine.UI;

/// <summary>A Texas seat's result of the hand: the winner's mark and the kind of hand it won with, shown for a few
/// seconds at the hand's end (kept on the hand history's seats).</summary>
public class UIGame4PlayerResult : MonoBehaviour
{
    [SerializeField] private GameObject mWinImage;
    [SerializeField] private Text mWinTypeText;

    public float mShowSeconds = 4f;

    /// <summary>The kind of the winning hand (1 high card ... 10 royal flush), in words.</summary>
    public void SetWinType(int winType)
    {
        Show();
        mWinTypeText.text = UIGame4ResultItem.GetCardTypeText(winType);
    }

    public void SetGameOverResult(bool isWin)
    {
        gameObject.SetActive(isWin);
        mWinImage.SetActive(isWin);
    }

    /// <summary>The winner's mark at the end of the hand.</summary>
    public void SetJieSuanAnimation()
    {
        Show();
        mWinImage.SetActive(true);
    }

    private void Show()
    {
        gameObject.SetActive(true);
        CancelInvoke("Hide");
        Invoke("Hide", mShowSeconds);
    }

    private void Hide()
    {
        gameObject.SetActive(false);
    }
}
