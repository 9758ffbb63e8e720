/*
 * Plays one spin as a coroutine that moves from Idle through Scrolling, ScrollEnd and Settlement
 * back to Idle, and raises onScrollStatusChangeEvent at each change. The caller stores the result
 * with SetSymbols and SetWinLines before or during the spin. The coroutine reads the symbols only
 * when the reels stop, and the lines only at settlement. StopScroll, SkipScrollEnd and
 * SkipSettlement each set the shared _skip flag only in their own state, which cuts the current
 * wait short. When the spin is over, the state is Idle again and onScrollWinEvent hands out the
 * stored win amounts.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    /// <summary>
    /// Five Dragon's reels: five reels of three rows (m_Cells row by row). A spin shows the reels turning, then they
    /// stop on the result one after the other (ScrollEnd), then the winning lines show (Settlement); the table hears
    /// each change of state and, at the end, the spin's win. A touch stops the turning, the stopping or the
    /// settlement early.
    /// </summary>
    internal sealed class UIGame17NewScrollWhirlScp : MonoBehaviour
    {
        internal enum ScrollState
        {
            Idle,
            Scrolling,
            ScrollEnd,
            Settlement,
        }

        internal const int ReelCount = 5;
        internal const int RowCount = 3;

        [SerializeField] private Image[] m_Cells;
        [SerializeField] private Text m_WinLineText;
        [SerializeField] private float m_ScrollTime = 1.2f;
        [SerializeField] private float m_ReelStopTime = 0.2f;
        [SerializeField] private float m_SettlementTime = 1.5f;
        [SerializeField] private float m_TurboRate = 0.4f;

        internal event Action<ScrollState> onScrollStatusChangeEvent;
        internal event Action<long, long> onScrollWinEvent;
        internal event Action<int[][]> onRedBagFlyEvent;
        internal event Action onPlayRechargedEvent;
        internal event Action<int> onPlayScrollAniEvent;
        internal event Action<FiveDragonNewSoundID> onPlaySound;
        internal event Action<bool> onPlayLianhuaEvent;
        internal event Action<int, char> onSetLianhuaValueEvent;
        internal event Action onStopFrameAniEvent;

        private ScrollState _state = ScrollState.Idle;
        /// <summary>
        /// Indexed [row, reel]. ShowReel reads it only once Scrolling ends, so it must hold the
        /// result by then.
        /// </summary>
        private string[,] _symbols = new string[RowCount, ReelCount];
        private bool _redBag;
        private Dragons5Proto.WinPayLineInfo[] _winLines;
        private long _totalWin;
        private long _addWin;
        private bool _turbo;
        private bool _skip;
        private Coroutine _scrollCor;

        internal void MyStart()
        {
            SetState(ScrollState.Idle);
        }

        internal ScrollState GetState()
        {
            return _state;
        }

        /// <summary>The result the reels stop on (rows by reels, symbol names); redBag: the free game's red packets.</summary>
        internal void SetSymbols(string[,] symbols, bool redBag)
        {
            _symbols = symbols;
            _redBag = redBag;
        }

        internal void SetWinLines(Dragons5Proto.WinPayLineInfo[] lines, long totalWin, long addWin)
        {
            _winLines = lines;
            _totalWin = totalWin;
            _addWin = addWin;
        }

        internal void StartScroll(long timestamp, bool turbo)
        {
            // Stops any running coroutine and announces Idle first, so a new spin never runs
            // alongside an old one.
            ResetScroll();
            _turbo = turbo;
            _scrollCor = StartCoroutine(ScrollCor());
        }

        /// <summary>The reels stop now.</summary>
        internal void StopScroll()
        {
            if (_state == ScrollState.Scrolling)
            {
                // The flag only ends the current wait. The coroutine then moves on to the next
                // state by itself.
                _skip = true;
            }
        }

        /// <summary>The stopping reels stand still now.</summary>
        internal void SkipScrollEnd()
        {
            if (_state == ScrollState.ScrollEnd)
            {
                _skip = true;
            }
        }

        /// <summary>The winning lines end now.</summary>
        internal void SkipSettlement()
        {
            if (_state == ScrollState.Settlement)
            {
                _skip = true;
            }
        }

        internal void ResetScroll()
        {
            if (_scrollCor != null)
            {
                StopCoroutine(_scrollCor);
                _scrollCor = null;
            }
            if (m_WinLineText != null)
            {
                m_WinLineText.text = string.Empty;
            }
            _skip = false;
            SetState(ScrollState.Idle);
        }

        private void SetState(ScrollState state)
        {
            _state = state;
            // Clearing the flag on every change limits a skip to the state it was made in. A touch
            // during Scrolling does not also skip the reel stops.
            _skip = false;
            if (onScrollStatusChangeEvent != null)
            {
                onScrollStatusChangeEvent(state);
            }
        }

        private IEnumerator Wait(float seconds)
        {
            // In turbo every delay is multiplied by m_TurboRate. With the defaults, the 1.2 s turn
            // becomes 0.48 s and each 0.2 s reel stop becomes 0.08 s.
            float end = Time.time + seconds * (_turbo ? m_TurboRate : 1f);
            // Checked every frame, so a skip ends the wait on the next frame.
            while (Time.time < end && !_skip)
            {
                yield return null;
            }
        }

        private IEnumerator ScrollCor()
        {
            SetState(ScrollState.Scrolling);
            if (onPlaySound != null)
            {
                onPlaySound(FiveDragonNewSoundID.FIVEDRAGON_REEL_SPIN);
            }
            for (int reel = 0; reel < ReelCount; reel++)
            {
                ShowReel(reel, "spin");
            }
            yield return Wait(m_ScrollTime);

            SetState(ScrollState.ScrollEnd);
            for (int reel = 0; reel < ReelCount; reel++)
            {
                ShowReel(reel, null);
                if (onPlayScrollAniEvent != null)
                {
                    onPlayScrollAniEvent(reel);
                }
                // Once skipped, the remaining reels show their symbols in the same frame with no
                // pause.
                if (!_skip)
                {
                    yield return Wait(m_ReelStopTime);
                }
            }

            SetState(ScrollState.Settlement);
            if (_redBag && onRedBagFlyEvent != null)
            {
                onRedBagFlyEvent(new int[0][]);
            }
            // With no winning lines there is no settlement wait, and the coroutine goes straight
            // on to Idle.
            if (_winLines != null && _winLines.Length > 0)
            {
                if (onPlaySound != null)
                {
                    onPlaySound(FiveDragonNewSoundID.FIVEDRAGON_WIN_LINE);
                }
                if (m_WinLineText != null)
                {
                    string text = string.Empty;
                    foreach (Dragons5Proto.WinPayLineInfo line in _winLines)
                    {
                        // One text line per winning line. The amount shown is winScore times
                        // SelectMultiplier.
                        text += "LINE " + line.iLineNum + ": " + line.iCount + " x " + (Dragon_SymbolList)line.WinSymbol + " " + line.winScore * line.SelectMultiplier + "\n";
                    }
                    m_WinLineText.text = text.TrimEnd('\n');
                }
                yield return Wait(m_SettlementTime);
            }
            if (onStopFrameAniEvent != null)
            {
                onStopFrameAniEvent();
            }
            // Cleared before SetState, so a ResetScroll called by a state listener finds no
            // coroutine to stop.
            _scrollCor = null;
            SetState(ScrollState.Idle);
            // The win is reported only after the state is already Idle.
            if (onScrollWinEvent != null)
            {
                onScrollWinEvent(_totalWin, _addWin);
            }
        }

        /// <summary>A reel's three cells: turning (the sprite "spin") or the result's symbols.</summary>
        private void ShowReel(int reel, string turning)
        {
            for (int row = 0; row < RowCount; row++)
            {
                // m_Cells is laid out row by row. For example, row 2, reel 1 is cell 2*5+1 = 11.
                int cell = row * ReelCount + reel;
                // A null array or a cell past its end is passed over instead of throwing.
                if (m_Cells == null || cell >= m_Cells.Length)
                {
                    continue;
                }
                // A non-null turning name puts that one sprite in all three rows; null shows the
                // result's symbol for each row.
                string name = turning ?? _symbols[row, reel];
                m_Cells[cell].sprite = Resources.Load<Sprite>("Game17New/Symbols/" + name);
            }
        }
    }
}
