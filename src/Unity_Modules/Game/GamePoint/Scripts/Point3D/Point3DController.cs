/*
 * Drives a 3D card-table view: server chair numbers are mapped to seat items, and cards, chip
 * heaps, the dealer marker and a stack of placeholder cards in the middle are moved and shown
 * through them. Init (once) or Rebuild must run first, because they allocate the per-seat arrays
 * and set _tableMaxCapacity; until then TryGetItemIndex rejects every chair and most calls do
 * nothing. RotateChairMap can then shift which item each chair lands on. Chip amounts travel
 * between each seat's held heap, its bet heap and up to three pool heaps, with callbacks updating
 * totals when a flight ends. CalcChipsHeaps turns an amount into chip meshes using the two value
 * tables.
 */
namespace IxlaRio
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using ClientProto;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.UI;

    internal sealed class Point3DController : MonoBehaviour
    {
        [Header("Card")]
        [SerializeField]
        private Mesh[] m_CardMesh = new Mesh[1];
        [Header("Chips")]
        [SerializeField]
        private Mesh[] m_ChipsMesh = new Mesh[1];
        /// <summary>
        /// Seconds between successive seats when cards are dealt with animation; seat i starts
        /// after i times this value.
        /// </summary>
        private float _CARD_INTERVALS_ = .25f;
        /// <summary>
        /// Chip denominations in ascending 1-2-5 order; CalcChipsHeaps relies on the ascending
        /// order for its greedy split.
        /// </summary>
        internal long[] _CHIPS_FIXED_VALUE_ = new long[]
        {
            1L, 2L, 5L, 10L, 20L, 50L, 100L, 200L, 500L, 1000L, 2000L, 5000L, 10000L, 20000L, 50000L,
            100000L, 200000L, 500000L, 1000000L, 2000000L, 5000000L, 10000000L, 20000000L, 50000000L,
            100000000L, 200000000L, 500000000L, 1000000000L, 2000000000L, 5000000000L, 10000000000L,
            20000000000L, 50000000000L
        };
        /// <summary>
        /// Upper bound of each heap: heap i takes the remainder of the amount modulo entry i, and
        /// only denominations below entry i are used in it.
        /// </summary>
        internal long[] _CHIPS_HEAP_CLIP_ = new long[] { 100000L, 100000000L, 100000000000L };
        [SerializeField]
        private Point3DCard[] m_CardItems;
        [SerializeField]
        private Transform m_MidCardTF;
        [SerializeField]
        private Point3DChips[] m_PlayerChipsItems;
        [SerializeField]
        private Point3DChips[] m_SendChipsItems;
        [SerializeField]
        private Point3DChips[] m_PoolChipsItems;
        [Header("Chair")]
        [SerializeField]
        private Point3DPlayerInfo[] m_PlayerInfoItems;
        [Header("Text In Table")]
        [SerializeField]
        private TextMesh m_TableChipPoolCountText;
        [Header("D in table")]
        [SerializeField]
        private GameObject m_DGo;
        [SerializeField]
        private GameObject[] m_FakeCardInMid;
        [Header("Card point in table")]
        [SerializeField]
        private Material m_RedMaterial;
        [SerializeField]
        private Material m_GreenMaterial;
        /// <summary>
        /// Indexed by item index (seat position after mapping), not by raw chair number.
        /// </summary>
        private Point3DCard[] _playerCardByChairId;
        /// <summary>
        /// Array of structs, so its elements are edited in place through the index.
        /// </summary>
        private PlayerChips[] _playerChips;
        private Point3DChips[] _tableChips;
        private Point3DPlayerInfo[] _playerInfo;
        /// <summary>
        /// Number of middle placeholder cards currently counted as shown; ShowFakeCards and
        /// HideFakeCards move it.
        /// </summary>
        private int _curFakeCardInMidShowCount;
        /// <summary>
        /// Set to four times the capacity in Init; placeholders above it are deactivated there.
        /// </summary>
        private int _curFakeCardInMidMaxCount;
        /// <summary>
        /// Item index of the seat that last received the dealer marker.
        /// </summary>
        private int _curDIndex;
        private int _tableMaxCapacity;
        /// <summary>
        /// Maps a raw chair number to an item index; identity after Init or Rebuild, shifted by
        /// RotateChairMap.
        /// </summary>
        private int[] _chair2ItemMap;
        /// <summary>
        /// Running dealer-marker move, kept so a new move can kill it first.
        /// </summary>
        private Tweener _dFlyTw;
        /// <summary>
        /// Order in which item indices were put into the middle; a seat's position here is its slot
        /// in the middle stack.
        /// </summary>
        private List<int> _midCardIndexLst = new List<int>();

        /// <summary>
        /// Redraws the bet heap empty, sends the seat's cards to the middle and resets its info
        /// panel to the raw chair number.
        /// </summary>
        internal void OnPlayerLeave(int chairId, long chips)
        {
            int originalChairId = chairId;
            // Called with the raw chair number because SetSendChips maps it itself; mapping first
            // would map it twice.
            SetSendChips(EnChipOpType.NONE, chairId, chips);
            if (!TryGetItemIndex(ref chairId))
                return;
            _playerCardByChairId[chairId].PutToMid(GetMidCardIndex(chairId), m_MidCardTF.position, false);
            _playerChips[chairId].HoldChips.Clear();
            _playerInfo[chairId].Init(originalChairId);
            _playerInfo[chairId].ClearPlayer();
        }

        /// <summary>
        /// Pads to nine digits and inserts separators at positions 3 and 7, e.g. 12345 becomes
        /// "000012345", then "000,012345", then "000,012,345".
        /// </summary>
        internal void SetPoolCountText(long count)
        {
            if (m_TableChipPoolCountText != null)
            {
                var text = new StringBuilder(count.ToString().PadLeft(9, '0'));
                text.Insert(3, ',');
                text.Insert(7, ',');
                m_TableChipPoolCountText.text = text.ToString();
            }
        }

        /// <summary>
        /// Flies every non-empty pool heap to the winner's held heap; each flight's callback adds
        /// winChips to that heap, shows the settle values and sets the pool text to zero.
        /// </summary>
        internal void PoolToWinner(int chairId, long change, long winChips, long total, bool animate)
        {
            if (!TryGetItemIndex(ref chairId))
                return;
            // Clears all bet heaps and calls StopFly on every heap first, so only pool chips take
            // part in this flight.
            ResetAllChips();
            for (int i = 0; i < _tableChips.Length; ++i)
            {
                if (_tableChips[i].GetTotalChips() <= 0L)
                    continue;
                _tableChips[i].FlyAllChips(animate, _playerChips[chairId].HoldChips.GetFlyTargets(_CHIPS_HEAP_CLIP_.Length), done =>
                {
                    _playerChips[chairId].HoldChips.AddChips(winChips);
                    _playerInfo[chairId].SetSettleChip(total, change, 0L);
                    SetPoolCountText(0L);
                });
            }
        }

        /// <summary>
        /// Returns the table to a between-hands look: optionally collects every seat's cards to the
        /// middle, resets chips and removes the dark mask from every info panel.
        /// </summary>
        internal void ResetTable(bool resetCards = true)
        {
            if (resetCards)
                PutAllCardsToMid(false);
            ResetAllChips();
            for (int i = 0; i < _playerInfo.Length; ++i)
                _playerInfo[i].SetBlackMask(false);
        }

        /// <summary>
        /// Puts one seat back to an empty state: panel re-initialised with the raw chair number,
        /// both heaps cleared, cards sent to the middle without animation.
        /// </summary>
        internal void ResetPlayer(int chairId)
        {
            int originalChairId = chairId;
            if (!TryGetItemIndex(ref chairId))
                return;
            _playerInfo[chairId].Init(originalChairId);
            _playerChips[chairId].HoldChips.Clear();
            _playerChips[chairId].SendChips.Clear();
            int midIndex = GetMidCardIndex(chairId);
            _playerCardByChairId[chairId].PutToMid(midIndex, m_MidCardTF.position, false);
        }

        /// <summary>
        /// Sends the seat's cards to the middle and darkens its info panel.
        /// </summary>
        internal void FoldPlayer(int chairId, bool animate = false)
        {
            if (!TryGetItemIndex(ref chairId))
                return;
            int midIndex = GetMidCardIndex(chairId);
            _playerCardByChairId[chairId].PutToMid(midIndex, m_MidCardTF.position, animate);
            _playerInfo[chairId].SetBlackMask(true);
        }

        /// <summary>
        /// Flips cards 0 to cards.Length before setting the faces, so cards must not be longer than
        /// the seat's card count.
        /// </summary>
        internal void OpenCards(int chairId, int[] cards, bool flag = false)
        {
            if (!TryGetItemIndex(ref chairId))
                return;
            _playerCardByChairId[chairId].FlipCards(0, cards.Length, false);
            _playerCardByChairId[chairId].SetCards(cards, flag);
        }

        /// <summary>
        /// Walks every item index, so each seat gets a place in _midCardIndexLst if it has none
        /// yet.
        /// </summary>
        internal void PutAllCardsToMid(bool animate)
        {
            if (_playerCardByChairId != null)
            {
                int midIndex = 0;
                for (int i = 0; i < _playerCardByChairId.Length; ++i)
                {
                    midIndex = GetMidCardIndex(i);
                    _playerCardByChairId[i].PutToMid(midIndex, m_MidCardTF.position, animate);
                }
            }
        }

        /// <summary>
        /// Returns the seat's place in the middle order, appending it at the end on first use, e.g.
        /// with [2, 0] stored, seat 0 gives 1 and seat 5 is added and gives 2.
        /// </summary>
        private int GetMidCardIndex(int chairId)
        {
            int index = _midCardIndexLst.IndexOf(chairId);
            if (index == -1)
            {
                index = _midCardIndexLst.Count;
                _midCardIndexLst.Add(chairId);
            }

            return index;
        }

        /// <summary>
        /// Removing shifts the places of all seats after it down by one.
        /// </summary>
        private void RemoveMidCardIndex(int chairId)
        {
            if (_midCardIndexLst.Contains(chairId))
                _midCardIndexLst.Remove(chairId);
        }

        /// <summary>
        /// Deals cards to the given chairs, first placing dealtCount cards without animation and
        /// then animating the rest with a staggered delay per seat. The chairIds array is
        /// overwritten in place with item indices, and any chair that fails mapping becomes item 0.
        /// </summary>
        internal void DealCards(int[] chairIds, int[] selfCards, int startIndex, int cardCount, int dealtCount, bool reveal)
        {
            if (chairIds == null)
                return;
            bool hasSelf = false;
            for (int i = 0; i < chairIds.Length; ++i)
            {
                // Compared against the local player's chair before the entries are overwritten
                // with item indices.
                if (!hasSelf)
                    hasSelf = chairIds[i] == LMMonoSingleton<LobbyManager>.GetInstance().GetMeChr();
                if (!TryGetItemIndex(ref chairIds[i]))
                    chairIds[i] = 0;
            }

            int playerCount = chairIds.Length;
            float delay = 0f;
            if (dealtCount > 0)
            {
                // Cards already dealt are split evenly, rounding up, e.g. 5 cards over 2 seats
                // gives 3 per seat, then startIndex moves on 3 and cardCount drops by 3.
                int perPlayer = Mathf.CeilToInt((float) dealtCount / (float) chairIds.Length);
                for (int i = 0; i < playerCount; ++i)
                    _playerCardByChairId[chairIds[i]].Deal(reveal, startIndex, perPlayer, false, 0f, 0f, false, false);
                startIndex += perPlayer;
                cardCount -= perPlayer;
            }

            if (cardCount > 0)
            {
                // Total span of the staggered deal, e.g. four seats at 0.25 s give 1 s, with
                // delays 0, 0.25, 0.5 and 0.75.
                float totalTime = _CARD_INTERVALS_ * chairIds.Length;
                for (int i = 0; i < chairIds.Length; ++i)
                {
                    delay = _CARD_INTERVALS_ * i;
                    // The face-showing flag is only true for the seat whose component is
                    // m_CardItems[0], and only when self cards are given; item 0 is that component
                    // only when slot 0 is open.
                    _playerCardByChairId[chairIds[i]].Deal(reveal, startIndex, cardCount, true, delay, totalTime, _playerCardByChairId[chairIds[i]] == m_CardItems[0] && selfCards != null && selfCards.Length > 0, hasSelf);
                }
            }

            // Dealt seats leave the middle order, so the remaining seats' places move down.
            for (int i = 0; i < chairIds.Length; ++i)
                RemoveMidCardIndex(chairIds[i]);
            if (selfCards != null)
                m_CardItems[0].SetSelfCards(selfCards);
        }

        /// <summary>
        /// Shows a bet heap labelled by the bet state; the raw chair number is mapped inside
        /// SetSendChips.
        /// </summary>
        internal void ShowBetChips(EnBetState betState, int chairId, long chips)
        {
            SetSendChips(GetChipsType(betState), chairId, chips);
        }

        /// <summary>
        /// ALLIN, BET and RAISE share one label; any state not listed falls back to BIG_BLIND.
        /// </summary>
        private EnChipOpType GetChipsType(EnBetState betState)
        {
            EnChipOpType type = EnChipOpType.BIG_BLIND;
            switch (betState)
            {
                case EnBetState.enTPBetState_ALLIN:
                case EnBetState.enTPBetState_BET:
                case EnBetState.enTPBetState_RAISE:
                    type = EnChipOpType.RIASE;
                    break;
                case EnBetState.enTPBetState_BIGBLIND:
                    type = EnChipOpType.BIG_BLIND;
                    break;
                case EnBetState.enTPBetState_SMALLBLIND:
                    type = EnChipOpType.MIN_BLIND;
                    break;
                case EnBetState.enTPBetState_CHECK:
                    type = EnChipOpType.CHECK;
                    break;
                case EnBetState.enTPBetState_CALL:
                    type = EnChipOpType.CALL;
                    break;
                case EnBetState.enTPBetState_FOLD:
                    type = EnChipOpType.FOLD;
                    break;
            }

            return type;
        }

        /// <summary>
        /// Calls StopFly on the seat's heaps before redrawing its bet heap with the given label and
        /// amount.
        /// </summary>
        internal void SetSendChips(EnChipOpType type, int chairId, long chips)
        {
            if (!TryGetItemIndex(ref chairId))
                return;
            ClearPlayerChips(chairId);
            _playerChips[chairId].SendChips.SetChipsHeap(type, chips);
        }

        /// <summary>
        /// Accepts only pool indices 0, 1 and 2.
        /// </summary>
        private bool IsValidPoolIndex(int poolIndex)
        {
            if (poolIndex < 0 || poolIndex >= 3)
                return false;
            return true;
        }

        internal void SetCard(int chairId, int card, bool flagA = false, bool flagB = false, bool flagC = false)
        {
            if (!TryGetItemIndex(ref chairId))
                return;
            _playerCardByChairId[chairId].SetCard(card, flagA, flagB, flagC);
        }

        /// <summary>
        /// Maps a two-digit card value to a mesh index, with the tens digit as the row of a
        /// triangular table where row i holds 7 - i entries. For card 23: rows 0 and 1 add 7 and 6,
        /// giving 13, then 3 - 2 adds 1, giving 14.
        /// </summary>
        internal Mesh GetCardMesh(int card)
        {
            int index = 0;
            int high = card / 10;
            for (int i = 0; i < high; ++i)
                index += 7 - i;
            index += card % 10 - high;
            index = Mathf.Clamp(index, 0, m_CardMesh.Length);
            return m_CardMesh[index];
        }

        /// <summary>
        /// Builds the seat layout for a capacity of 0 to 7 and runs only once, because a second
        /// call finds _playerChips already set. Open slots from RootForIxlaRio.mSetOpenSet become
        /// consecutive item indices, and closed slots have all four components hidden.
        /// </summary>
        internal void Init(int capacity)
        {
            if (capacity < 0 || capacity > 7)
                return;
            if (m_CardItems == null)
                return;
            if (_playerChips != null)
                return;
            Debug.Log("-----------------init now-------------" + capacity + " " + Time.time);
            _tableMaxCapacity = capacity;
            _curFakeCardInMidMaxCount = _tableMaxCapacity * 4;
            // Placeholder cards beyond four per seat are turned off for good, since only indices
            // below the maximum are ever toggled later.
            for (int i = _curFakeCardInMidMaxCount; i < m_FakeCardInMid.Length; ++i)
                m_FakeCardInMid[i].SetActive(false);
            _playerInfo = new Point3DPlayerInfo[_tableMaxCapacity];
            _playerCardByChairId = new Point3DCard[_tableMaxCapacity];
            _chair2ItemMap = new int[_tableMaxCapacity];
            _playerChips = new PlayerChips[_tableMaxCapacity];
            int itemIndex = 0;
            int open = 0;
            for (int slot = 0; slot < m_CardItems.Length; ++slot)
            {
                // itemIndex grows once per open slot, so this row must mark no more than capacity
                // slots, or the writes below run past the arrays.
                open = RootForIxlaRio.mSetOpenSet[capacity, slot];
                if (open == 1)
                {
                    _playerCardByChairId[itemIndex] = m_CardItems[slot];
                    _playerCardByChairId[itemIndex].Init(itemIndex, this);
                    _playerCardByChairId[itemIndex].Show();
                    _chair2ItemMap[itemIndex] = itemIndex;
                    _playerInfo[itemIndex] = m_PlayerInfoItems[slot];
                    // Assigning through the array index changes the stored struct itself, because
                    // an array element of a struct type is a variable, not a copy.
                    _playerChips[itemIndex].HoldChips = m_PlayerChipsItems[slot];
                    _playerChips[itemIndex].SendChips = m_SendChipsItems[slot];
                    _playerChips[itemIndex].Init(this);
                    ++itemIndex;
                }
                else
                {
                    m_CardItems[slot].Hide();
                    m_PlayerInfoItems[slot].Hide();
                    m_PlayerChipsItems[slot].Hide();
                    m_SendChipsItems[slot].Hide();
                }
            }

            // Pool heaps are set up only here; Rebuild keeps using these.
            _tableChips = new Point3DChips[m_PoolChipsItems.Length];
            for (int i = 0; i < m_PoolChipsItems.Length; ++i)
            {
                _tableChips[i] = m_PoolChipsItems[i];
                _tableChips[i].Init(this);
            }

            PutAllCardsToMid(false);
        }

        /// <summary>
        /// Lays the seats out again for a new capacity. Unlike Init it has no once-only guard, it
        /// also shows the info panels and both heaps of open slots and calls SetChair, and it
        /// leaves placeholder cards and pool heaps alone.
        /// </summary>
        internal void Rebuild(int capacity)
        {
            if (capacity < 0 || capacity > 7)
                return;
            if (m_CardItems == null)
                return;
            _tableMaxCapacity = capacity;
            _playerInfo = new Point3DPlayerInfo[_tableMaxCapacity];
            _playerCardByChairId = new Point3DCard[_tableMaxCapacity];
            _chair2ItemMap = new int[_tableMaxCapacity];
            _playerChips = new PlayerChips[_tableMaxCapacity];
            int itemIndex = 0;
            int open = 0;
            for (int slot = 0; slot < m_CardItems.Length; ++slot)
            {
                open = RootForIxlaRio.mSetOpenSet[capacity, slot];
                if (open == 1)
                {
                    _playerCardByChairId[itemIndex] = m_CardItems[slot];
                    _playerCardByChairId[itemIndex].Init(itemIndex, this);
                    _playerCardByChairId[itemIndex].SetChair(itemIndex);
                    _playerCardByChairId[itemIndex].Show();
                    _chair2ItemMap[itemIndex] = itemIndex;
                    _playerInfo[itemIndex] = m_PlayerInfoItems[slot];
                    _playerInfo[itemIndex].Show();
                    _playerChips[itemIndex].HoldChips = m_PlayerChipsItems[slot];
                    _playerChips[itemIndex].HoldChips.Show();
                    _playerChips[itemIndex].SendChips = m_SendChipsItems[slot];
                    _playerChips[itemIndex].SendChips.Show();
                    _playerChips[itemIndex].Init(this);
                    ++itemIndex;
                }
                else
                {
                    m_CardItems[slot].Hide();
                    m_PlayerInfoItems[slot].Hide();
                    m_PlayerChipsItems[slot].Hide();
                    m_SendChipsItems[slot].Hide();
                }
            }

            PutAllCardsToMid(false);
        }

        /// <summary>
        /// Rejects chairs outside 0 to capacity - 1 and otherwise replaces the argument with its
        /// item index; with capacity still 0 before Init every chair is rejected.
        /// </summary>
        private bool TryGetItemIndex(ref int chairId)
        {
            if (chairId < 0 || chairId >= _tableMaxCapacity)
                return false;
            chairId = _chair2ItemMap[chairId];
            return true;
        }

        /// <summary>
        /// A point of 9 gets the red material and every other point gets green.
        /// </summary>
        internal Material GetPointMaterial(int point)
        {
            if (point == 9)
                return m_RedMaterial;
            return m_GreenMaterial;
        }

        /// <summary>
        /// Applies the mode only to the seats in use, not to hidden slots.
        /// </summary>
        internal void SetAllPlayerState(EnPlayerMode state)
        {
            for (int i = 0; i < _playerInfo.Length; ++i)
                _playerInfo[i].SetPlayerMode(state);
        }

        /// <summary>
        /// Fills a seat from a room member: calls StopFly on both heaps, redraws the held heap from
        /// member.jetton and updates the info panel.
        /// </summary>
        internal void SetRoomMember(ClientProto.RoomMember member)
        {
            if (member == null)
                return;
            int chairId = member.chair;
            if (!TryGetItemIndex(ref chairId))
                return;
            ClearPlayerChips(chairId);
            _playerChips[chairId].HoldChips.Clear();
            _playerChips[chairId].HoldChips.SetChipsHeap(EnChipOpType.NONE, member.jetton);
            _playerInfo[chairId].SetPlayer(member);
        }

        /// <summary>
        /// Walks every serialized info item, including slots hidden by the current layout.
        /// </summary>
        internal void ClearAllPlayerInfo()
        {
            for (int i = 0; i < m_PlayerInfoItems.Length; ++i)
                m_PlayerInfoItems[i].ClearPlayer();
        }

        /// <summary>
        /// Makes selfChair item 0 and wraps the rest in order, e.g. capacity 4 and selfChair 2 give
        /// chair 2→0, 3→1, 0→2, 1→3. With selfChair at or beyond capacity only the second loop runs
        /// and the map stays identity.
        /// </summary>
        internal void RotateChairMap(int selfChair)
        {
            int itemIndex = 0;
            for (int chair = selfChair; chair < _tableMaxCapacity; ++chair)
            {
                _chair2ItemMap[chair] = itemIndex;
                ++itemIndex;
            }

            for (int chair = 0; chair < selfChair; ++chair)
            {
                _chair2ItemMap[chair] = itemIndex;
                ++itemIndex;
            }

            // Builds the map as text only for the debug log.
            string mapText = string.Empty;
            for (int i = 0; i < _chair2ItemMap.Length; ++i)
                mapText += _chair2ItemMap[i].ToString() + " - ";
            Debug.Log(mapText);
        }

        /// <summary>
        /// Restores a seat from history info; with no hand cards, or betState 1, its cards go to
        /// the middle, otherwise the stored hand is shown.
        /// </summary>
        internal void RestoreMember(DominoProto.hisMemberInfo info)
        {
            if (info == null)
                return;
            int chairId = info.iChairId;
            if (!TryGetItemIndex(ref chairId))
                return;
            _playerInfo[chairId].ShowHistoryInfo(info);
            if (info.handCards == null || info.handCards.Length == 0 || info.betState == 1)
                _playerCardByChairId[chairId].PutToMid(GetMidCardIndex(chairId), m_MidCardTF.position, false);
            else
                _playerCardByChairId[chairId].ShowHandCards(info.handCards, info.handCards.Length);
        }

        internal void HidePlayerPoint(int chairId)
        {
            if (!TryGetItemIndex(ref chairId))
                return;
            _playerInfo[chairId].HideHistoryResult();
        }

        internal void SetChairStatus(int chairId, DominoProto.ChairStatus status)
        {
            if (!TryGetItemIndex(ref chairId))
                return;
            _playerInfo[chairId].UpdateChairStatus(status);
        }

        internal void SetPlayerCards(int chairId, int[] cards, int count)
        {
            if (!TryGetItemIndex(ref chairId))
                return;
            _playerCardByChairId[chairId].ShowHandCards(cards, count);
        }

        /// <summary>
        /// Recycles each seat's cards to its middle place and drops the seat from the order only
        /// when RecycleToMid returns true.
        /// </summary>
        internal void RecycleCards()
        {
            for (int i = 0; i < _playerCardByChairId.Length; ++i)
            {
                int midIndex = GetMidCardIndex(i);
                if (_playerCardByChairId[i].RecycleToMid(midIndex, m_MidCardTF.position))
                    RemoveMidCardIndex(i);
            }
        }

        /// <summary>
        /// Hides the placeholders by the full maximum, which brings the shown counter to zero.
        /// </summary>
        internal void HideAllCards()
        {
            HideFakeCards(_curFakeCardInMidMaxCount);
            for (int i = 0; i < _playerCardByChairId.Length; ++i)
                _playerCardByChairId[i].HideCards();
        }

        /// <summary>
        /// Activates every allowed placeholder without changing _curFakeCardInMidShowCount.
        /// </summary>
        internal void ShowAllFakeCards()
        {
            for (int i = 0; i < _curFakeCardInMidMaxCount; ++i)
                m_FakeCardInMid[i].SetActive(true);
            PutAllCardsToMid(false);
        }

        /// <summary>
        /// Raises the shown counter by count, capped at the maximum. Activation starts one below
        /// the old counter and stops one below the new one, e.g. from 0 with count 4 it turns on
        /// indices 0 to 2, and a further 4 turns on 3 to 6.
        /// </summary>
        internal void ShowFakeCards(int count)
        {
            if (m_FakeCardInMid == null)
                return;
            int showCount = _curFakeCardInMidShowCount + count;
            if (showCount > _curFakeCardInMidMaxCount)
                showCount = _curFakeCardInMidMaxCount;
            int start = Mathf.Clamp(_curFakeCardInMidShowCount - 1, 0, _curFakeCardInMidMaxCount);
            for (int i = start; i < showCount - 1; ++i)
            {
                if (i >= _curFakeCardInMidMaxCount || i < 0 || i >= m_FakeCardInMid.Length)
                    break;
                m_FakeCardInMid[i].SetActive(true);
            }

            _curFakeCardInMidShowCount = showCount;
        }

        /// <summary>
        /// Lowers the counter by count, not below zero, turning off indices from the old counter -
        /// 1 down to the new counter, e.g. from 8 with count 3 it turns off 7, 6 and 5.
        /// </summary>
        internal void HideFakeCards(int count)
        {
            if (m_FakeCardInMid == null)
                return;
            int showCount = _curFakeCardInMidShowCount - count;
            if (showCount < 0)
                showCount = 0;
            for (int i = _curFakeCardInMidShowCount - 1; i >= showCount; --i)
            {
                if (i >= _curFakeCardInMidMaxCount || i < 0 || i >= m_FakeCardInMid.Length)
                    break;
                m_FakeCardInMid[i].SetActive(false);
            }

            _curFakeCardInMidShowCount = showCount;
        }

        /// <summary>
        /// Calls StopFly on every pool and seat heap, then empties every bet heap; held heaps keep
        /// their chips.
        /// </summary>
        internal void ResetAllChips()
        {
            ClearAllChips();
            for (int i = 0; i < _playerChips.Length; ++i)
                _playerChips[i].SendChips.Clear();
        }

        /// <summary>
        /// Serializes an empty request with JsonUtility and sends it with message id 16 under the
        /// current game id.
        /// </summary>
        internal void SendShowLastCard()
        {
            string json = JsonUtility.ToJson(new DominoProto.CS_SUBS_SHOW_LAST_CARD());
            JokerPokerHandle.Send(RootForIxlaRio.GetInstance().mGameID, 16, json);
        }

        /// <summary>
        /// A positive bet flies chips from the held heap to the bet heap, updating the remaining
        /// total and adding the bet only when the flight calls back. A zero bet just labels the bet
        /// heap by state and updates the remaining total at once.
        /// </summary>
        internal void OnPlayerBet(EnBetState betState, int chairId, long remainChips, long betChips, bool animate)
        {
            if (!TryGetItemIndex(ref chairId))
                return;
            ClearPlayerChips(chairId);
            if (betChips > 0L)
            {
                _playerChips[chairId].HoldChips.FlyChips(remainChips, animate, _playerChips[chairId].SendChips.GetFlyTargets(_CHIPS_HEAP_CLIP_.Length), done =>
                {
                    _playerInfo[chairId].SetChip(remainChips);
                    _playerChips[chairId].SendChips.AddChips(betChips);
                });
            }
            else
            {
                _playerChips[chairId].SendChips.SetChipsHeap(GetChipsType(betState), betChips);
                _playerInfo[chairId].SetChip(remainChips);
            }
        }

        /// <summary>
        /// Calls StopFly on the pool heap before redrawing it so that it shows exactly chips.
        /// </summary>
        internal void SetPoolChips(int poolIndex, long chips)
        {
            if (!IsValidPoolIndex(poolIndex))
                return;
            _tableChips[poolIndex].StopFly();
            _tableChips[poolIndex].SetChipsHeap(EnChipOpType.NONE, chips);
        }

        /// <summary>
        /// Splits an amount into heaps and each heap into chip meshes, returning the total chip
        /// count. heaps always has one entry per heap bound for a positive amount, while heapMeshes
        /// has only as many as the heaps used.
        /// </summary>
        internal int CalcChipsHeaps(long amount, out long[] heaps, out Mesh[][] heapMeshes)
        {
            // Zero or negative amounts give empty arrays and zero chips.
            if (amount <= 0L)
            {
                heaps = new long[0];
                heapMeshes = new Mesh[0][];
                return 0;
            }

            heaps = new long[_CHIPS_HEAP_CLIP_.Length];
            heapMeshes = null;
            int heapCount = -1;
            long rest = amount;
            for (int i = 0; i < _CHIPS_HEAP_CLIP_.Length; ++i)
            {
                if (rest > 0L)
                {
                    // Each heap takes the remainder modulo its bound, or the full bound when that
                    // remainder is 0. E.g. 250000 gives 50000 in heap 0 and 200000 in heap 1,
                    // while 100000 gives one heap of 100000.
                    heaps[i] = rest % _CHIPS_HEAP_CLIP_[i];
                    if (heaps[i] <= 0L)
                        heaps[i] = _CHIPS_HEAP_CLIP_[i];
                    heapCount = i + 1;
                }
                else
                {
                    break;
                }

                rest -= heaps[i];
            }

            // Returns empty arrays and zero chips, the same as the zero-amount case, after
            // logging.
            if (heapCount == -1)
            {
                Debug.LogError("error at calc heap array: " + amount.ToString());
                heaps = new long[0];
                heapMeshes = new Mesh[0][];
                return 0;
            }

            heapMeshes = new Mesh[heapCount][];
            int valueCount = 0;
            long heapRest = 0L;
            int chipCount = 0;
            var meshes = new List<Mesh>();
            for (int heap = 0; heap < heaps.Length; ++heap)
            {
                valueCount = 0;
                heapRest = heaps[heap];
                // Counts denominations that are below the heap's bound and not above what is left,
                // stopping at the first one that fails; the last one counted is the largest
                // usable.
                for (int v = 0; v < _CHIPS_FIXED_VALUE_.Length; ++v)
                {
                    if (_CHIPS_HEAP_CLIP_[heap] > _CHIPS_FIXED_VALUE_[v] && heapRest >= _CHIPS_FIXED_VALUE_[v])
                    {
                        valueCount++;
                        continue;
                    }

                    break;
                }

                if (valueCount != 0)
                {
                    if (valueCount > 0)
                        --valueCount;
                    meshes.Clear();
                    // Greedy split from the largest usable denomination down, e.g. heap 0 holding
                    // 100000 takes 50000 twice, giving two chips; v only moves down when the
                    // current value no longer fits.
                    for (int v = valueCount; v >= 0;)
                    {
                        if (heapRest >= _CHIPS_FIXED_VALUE_[v])
                        {
                            heapRest -= _CHIPS_FIXED_VALUE_[v];
                            meshes.Add(m_ChipsMesh[v]);
                            ++chipCount;
                        }
                        else
                        {
                            --v;
                        }
                    }

                    heapMeshes[heap] = meshes.ToArray();
                }
            }

            return chipCount;
        }

        /// <summary>
        /// Calls StopFly on every heap but clears nothing.
        /// </summary>
        private void ClearAllChips()
        {
            for (int i = 0; i < _tableChips.Length; ++i)
                _tableChips[i].StopFly();
            for (int i = 0; i < _playerChips.Length; ++i)
                ClearPlayerChips(i);
        }

        /// <summary>
        /// Only calls StopFly on both heaps of one item; callers clear or redraw the heaps
        /// themselves.
        /// </summary>
        private void ClearPlayerChips(int itemIndex)
        {
            _playerChips[itemIndex].HoldChips.StopFly();
            _playerChips[itemIndex].SendChips.StopFly();
        }

        /// <summary>
        /// Flies every seat's bet heap to one pool. The captured poolUpdated flag, shared by all
        /// callbacks, makes the pool add poolChips and onComplete run just once, on the first
        /// callback reporting done.
        /// </summary>
        internal void ChipsToPool(int poolIndex, long poolChips, bool animate, Action onComplete)
        {
            if (!IsValidPoolIndex(poolIndex))
                return;
            ClearAllChips();
            bool poolUpdated = false;
            for (int i = 0; i < _playerChips.Length; ++i)
            {
                _playerChips[i].SendChips.FlyAllChips(animate, _tableChips[poolIndex].GetFlyTargets(_CHIPS_HEAP_CLIP_.Length), done =>
                {
                    if (done && !poolUpdated)
                    {
                        _tableChips[poolIndex].AddChips(poolChips);
                        poolUpdated = true;
                        if (onComplete != null)
                            onComplete();
                    }
                });
            }
        }

        /// <summary>
        /// Moves the dealer marker to the seat's dealer position, over 0.5 s when animate is set;
        /// any running move is killed first so two tweens never drive the marker at once.
        /// </summary>
        internal void SetDealer(int chairId, bool animate)
        {
            if (!TryGetItemIndex(ref chairId))
                return;
            if (m_DGo == null)
                return;
            if (_dFlyTw != null)
                _dFlyTw.Kill();
            Vector3 target = _playerInfo[chairId].GetDealerPosition();
            if (animate)
                _dFlyTw = m_DGo.transform.DOMove(target, .5f, false).OnComplete(() =>
                {
                    // Snaps to the target on completion and drops the handle so the next call does
                    // not kill a finished tween.
                    SetDealerPosition(target);
                    _dFlyTw = null;
                });
            else
                SetDealerPosition(target);
            _curDIndex = chairId;
        }

        /// <summary>
        /// Empties both heaps of every seat; the loop relies on _tableMaxCapacity matching the
        /// length of _playerChips.
        /// </summary>
        internal void HideAllChips()
        {
            for (int i = 0; i < _tableMaxCapacity; ++i)
            {
                _playerChips[i].HoldChips.Clear();
                _playerChips[i].SendChips.Clear();
            }
        }

        /// <summary>
        /// Calls StopFly on both heaps, then redraws the held heap with the exact amount and shows
        /// that amount on the info panel.
        /// </summary>
        internal void SetPlayerChips(int chairId, long chips)
        {
            if (!TryGetItemIndex(ref chairId))
                return;
            ClearPlayerChips(chairId);
            _playerChips[chairId].HoldChips.Clear();
            _playerChips[chairId].HoldChips.SetChipsHeap(EnChipOpType.NONE, chips);
            _playerInfo[chairId].SetChip(chips);
        }

        /// <summary>
        /// Passes both values to the seat's panel; the material for a point comes from
        /// GetPointMaterial.
        /// </summary>
        internal void ShowPlayerPoint(int chairId, int first, int second)
        {
            if (!TryGetItemIndex(ref chairId))
                return;
            _playerInfo[chairId].ShowPoint(first, second);
        }

        /// <summary>
        /// Does nothing when no dealer marker is assigned.
        /// </summary>
        private void SetDealerPosition(Vector3 position)
        {
            if (m_DGo != null)
                m_DGo.transform.position = position;
        }

        /// <summary>
        /// Pairs a seat's held-chips heap with its bet heap; both are given the controller in one
        /// Init call.
        /// </summary>
        private struct PlayerChips
        {
            internal Point3DChips HoldChips;
            internal Point3DChips SendChips;

            internal void Init(Point3DController controller)
            {
                HoldChips.Init(controller);
                SendChips.Init(controller);
            }
        }
    }
}
