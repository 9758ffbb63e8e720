using UnityEngine;
using UnityEngine.UI;

/// <summary>The lottery table's list of the draw's games: a button for each (its name as the table's dropdown has
/// it); a button opens that game's page; the back button leaves the draw for the lobby (sub-command 12).</summary>
public class UILotteryGamePage : MonoBehaviour
{
    [SerializeField] private Button[] mGameButtons;
    [SerializeField] private Button mBackButton;

    private void OnEnable()
    {
        mBackButton.onClick.AddListener(OnBackClick);
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnBackClick);
    }

    private void OnBackClick()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.OpenUI(UIManager.WaitingUI, false);
        JokerPokerHandle.Send("40", 12, "{}");
    }

    /// <summary>The index-th game of the draw is of roomType.</summary>
    public void RefreshDataClieck(int index, int roomType, bool hasBothModes)
    {
        Button button = mGameButtons[index];
        button.gameObject.SetActive(true);
        button.transform.Find("Text").GetComponent<Text>().text = UIGame40Root.Instance().GetGameName(roomType);
        button.onClick.RemoveAllListeners();
        button.onClick.AddListener(() => OnGameClick(roomType));
    }

    private void OnGameClick(int roomType)
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        gameObject.SetActive(false);
        UIGame40Root.Instance().OnChoseOtherScene(roomType);
    }
}
