using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using BirdsPartyProto;
using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
    /// <summary>
    /// The Birds Party board: its columns of symbols (each column's text lists its symbols from the bottom up) and
    /// the cascade of a spin: the board drops in, then stage by stage the winning groups go (Explosion, the running
    /// win handed on with onSpriteExplosion), the rest drops and new symbols fall in (Drop), and the win is settled
    /// (Settlement) before the board is still again (Default, onDropOver). Beside it, the progress of the stage (the
    /// lit places of its track) and, in the free game, the left band.
    /// </summary>
    class UIGame21MidSprite : MonoBehaviour
    {
        public enum MidSprite_Status
        {
            Default,
            Drop,
            Explosion,
            Settlement,
        }

        /// <summary>The symbol that wins the free game.</summary>
        const int kFreeSymbol = 8;
        /// <summary>Seconds for a column to drop.</summary>
        const float kDropVelocity = 0.1f;
        const float kExplosionSeconds = 0.3f;

        [SerializeField]
        private Text[] mColumns;
        [SerializeField]
        private Text mContentText;
        [SerializeField]
        private GameObject mBottomLine;
        [SerializeField]
        private GameObject mLeftBand;

        internal event Action onDropOver;
        internal event Action<long, int, int> onSpriteExplosion;
        internal event Action<MidSprite_Status> onDropStatusChange;

        MidSprite_Status mStatus = MidSprite_Status.Default;
        List<List<int>> mBoard = new List<List<int>>();
        Coroutine mCascade;
        int mContentIndex;
        int mContentLevel;

        internal MidSprite_Status GetStatus
        {
            get { return mStatus; }
        }

        internal void Init()
        {
            mBottomLine.SetActive(false);
            mLeftBand.SetActive(false);
            mBoard.Clear();
            ShowBoard();
        }

        internal float GetDropVelocity()
        {
            return kDropVelocity;
        }

        /// <summary>The board as it lands, column by column.</summary>
        internal void SetObject(int[][] columns)
        {
            mBoard = columns.Select(c => c == null ? new List<int>() : c.ToList()).ToList();
            ShowBoard();
        }

        /// <summary>Plays the cascade: each stage's groups go and add their win to the win so far (startWin).</summary>
        internal void ProcessObject(DelSymbolList[] stages, long totalWin, int stageSymbol, long startWin, int bet)
        {
            StopAllAnimation();
            mCascade = StartCoroutine(PlayCascade(stages ?? new DelSymbolList[0], startWin));
        }

        internal void StopAllAnimation()
        {
            if (mCascade != null)
            {
                StopCoroutine(mCascade);
                mCascade = null;
            }
            mBottomLine.SetActive(false);
            mStatus = MidSprite_Status.Default;
        }

        IEnumerator PlayCascade(DelSymbolList[] stages, long win)
        {
            ChangeStatus(MidSprite_Status.Drop);
            yield return new WaitForSeconds(kDropVelocity * mBoard.Count);
            foreach (DelSymbolList stage in stages)
            {
                ChangeStatus(MidSprite_Status.Explosion);
                HashSet<(int, int)> gone = new HashSet<(int, int)>(stage.allPoint.Select(p => (p.posx, p.posy)));
                win += stage.winScore;
                if (onSpriteExplosion != null)
                    onSpriteExplosion(win, stage.allPoint.Length, 1);
                yield return new WaitForSeconds(kExplosionSeconds);

                ChangeStatus(MidSprite_Status.Drop);
                for (int x = 0; x < mBoard.Count; x++)
                    mBoard[x] = mBoard[x].Where((s, y) => !gone.Contains((x, y))).ToList();
                foreach (SymbolInfo add in (stage.addPoint ?? new SymbolInfo[0]).OrderBy(p => p.posy))
                    mBoard[Column(add.posx)].Add(add.symbol);
                ShowBoard();
                yield return new WaitForSeconds(kDropVelocity * mBoard.Count);
            }
            if (stages.Length > 0)
            {
                ChangeStatus(MidSprite_Status.Settlement);
                yield return new WaitForSeconds(kExplosionSeconds);
            }
            mCascade = null;
            ChangeStatus(MidSprite_Status.Default);
            if (onDropOver != null)
                onDropOver();
        }

        /// <summary>The server's column on this board: on the widest board the server's first column stands last
        /// (as the table turns the board and the gone symbols).</summary>
        int Column(int posx)
        {
            int count = mBoard.Count;
            return count == kGameConstTime.GetColumnCount(kGameConstTime.kMaxLevel) ? (posx + count - 1) % count : posx;
        }

        void ChangeStatus(MidSprite_Status status)
        {
            mStatus = status;
            if (onDropStatusChange != null)
                onDropStatusChange(status);
        }

        void ShowBoard()
        {
            for (int x = 0; x < mColumns.Length; x++)
            {
                mColumns[x].gameObject.SetActive(x < mBoard.Count);
                mColumns[x].text = x < mBoard.Count ? string.Join(" ", mBoard[x]) : string.Empty;
            }
        }

        /// <summary>The stage's track: the places lit up to index, for the stage (kMaxLevel + 1: the free game).</summary>
        internal void UpdateShowContentData(int index, int level)
        {
            mContentIndex = index;
            mContentLevel = level;
            ShowContent();
        }

        /// <summary>One more place of the track lit.</summary>
        internal void UpdateShowContentItem(int index, int level)
        {
            mContentIndex = Math.Max(mContentIndex, index);
            mContentLevel = level;
            ShowContent();
        }

        void ShowContent()
        {
            mContentText.text = mContentLevel + ":" + mContentIndex;
        }

        /// <summary>The bottom line shown on coming back to the first stage.</summary>
        internal IEnumerator StartShowBottomLine()
        {
            mBottomLine.SetActive(true);
            yield return new WaitForSeconds(kGameConstTime.fPlaySleepTime);
            mBottomLine.SetActive(false);
        }

        /// <summary>The middle of the free symbols on the board (column, row), where the free game's flag shows.</summary>
        internal Tuple<float, float> GetFreeSymbolCenter()
        {
            List<(int x, int y)> free = new List<(int x, int y)>();
            for (int x = 0; x < mBoard.Count; x++)
                for (int y = 0; y < mBoard[x].Count; y++)
                    if (mBoard[x][y] == kFreeSymbol)
                        free.Add((x, y));
            return free.Count == 0 ? Tuple.Create(0f, 0f) : Tuple.Create((float)free.Average(p => p.x), (float)free.Average(p => p.y));
        }

        /// <summary>The free game's band at the left of the board.</summary>
        internal void OpenLeftLeftBand()
        {
            mLeftBand.SetActive(true);
        }
    }
}
