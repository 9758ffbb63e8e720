/*
 * Popup that shows the four jackpot payout multipliers from a FixRoomTexasInfo and closes itself
 * with a click sound. The close listener is attached in OnEnable and detached in OnDisable, so
 * re-enabling the page never registers it twice.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIGame4JackpotPage : MonoBehaviour
{
    [SerializeField]
    private Button mCloseButton;
    [SerializeField]
    private Text[] mTimesValuesWord;
    private void OnDestroy()
    {
    }
    private void OnEnable()
    {
        mCloseButton.onClick.AddListener(OnCloseClicked);
    }
    private void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(OnCloseClicked);
    }
    private void OnCloseClicked()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.Game4JackpotUI);
    }
    /// <summary>
    /// Writes each multiplier as "= Nx" into labels 0 to 3 in this order: royal flush, straight
    /// flush, four of a kind, full house. A null info leaves the labels as they were.
    /// </summary>
    public void ShowTimes(ClientProto.FixRoomTexasInfo info)
    {
        if (info == null)
        {
            return;
        }
        mTimesValuesWord[0].text = "= " + info.royalFlushTimes + "x";
        mTimesValuesWord[1].text = "= " + info.straightFlushTimes + "x";
        mTimesValuesWord[2].text = "= " + info.fourKindTimes + "x";
        mTimesValuesWord[3].text = "= " + info.fullHouseTimes + "x";
    }
    /// <summary>
    /// Same steps as ShowTimes.
    /// </summary>
    public void lpf(ClientProto.FixRoomTexasInfo info)
    {
        if (info == null)
        {
            return;
        }
        mTimesValuesWord[0].text = "= " + info.royalFlushTimes + "x";
        mTimesValuesWord[1].text = "= " + info.straightFlushTimes + "x";
        mTimesValuesWord[2].text = "= " + info.fourKindTimes + "x";
        mTimesValuesWord[3].text = "= " + info.fullHouseTimes + "x";
    }
    private void Start()
    {
    }
}
