/*
 * Writes Five Dragon's table figures into their Unity Text fields. Each setter replaces the text
 * of one or a few fields and keeps no state of its own, so the screen shows whatever the last call
 * wrote. Coin amounts go through NumberFormat.CoinFormat, while counts and the line bet go through
 * ToString. Room, serial, period and history strings are shown exactly as given.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    /// <summary>Five Dragon's texts on the table: bet and lines, the win, the free games, the jackpots, the room, the
    /// round and the last spin's winning lines.</summary>
    internal sealed class UIGame17NewGameText : MonoBehaviour
    {
        [SerializeField] private Text m_BetText;
        [SerializeField] private Text m_LineText;
        [SerializeField] private Text m_TotalBetText;
        [SerializeField] private Text m_WinText;
        [SerializeField] private Text m_FreeTimesText;
        [SerializeField] private Text m_SelectTimesText;
        [SerializeField] private Text m_MultipleText;
        [SerializeField] private Text m_GrandText;
        [SerializeField] private Text m_MajorText;
        [SerializeField] private Text m_MinorText;
        [SerializeField] private Text m_MiniText;
        [SerializeField] private Text m_RoomText;
        [SerializeField] private Text m_SerialText;
        [SerializeField] private Text m_PeriodText;
        [SerializeField] private Text m_HistoryText;

        internal void ResetAll()
        {
            // Sets the win to 0, blanks the multiplier, and empties both free-game texts.
            SetTotalWin(0L);
            SetIconFlowWin(0);
            ClearFreeTimes();
        }

        /// <summary>No free games: their count and the dragon choices left go.</summary>
        internal void ClearFreeTimes()
        {
            m_FreeTimesText.text = string.Empty;
            m_SelectTimesText.text = string.Empty;
        }

        /// <summary>
        /// The line bet is a float written with its default ToString, so 0.5 shows as "0.5". The
        /// lines field is the same one SetPayLineNum writes, so whichever is called last decides
        /// what it shows.
        /// </summary>
        internal void SetBetAndLine(float bet, int lines)
        {
            m_BetText.text = bet.ToString();
            m_LineText.text = lines.ToString();
        }

        internal void SetTotalBet(long totalBet)
        {
            m_TotalBetText.text = NumberFormat.CoinFormat(totalBet);
        }

        internal void SetPayLineNum(int lines)
        {
            m_LineText.text = lines.ToString();
        }

        internal void SetTotalWin(long win)
        {
            m_WinText.text = NumberFormat.CoinFormat(win);
        }

        internal void SetFreeTimes(int used, int total)
        {
            // Shows used over total; for example, 3 used of 10 shows "3/10".
            m_FreeTimesText.text = used + "/" + total;
        }

        internal void SetRemainingSelectTimes(int times)
        {
            m_SelectTimesText.text = times.ToString();
        }

        /// <summary>The free games' multiplier (0: none).</summary>
        internal void SetIconFlowWin(int value)
        {
            // Zero or a negative value blanks the text instead of showing 0; 5 shows "5".
            m_MultipleText.text = value > 0 ? value.ToString() : string.Empty;
        }

        internal void UpdateJackpotPool(long grand, long major, long minor, long mini, bool animate)
        {
            // Writes the four pools together, in grand, major, minor, mini order, each
            // coin-formatted.
            m_GrandText.text = NumberFormat.CoinFormat(grand);
            m_MajorText.text = NumberFormat.CoinFormat(major);
            m_MinorText.text = NumberFormat.CoinFormat(minor);
            m_MiniText.text = NumberFormat.CoinFormat(mini);
        }

        internal void SetRoomNO(string roomId)
        {
            m_RoomText.text = roomId;
        }

        internal void SetRecordSerial(string serial)
        {
            m_SerialText.text = serial;
        }

        internal void SetPeriod(string period)
        {
            m_PeriodText.text = period;
        }

        internal void SetHistoryText(string text)
        {
            m_HistoryText.text = text;
        }
    }
}
