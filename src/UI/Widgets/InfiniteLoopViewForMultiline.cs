/*
 * Lays out a looping carousel whose child items sit in several parallel rows (m_iConstraintCount
 * of them) on top of InfiniteLoopView, and falls back to the base single-row behaviour whenever
 * that count is one. Init reads the items from the children. It gives every block of
 * m_iConstraintCount consecutive items one shared loop position and builds a table of cross-axis
 * offsets, one per row. It then calls SetSortedItemLst, which puts items with the same coordinate
 * along the scroll axis into one group, a column. Lerp places each item from its loop position
 * along the scroll axis and its row offset across it. Button stepping skips the items of the
 * current group, and dragging is switched off when there are no more than twice m_iConstraintCount
 * children.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Random = UnityEngine.Random;
internal sealed class InfiniteLoopViewForMultiline : InfiniteLoopView
{
    /// <summary>
    /// When true, every item click goes straight to HandleLobbyItem and skips the group and tween
    /// checks in OnItemClick.
    /// </summary>
    [SerializeField]
    private bool m_bIsClickForOpen;
    /// <summary>
    /// Number of parallel rows; Init raises values below 1 to 1, and drops the count to 1 when the
    /// object has no more children than this.
    /// </summary>
    [SerializeField]
    private int m_iConstraintCount = 1;
    /// <summary>
    /// Cross-axis offset of each row, sorted from largest to smallest and looked up by item index
    /// modulo m_iConstraintCount; Init fills it only while it is null, so it is kept afterwards.
    /// </summary>
    private float[] _fYAxisValueForPerGroup;
    /// <summary>
    /// Cleared by MultilineCheckDrag when there are too few children; while false, drags are
    /// dropped and clicks go straight to HandleLobbyItem.
    /// </summary>
    private bool _bCanDrag = true;

    /// <summary>
    /// Finds the nearest item before the current one that lies outside the current group and clicks
    /// it; does nothing while _bCanChangeItemStatus is false or when GetRightItemIndex returns -1.
    /// </summary>
    protected override void OnLeftButtonClick()
    {
        if (!_bCanChangeItemStatus) return;

        var index = GetRightItemIndex(-1);
        if (index == -1)
            return;
        OnItemClick(m_ItemLst[index]);
    }

    /// <summary>
    /// Same steps as OnLeftButtonClick.
    /// </summary>
    private void OnLeftButtonClick2()
    {
        if (!_bCanChangeItemStatus) return;
        var index = GetRightItemIndex(-1);
        if (index == -1)
            return;
        OnItemClick(m_ItemLst[index]);
    }

    /// <summary>
    /// Row of an item is its list index modulo the row count, e.g. with 3 rows item 4 lands in row
    /// 1.
    /// </summary>
    private float GetInitYValue(int index)
    {
        return _fYAxisValueForPerGroup[index % m_iConstraintCount];
    }

    /// <summary>
    /// Same steps as Lerp.
    /// </summary>
    internal void UpdatePerItemPosition2(float value)
    {
        if (m_iConstraintCount == 1)
        {
            base.Lerp(value);
            return;
        }
        for (int i = 0; i < m_ItemLst.Count; ++i)
        {
            var xPos = HorizontalOffset(value, m_ItemLst[i].CurValue);
            var yPos = GetInitYValue(i);
            var scale = Scale(value, m_ItemLst[i].CurValue);
            var index = Depth(value, m_ItemLst[i].CurValue);

            if (m_enSliderFace == ESliderFace.Horizontal)
            {
                m_ItemLst[i].UpdatePerItemPostion(xPos, yPos, scale, index, m_ItemLst.Count);
            }
            else
            {
                m_ItemLst[i].UpdatePerItemPostion(yPos, xPos, scale, index, m_ItemLst.Count);
            }
        }
    }

    /// <summary>
    /// Dragging needs more than twice the row count of children, e.g. with 2 rows and 4 children it
    /// is off; the buttons are hidden and their fields nulled, so the listener registration in Init
    /// is skipped.
    /// </summary>
    private void MultilineCheckDrag()
    {
        _bCanDrag = 2 * m_iConstraintCount < transform.childCount;
        if (!_bCanDrag)
        {
            if (m_LeftButton != null)
                m_LeftButton.gameObject.SetActive(false);

            if (m_RightButton != null)
                m_RightButton.gameObject.SetActive(false);

            m_LeftButton = null;
            m_RightButton = null;
        }
    }

    /// <summary>
    /// Sorts items by local position along the scroll axis (SortByX picks x or y itself, so both
    /// branches sort the same way) and numbers groups of equal coordinate; e.g. x of -100, -100, 0,
    /// 0, 100 gives group ids 0, 0, 1, 1, 2.
    /// </summary>
    protected override void SetSortedItemLst()
    {
        if (m_iConstraintCount == 1)
        {
            base.SetSortedItemLst();
            return;
        }
        if (m_enSliderFace == ESliderFace.Horizontal)
            m_ItemSortedLst.Sort(SortByX);
        else
            m_ItemSortedLst.Sort(SortByX);
        int index = 0;
        for (int i = 0; i < m_ItemSortedLst.Count; ++i)
        {
            if (i > 0)
            {
                // A new group starts only when the coordinate differs from the previous item's, so
                // exactly equal positions share one id.
                if (SortByX(m_ItemSortedLst[i], m_ItemSortedLst[i - 1]) != 0)
                {
                    ++index;
                }
            }
            m_ItemSortedLst[i].SetGroupIndex(index);
        }
    }

    /// <summary>
    /// Same steps as SetSortedItemLst.
    /// </summary>
    private void UpdateSortedItemLst()
    {
        if (m_iConstraintCount == 1)
        {
            base.SetSortedItemLst();
            return;
        }
        if (m_enSliderFace == ESliderFace.Horizontal)
            m_ItemSortedLst.Sort(SortByX);
        else
            m_ItemSortedLst.Sort(SortByX);
        int index = 0;
        for (int i = 0; i < m_ItemSortedLst.Count; ++i)
        {
            if (i > 0)
            {
                if (SortByX(m_ItemSortedLst[i], m_ItemSortedLst[i - 1]) != 0)
                {
                    ++index;
                }
            }
            m_ItemSortedLst[i].SetGroupIndex(index);
        }
    }

    /// <summary>
    /// Drag deltas reach the base view only while dragging is allowed.
    /// </summary>
    internal override void OnDrag(Vector2 data)
    {
        if (_bCanDrag)
            base.OnDrag(data);
    }

    /// <summary>
    /// Same steps as OnDragEndCall.
    /// </summary>
    internal void OnDragEndCall2()
    {

        if (_bCanDrag)
            base.OnDragEndCall();
    }

    /// <summary>
    /// Same steps as GetRightItemIndex.
    /// </summary>
    private int GetRightItemIndex2(int steps)
    {
        int index = _curItem.CurID + steps;

        while (true)
        {
            if (index < 0)
            {
                index = m_ItemLst.Count - 1;
            }
            if (index >= m_ItemLst.Count)
            {
                index = 0;
            }
            if (m_ItemLst[index].CurGroupID == _curItem.CurGroupID)
            {
                index = index + steps;
                if (index == _curItem.CurID)
                {
                    index = -1;
                    break;
                }
                continue;
            }
            else
            {
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// Drag end reaches the base view only while dragging is allowed.
    /// </summary>
    internal override void OnDragEndCall()
    {
        if (_bCanDrag)
            base.OnDragEndCall();
    }

    /// <summary>
    /// Same test and button hiding as MultilineCheckDrag.
    /// </summary>
    private void MultilineOnDisable()
    {
        _bCanDrag = 2 * m_iConstraintCount < transform.childCount;
        if (!_bCanDrag)
        {
            if (m_LeftButton != null)
                m_LeftButton.gameObject.SetActive(false);

            if (m_RightButton != null)
                m_RightButton.gameObject.SetActive(false);

            m_LeftButton = null;
            m_RightButton = null;
        }
    }

    /// <summary>
    /// Same steps as OnDrag.
    /// </summary>
    internal void OnDrag2(Vector2 data)
    {
        if (_bCanDrag)
            base.OnDrag(data);
    }

    /// <summary>
    /// Same steps as Init.
    /// </summary>
    internal void Init2()
    {
        if (m_iConstraintCount <= 1)
            m_iConstraintCount = 1;

        MultilineCheckDrag();
        if (m_iConstraintCount == 1)
        {
            base.Init();
            return;
        }
        if (transform.childCount <= m_iConstraintCount)
        {
            m_iConstraintCount = 1;
            m_ScaleCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
            base.Init();
            return;
        }
        if (_fYAxisValueForPerGroup == null)
        {
            float space = 0;
            float fixedY = 0;
            _fYAxisValueForPerGroup = new float[m_iConstraintCount];
            Vector2 size = GetComponent<RectTransform>().sizeDelta;
            if (m_enSliderFace == ESliderFace.Horizontal)
            {
                space = size.y / m_iConstraintCount / 2;
                fixedY = m_fYFixedValue;
            }
            else
            {
                space = size.x / m_iConstraintCount / 2;
                fixedY = m_fXFixedValue;
            }
            int fromIndex = 1;
            int toIndex = m_iConstraintCount / 2;
            int arrIndex = -1;

            if (m_iConstraintCount % 2 != 0)
            {
                arrIndex = 0;
                _fYAxisValueForPerGroup[0] = fixedY;
            }
            for (int i = fromIndex; i <= toIndex; ++i)
            {
                _fYAxisValueForPerGroup[++arrIndex] = fixedY + space * i;
                _fYAxisValueForPerGroup[++arrIndex] = fixedY - space * i;
            }
            Array.Sort(_fYAxisValueForPerGroup, (a, b) =>
            {

                if (a > b) return -1;
                if (a == b) return 0;
                return 1;
            });
        }
        m_ItemLst.Clear();
        m_ItemLst.AddRange(GetComponentsInChildren<InfiniteLoopViewItem>());
        if (m_ItemLst.Count > 0)
        {
            CheckAndSetSelectedFromData();
        }

        int unitCount = m_ItemLst.Count;
        if (unitCount <= 0) return;
        if (m_iConstraintCount > 1)
        {
            if (unitCount % 2 != 0)
            {
                ++unitCount;
            }
        }
        _fFactor = Mathf.RoundToInt(1f / unitCount * 10000f) * 0.0001f;
        _iCurIndex = unitCount / 2;
        if (unitCount % 2 == 0)
            _iCurIndex = unitCount / 2 - 1;
        int tmpIndex = 0;
        for (int i = m_ItemLst.Count - 1; i >= 0; --i)
        {
            m_ItemLst[i].SetIndex(i);
            m_ItemLst[i].SetPostion(_fFactor * (_iCurIndex - tmpIndex));
            m_ItemLst[i].SetOnlySelectObjShow(false);
            m_ItemLst[i].SetInfiniteLoopView(this);
            ++tmpIndex;
        }
        if (m_iConstraintCount > 0)
        {
            for (int i = 0; i < m_ItemLst.Count;)
            {
                for (int j = 0; j < m_iConstraintCount && i + j < m_ItemLst.Count; ++j)
                {
                    m_ItemLst[i + j].SetPostion(m_ItemLst[i].CurValue);
                }
                i += m_iConstraintCount;
            }
        }
        m_iStartIndex = Mathf.Clamp(m_iStartIndex, 0, m_ItemLst.Count - 1);
        m_ItemSortedLst = new List<InfiniteLoopViewItem>(m_ItemLst.ToArray());
        if (m_enSliderFace == ESliderFace.Horizontal)
            _fTotalHorizontalWIdth = (m_fXIntervalWidth * unitCount) / m_iConstraintCount;
        else
            _fTotalHorizontalWIdth = (m_fYIntervalWidth * unitCount) / m_iConstraintCount;
        _curItem = m_ItemLst[m_iStartIndex];
        m_fCurHorizontalValue = 0.5f - _curItem.CurValue;
        LerpTo(0f, m_fCurHorizontalValue, false);
        if (m_ItemLst.Count <= m_iConstraintCount)
        {
            if (m_LeftButton != null)
                m_LeftButton.gameObject.SetActive(false);
            if (m_RightButton != null)
                m_RightButton.gameObject.SetActive(false);
        }
        else
        {
            if (m_LeftButton)
                m_LeftButton.onClick.AddListener(OnLeftButtonClick);
            if (m_RightButton)
                m_RightButton.onClick.AddListener(OnRightButtonClick);
        }
        SetSortedItemLst();
    }

    /// <summary>
    /// Sets up the multi-row layout: it checks whether dragging is possible, falls back to the base
    /// single-row Init when one row remains, builds the row offset table, then assigns indices and
    /// loop positions, with each block of m_iConstraintCount consecutive items sharing one
    /// position. It finally picks the start item, scrolls to it, wires the buttons and computes the
    /// groups.
    /// </summary>
    internal override void Init()
    {
        if (m_iConstraintCount <= 1)
            m_iConstraintCount = 1;

        // Runs before the row count can be collapsed below, so the drag test uses the configured
        // count; e.g. 3 rows and 3 children gives 6 < 3, false.
        MultilineCheckDrag();
        if (m_iConstraintCount == 1)
        {
            base.Init();
            return;
        }
        // With no more children than rows a grid cannot form, so the view becomes single-row and
        // the flat curve keeps every item at scale 1.
        if (transform.childCount <= m_iConstraintCount)
        {
            m_iConstraintCount = 1;
            m_ScaleCurve = new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 1f));
            base.Init();
            return;
        }
        if (_fYAxisValueForPerGroup == null)
        {
            float space = 0;
            float fixedY = 0;
            _fYAxisValueForPerGroup = new float[m_iConstraintCount];
            Vector2 size = GetComponent<RectTransform>().sizeDelta;
            if (m_enSliderFace == ESliderFace.Horizontal)
            {
                // Row spacing is half the cross-axis size divided by the row count, e.g. height
                // 300 with 3 rows gives 50.
                space = size.y / m_iConstraintCount / 2;
                fixedY = m_fYFixedValue;
            }
            else
            {
                space = size.x / m_iConstraintCount / 2;
                fixedY = m_fXFixedValue;
            }
            int fromIndex = 1;
            int toIndex = m_iConstraintCount / 2;
            int arrIndex = -1;

            // An odd row count puts one row on the fixed line; the loop then adds mirrored pairs,
            // e.g. 3 rows fill fixed, fixed+50, fixed-50 and 2 rows fill fixed+50, fixed-50.
            if (m_iConstraintCount % 2 != 0)
            {
                arrIndex = 0;
                _fYAxisValueForPerGroup[0] = fixedY;
            }
            for (int i = fromIndex; i <= toIndex; ++i)
            {
                _fYAxisValueForPerGroup[++arrIndex] = fixedY + space * i;
                _fYAxisValueForPerGroup[++arrIndex] = fixedY - space * i;
            }
            // Sorted descending, so row 0 gets the largest offset.
            Array.Sort(_fYAxisValueForPerGroup, (a, b) =>
            {

                if (a > b) return -1;
                if (a == b) return 0;
                return 1;
            });
        }
        m_ItemLst.Clear();
        m_ItemLst.AddRange(GetComponentsInChildren<InfiniteLoopViewItem>());
        if (m_ItemLst.Count > 0)
        {
            // Called only when at least one item was found.
            CheckAndSetSelectedFromData();
        }

        int unitCount = m_ItemLst.Count;
        // With no items nothing is laid out and the groups are not computed.
        if (unitCount <= 0) return;
        if (m_iConstraintCount > 1)
        {
            // An odd item count is rounded up to even for spacing, e.g. 5 items with 2 rows count
            // as 6.
            if (unitCount % 2 != 0)
            {
                ++unitCount;
            }
        }
        // Loop step rounded to four decimals, e.g. 6 units gives round(1666.67) = 1667, so 0.1667.
        _fFactor = Mathf.RoundToInt(1f / unitCount * 10000f) * 0.0001f;
        // Middle unit, moved one down for even counts, e.g. 6 gives 2.
        _iCurIndex = unitCount / 2;
        if (unitCount % 2 == 0)
            _iCurIndex = unitCount / 2 - 1;
        int tmpIndex = 0;
        // Walks from the last item down, so the last item gets the highest position; with 5 items,
        // 6 units and step 0.1667, items 4 to 0 get 0.3334, 0.1667, 0, -0.1667 and -0.3334.
        for (int i = m_ItemLst.Count - 1; i >= 0; --i)
        {
            m_ItemLst[i].SetIndex(i);
            m_ItemLst[i].SetPostion(_fFactor * (_iCurIndex - tmpIndex));
            m_ItemLst[i].SetOnlySelectObjShow(false);
            m_ItemLst[i].SetInfiniteLoopView(this);
            ++tmpIndex;
        }
        if (m_iConstraintCount > 0)
        {
            // Every block of m_iConstraintCount items takes the position of its first item, e.g.
            // with 2 rows items 0 and 1 get -0.3334, items 2 and 3 get 0, and item 4 alone keeps
            // 0.3334.
            for (int i = 0; i < m_ItemLst.Count;)
            {
                for (int j = 0; j < m_iConstraintCount && i + j < m_ItemLst.Count; ++j)
                {
                    m_ItemLst[i + j].SetPostion(m_ItemLst[i].CurValue);
                }
                i += m_iConstraintCount;
            }
        }
        // The item list is non-empty here, so the clamp range is valid.
        m_iStartIndex = Mathf.Clamp(m_iStartIndex, 0, m_ItemLst.Count - 1);
        m_ItemSortedLst = new List<InfiniteLoopViewItem>(m_ItemLst.ToArray());
        // Width of the loop along the scroll axis is the interval times the number of columns,
        // e.g. 6 units in 2 rows make 3 intervals.
        if (m_enSliderFace == ESliderFace.Horizontal)
            _fTotalHorizontalWIdth = (m_fXIntervalWidth * unitCount) / m_iConstraintCount;
        else
            _fTotalHorizontalWIdth = (m_fYIntervalWidth * unitCount) / m_iConstraintCount;
        _curItem = m_ItemLst[m_iStartIndex];
        // Offset that brings the start item's loop position to 0.5, applied by the LerpTo call
        // that follows.
        m_fCurHorizontalValue = 0.5f - _curItem.CurValue;
        LerpTo(0f, m_fCurHorizontalValue, false);
        // With no more items than rows there is only one column, so the step buttons are hidden
        // instead of wired.
        if (m_ItemLst.Count <= m_iConstraintCount)
        {
            if (m_LeftButton != null)
                m_LeftButton.gameObject.SetActive(false);
            if (m_RightButton != null)
                m_RightButton.gameObject.SetActive(false);
        }
        else
        {
            if (m_LeftButton)
                m_LeftButton.onClick.AddListener(OnLeftButtonClick);
            if (m_RightButton)
                m_RightButton.onClick.AddListener(OnRightButtonClick);
        }
        // Groups are computed last, after the LerpTo call has moved the items to their positions.
        SetSortedItemLst();
    }

    /// <summary>
    /// Ascending comparison on local x for horizontal views and on local y otherwise, the same test
    /// as SortByX.
    /// </summary>
    private int SortByLocalPosition(InfiniteLoopViewItem item1, InfiniteLoopViewItem item2)
    {
        if (m_enSliderFace == ESliderFace.Horizontal)
            return item1.transform.localPosition.x.CompareTo(item2.transform.localPosition.x);
        else
            return item1.transform.localPosition.y.CompareTo(item2.transform.localPosition.y);
    }

    /// <summary>
    /// A click opens the item through HandleLobbyItem when dragging is off or m_bIsClickForOpen is
    /// set; otherwise a click inside the current group opens it only while no tween runs, and a
    /// click in another group is passed to the base view.
    /// </summary>
    internal override void OnItemClick(InfiniteLoopViewItem item)
    {
        if (!_bCanDrag)
        {
            m_bIsTweenNow = false;
            HandleLobbyItem(item.gameObject.name);
            return;
        }
        if (m_bIsClickForOpen)
        {
            m_bIsTweenNow = false;
            HandleLobbyItem(item.gameObject.name);
            return;
        }
        if (!_bCanChangeItemStatus) return;

        if (_curItem.CurGroupID == item.CurGroupID)
        {

            if (!m_bIsTweenNow)
                HandleLobbyItem(item.gameObject.name);
            return;
        }

        base.OnItemClick(item);
    }

    /// <summary>
    /// Steps from the current item by steps with wrap-around until it meets an item of another
    /// group; returns -1 when stepping comes back to the current item's ID. E.g. with 2 rows and
    /// current item 2 in group 1 (items 2 and 3), steps 1 visits 3, which is skipped, then 4.
    /// </summary>
    private int GetRightItemIndex(int steps)
    {
        int index = _curItem.CurID + steps;

        while (true)
        {
            if (index < 0)
            {
                index = m_ItemLst.Count - 1;
            }
            if (index >= m_ItemLst.Count)
            {
                index = 0;
            }
            if (m_ItemLst[index].CurGroupID == _curItem.CurGroupID)
            {
                index = index + steps;
                if (index == _curItem.CurID)
                {
                    index = -1;
                    break;
                }
                continue;
            }
            else
            {
                break;
            }
        }
        return index;
    }

    /// <summary>
    /// Same result as SortByX2.
    /// </summary>
    private int SortByX3(InfiniteLoopViewItem item1, InfiniteLoopViewItem item2)
    {
        if (m_iConstraintCount == 1)
        {
            return base.SortByX2(item1, item2);
        }
        return (base.SortByX2(item1, item2) * 2);
    }

    /// <summary>
    /// Places each item on the scroll axis from HorizontalOffset and on the cross axis from its row
    /// offset, with scale and depth taken from Scale and Depth; single-row views use the base Lerp.
    /// </summary>
    internal override void Lerp(float value)
    {
        if (m_iConstraintCount == 1)
        {
            base.Lerp(value);
            return;
        }
        for (int i = 0; i < m_ItemLst.Count; ++i)
        {
            var xPos = HorizontalOffset(value, m_ItemLst[i].CurValue);
            // Because Init gives each block of consecutive items one position, and rows follow the
            // index modulo the row count, each block forms one column with one item per row.
            var yPos = GetInitYValue(i);
            var scale = Scale(value, m_ItemLst[i].CurValue);
            var index = Depth(value, m_ItemLst[i].CurValue);

            if (m_enSliderFace == ESliderFace.Horizontal)
            {
                m_ItemLst[i].UpdatePerItemPostion(xPos, yPos, scale, index, m_ItemLst.Count);
            }
            else
            {
                m_ItemLst[i].UpdatePerItemPostion(yPos, xPos, scale, index, m_ItemLst.Count);
            }
        }
    }

    /// <summary>
    /// Mirror of OnLeftButtonClick, stepping forward to the next item outside the current group.
    /// </summary>
    protected override void OnRightButtonClick()
    {
        if (!_bCanChangeItemStatus) return;

        var index = GetRightItemIndex(1);
        if (index == -1)
            return;
        OnItemClick(m_ItemLst[index]);
    }

    /// <summary>
    /// Descending comparison, e.g. (2, 1) gives -1 and (1, 2) gives 1.
    /// </summary>
    private static int SortByXStatic(float x1, float x2)
    {
        if (x1 > x2)
        {
            return -1;
        }
        else if (x1 == x2)
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }

    /// <summary>
    /// Same steps as OnItemClick.
    /// </summary>
    internal void OnItemClick2(InfiniteLoopViewItem item)
    {
        if (!_bCanDrag)
        {
            m_bIsTweenNow = false;
            HandleLobbyItem(item.gameObject.name);
            return;
        }
        if (m_bIsClickForOpen)
        {
            m_bIsTweenNow = false;
            HandleLobbyItem(item.gameObject.name);
            return;
        }
        if (!_bCanChangeItemStatus) return;

        if (_curItem.CurGroupID == item.CurGroupID)
        {
            if (!m_bIsTweenNow)
                HandleLobbyItem(item.gameObject.name);
            return;
        }

        base.OnItemClick(item);
    }

    /// <summary>
    /// Ascending CompareTo on the local position along the scroll axis; SetSortedItemLst uses both
    /// its order and its zero result for equality.
    /// </summary>
    private int SortByX(InfiniteLoopViewItem item1, InfiniteLoopViewItem item2)
    {
        if (m_enSliderFace == ESliderFace.Horizontal)
            return item1.transform.localPosition.x.CompareTo(item2.transform.localPosition.x);
        else
            return item1.transform.localPosition.y.CompareTo(item2.transform.localPosition.y);
    }

    /// <summary>
    /// Same steps as OnRightButtonClick.
    /// </summary>
    private void OnRightButtonClick2()
    {
        if (!_bCanChangeItemStatus) return;

        var index = GetRightItemIndex(1);
        if (index == -1)
            return;
        OnItemClick(m_ItemLst[index]);
    }

    /// <summary>
    /// For several rows the base result is doubled, which keeps its sign.
    /// </summary>
    protected override int SortByX2(InfiniteLoopViewItem item1, InfiniteLoopViewItem item2)
    {
        if (m_iConstraintCount == 1)
        {
            return base.SortByX2(item1, item2);
        }
        return base.SortByX2(item1, item2) * 2;
    }

    /// <summary>
    /// Same lookup as GetInitYValue.
    /// </summary>
    private float GetInitYValue2(int index)
    {
        return _fYAxisValueForPerGroup[index % m_iConstraintCount];
    }
}
