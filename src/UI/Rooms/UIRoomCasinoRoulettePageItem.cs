using System;
using Game7;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A roulette table kind on the room page: its limits, its players and its ball count (none for sic bo's
/// table, listed as the first kind); a tap picks it.</summary>
public class UIRoomCasinoRoulettePageItem : MonoBehaviour
{
    /// <summary>One room of the table kind: its limits as text, its players, its id and balls.</summary>
    public class TableData
    {
        public string str;
        public int playerCnt;
        public int roomId;
        public int balls;
    }

    [SerializeField]
    private Button mButton;
    [SerializeField]
    private Text mLimitText;
    [SerializeField]
    private Text mPlayerCountText;
    [SerializeField]
    private Text mBallsText;

    public Action<enTableType> onClick;

    private enTableType mTableType;

    void Awake()
    {
        // The handler reads mTableType at click time, so it follows the latest Set.
        mButton.onClick.AddListener(() =>
        {
            if (onClick != null)
            {
                onClick(mTableType);
            }
        });
    }

    public void Set(string limits, int playerCount, int balls)
    {
        mLimitText.text = limits;
        mPlayerCountText.text = playerCount.ToString();
        // Zero or negative balls, as on sic bo's table, leave the count blank.
        mBallsText.text = balls > 0 ? balls.ToString() : string.Empty;
        // Any count other than 36 or 50, including zero, maps to T24.
        mTableType = balls == 36 ? enTableType.T36 : balls == 50 ? enTableType.T50 : enTableType.T24;
    }
}
