/*
 * Arranges the child InfiniteLoopViewItem objects along one axis as a looping carousel. Each item
 * is positioned, scaled and given a depth by evaluating three animation curves at a shared scroll
 * value plus that item's own offset. Start may first destroy items that the login data does not
 * list, then runs Init a little later to collect the remaining items, space their offsets evenly
 * and snap to the start item. Drags move the scroll value directly. Drag end, item clicks and the
 * arrow buttons instead set a target that Update tweens toward, and _bCanChangeItemStatus blocks
 * new selections until that tween finishes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

class InfiniteLoopView : MonoBehaviour
{
    // Slider 片面
    internal enum ESliderFace
    {
        /// <summary>
        /// Horizontal slides items along local x and spaces them with m_fXIntervalWidth; Vertical
        /// uses local y and m_fYIntervalWidth.
        /// </summary>
        Horizontal = 0,
        Vertical,
    }

    #region 属性
    /// <summary>
    /// Maps a curve key (scroll value plus item offset) to a coordinate as a fraction of
    /// _fTotalHorizontalWIdth. The default runs from -0.5 to 0.5 with flat ends, so key 0.5 lands
    /// at 0, the centre.
    /// </summary>
    [SerializeField]
    private AnimationCurve m_PositionCurve = new AnimationCurve(
        new Keyframe(0, -0.5f),
        new Keyframe(1, 0.5f)
        );

    /// <summary>
    /// Scale for a curve key; the default grows from 0.5 at key 0 to 1 at key 0.5.
    /// </summary>
    [SerializeField]
    protected AnimationCurve m_ScaleCurve = new AnimationCurve(
        new Keyframe(0, 0.5f),
        new Keyframe(0.5f, 1f));

    /// <summary>
    /// Depth for a curve key; the default peaks at 1 for the centred key 0.5 and falls to 0 at both
    /// ends.
    /// </summary>
    [SerializeField]
    private AnimationCurve m_DepthCurve = new AnimationCurve(
        new Keyframe(0, 0f),
        new Keyframe(0.5f, 1f),
        new Keyframe(1f, 0f)
        );

    [SerializeField]
    protected Button m_LeftButton;
    [SerializeField]
    protected Button m_RightButton;

    /// <summary>
    /// Overwritten by CheckAndSetSelectedFromData before Init uses it, then clamped into the item
    /// range, so a failed lookup (-1) selects item 0.
    /// </summary>
    [SerializeField]
    protected int m_iStartIndex = 0;

    /// <summary>
    /// The coordinate on the axis that does not slide; the Y value is used in Horizontal mode, the
    /// X value in Vertical mode.
    /// </summary>
    [SerializeField]
    protected float m_fYFixedValue = 0;
    [SerializeField]
    protected float m_fXFixedValue = 0;

    /// <summary>
    /// The slider face
    /// </summary>
    [Header("The slider face")]
    [Space(10)]

    /// <summary>
    /// The type.
    /// </summary>
    [SerializeField]
    protected ESliderFace m_enSliderFace = ESliderFace.Horizontal;

    /// <summary>
    /// The interval width.
    /// </summary>
    [SerializeField]
    protected float m_fXIntervalWidth = 200;
    /// <summary>
    /// Multiplied by the item count in Init to give _fTotalHorizontalWIdth, the span that position
    /// curve values are scaled by.
    /// </summary>
    [SerializeField]
    protected float m_fYIntervalWidth = 250;

    /// <summary>
    /// Item总长.
    /// </summary>
    protected float _fTotalHorizontalWIdth = 600;

    // 改变Item动画循环的时间
    [SerializeField]
    float m_fLerpTime = 0.2f;
    // 正在移动中
    [SerializeField]
    protected bool m_bIsTweenNow = true;
    /// <summary>
    /// False while a selection tween runs; OnItemClick and both arrow buttons return early until
    /// ChangeTransform finishes and sets it back.
    /// </summary>
    protected bool _bCanChangeItemStatus = true;
    /// <summary>
    /// Elapsed tween time; LerpTo resets it to 0 when a tween starts, and ChangeTransform caps it
    /// at m_fLerpTime.
    /// </summary>
    private float _fCurDuringTime = 0;
    /// <summary>
    /// Offset step between neighbouring items, 1/count rounded to four decimals; 3 items give
    /// 0.3333.
    /// </summary>
    protected float _fFactor = 0.2f;

    /// <summary>
    /// Scroll value: applied directly while dragging, and used as the tween target while
    /// m_bIsTweenNow is true.
    /// </summary>
    [SerializeField]
    protected float m_fCurHorizontalValue = 0.5f;
    /// <summary>
    /// Scroll value the tween starts from; ChangeTransform lerps from here to
    /// m_fCurHorizontalValue.
    /// </summary>
    [SerializeField]
    private float m_fOriginHorizontalValue = 0.1f;

    /// <summary>
    /// 移动系数.
    /// </summary>
    [SerializeField]
    private float m_fMoveFactor = 0.005f;
    /// <summary>
    /// The current index.
    /// </summary>
    protected int _iCurIndex = 0;
    /// <summary>
    /// The current item.
    /// </summary>
    protected InfiniteLoopViewItem _curItem = null;
    /// <summary>
    /// The pre item.
    /// </summary>
    private InfiniteLoopViewItem _preItem = null;

    /// <summary>
    /// The item list.
    /// </summary>
    protected List<InfiniteLoopViewItem> m_ItemLst = new List<InfiniteLoopViewItem>();
    /// <summary>
    /// The item sorted lst.
    /// </summary>
    protected List<InfiniteLoopViewItem> m_ItemSortedLst = new List<InfiniteLoopViewItem>();

    /// <summary>
    /// Ins this instance.
    /// </summary>
    /// <returns>The instance.</returns>
    internal static InfiniteLoopView Ins { get; private set; }
    #endregion

    #region Function
    // Use this for initialization
    void Awake()
    {
        // Static handle to the most recently awakened view; OnDestroy clears it.
        Ins = this;
    }

    void Start()
    {
        DeleteNoChildren();
        // Invoke looks up Init by name, so renaming Init silently stops it from running. Init runs
        // on a later frame, after the objects destroyed by DeleteNoChildren are actually gone,
        // because Destroy is deferred.
        Invoke("Init", 0.01f);
    }

    /// <summary>
    /// 初始化.
    /// </summary>
    internal virtual void Init()
    {
        m_ItemLst.Clear();
        m_ItemLst.AddRange((base.GetComponentsInChildren<InfiniteLoopViewItem>()));
        if (m_ItemLst.Count > 0)
        {
            // Fills m_iStartIndex from login data and sets the new-item markers before the layout
            // below is built.
            CheckAndSetSelectedFromData();
        }
        int ___iCount = m_ItemLst.Count;
        if (___iCount <= 0)
        {
            return;
        }
        // For example, 5 items give a step of 0.2 and 3 items give 0.3333.
        _fFactor = Mathf.RoundToInt(1f / (float)___iCount * 10000f) * 0.0001f;
        // Middle slot: 5 items give 2; an even count takes the lower middle, so 4 items give 1.
        _iCurIndex = ___iCount / 2;
        if (___iCount % 2 == 0)
        {
            _iCurIndex = ___iCount / 2 - 1;
        }
        int i = 0;

        // 倒序
        for (int j = ___iCount - 1; j >= 0; j -= 1)
        {
            m_ItemLst[j].SetIndex(j);
            m_ItemLst[j].SetPostion(_fFactor * (_iCurIndex - i));
            m_ItemLst[j].SetOnlySelectObjShow(false);
            m_ItemLst[j].SetInfiniteLoopView(this);
            i++;
        }
        m_iStartIndex = Mathf.Clamp(m_iStartIndex, 0, m_ItemLst.Count - 1);
        // A separate copy, so sorting it by position leaves m_ItemLst in child order, which the
        // arrow buttons index into.
        m_ItemSortedLst = new List<InfiniteLoopViewItem>(m_ItemLst.ToArray());

        if (m_enSliderFace == ESliderFace.Horizontal)
        {
            _fTotalHorizontalWIdth = m_fXIntervalWidth * ___iCount;
        }
        else
        {
            _fTotalHorizontalWIdth = m_fYIntervalWidth * ___iCount;
        }
        _curItem = m_ItemLst[m_iStartIndex];
        // Makes the start item's curve key, value plus CurValue, equal 0.5, which is the centre of
        // the default curves.
        m_fCurHorizontalValue = 0.5f - _curItem.CurValue;
        // needMoveNow is false, so items are laid out at once without a tween.
        LerpTo(0, m_fCurHorizontalValue);
        if (m_LeftButton)
        {
            m_LeftButton.onClick.AddListener(OnLeftButtonClick);
        }
        if (m_RightButton)
        {
            m_RightButton.onClick.AddListener(OnRightButtonClick);
        }
    }

    /// <summary>
    /// 移动.
    /// </summary>
    /// <param name="iceItem">Iceitem.</param>
    internal virtual void OnItemClick(InfiniteLoopViewItem iceItem)
    {
        if (_bCanChangeItemStatus == false)
        {
            return;
        }
        // Clicking the item that is already selected opens its lobby, but only when no tween is
        // running; it never moves the carousel.
        if (_curItem == iceItem)
        {
            if (!m_bIsTweenNow)
            {
                HandleLobbyItem(iceItem.gameObject.name);
            }
            return;
        }
        _bCanChangeItemStatus = false;
        _preItem = _curItem;
        _curItem = iceItem;
        // Coordinate of the carousel centre; an item whose coordinate is greater than this counts
        // as "isInLeft" and makes the scroll value decrease.
        float iiVal = m_PositionCurve.Evaluate(0.5f) * _fTotalHorizontalWIdth;
        bool isInLeft = false;
        if (m_enSliderFace == ESliderFace.Horizontal)
        {
            if (iceItem.transform.localPosition.x > iiVal)
            {
                isInLeft = true;
            }
        }
        else
        {
            if (iceItem.transform.localPosition.y > iiVal)
            {
                isInLeft = true;
            }
        }
        // Number of slots between the old and new item, taken from their position ranks.
        int iOffset = Differ(_preItem, _curItem);
        float ___fOffset = 0;
        if (isInLeft)
        {
            // For example, an item two slots past the centre with a step of 0.2 gives an offset of
            // -0.4.
            ___fOffset = -_fFactor * iOffset;
        }
        else
        {
            ___fOffset = _fFactor * iOffset;
        }
        float fCur = m_fCurHorizontalValue;
        // Starts a tween from the current value to the shifted value; Update then animates it.
        LerpTo(fCur, m_fCurHorizontalValue + ___fOffset, true);
    }

    /// <summary>
    /// 计算偏移量.
    /// </summary>
    /// <returns>The differ.</returns>
    /// <param name="iceItemA">Ice item a.</param>
    /// <param name="iceItemB">Ice item b.</param>
    protected virtual int Differ(InfiniteLoopViewItem iceItemA, InfiniteLoopViewItem iceItemB)
    {
        // Re-ranks the items by their current position first, so the CurGroupID values compared
        // below match the layout on screen. For example, ranks 1 and 3 give 2.
        SetSortedItemLst();
        int iDiffer = Mathf.Abs(iceItemB.CurGroupID) - Mathf.Abs(iceItemA.CurGroupID);
        return Mathf.Abs(iDiffer);
    }

    /// <summary>
    /// 插值移动.
    /// </summary>
    /// <param name="fSrc">F source.</param>
    /// <param name="fDes">F des.</param>
    /// <param name="needMoveNow">If set to <c>true</c> need move now.</param>
    protected void LerpTo(float fSrc, float fDes, bool needMoveNow = false)
    {
        // Immediate mode: re-rank the items, lay them out at fDes, refresh the selection marker,
        // and make fDes the new tween origin.
        if (!needMoveNow)
        {
            SetSortedItemLst();

            m_fOriginHorizontalValue = fDes;
            Lerp(fDes);
            ResetTween();
        }
        else
        {
            // Tween mode only records the start, the target and a zero clock; ChangeTransform does
            // the movement frame by frame.
            m_fOriginHorizontalValue = fSrc;
            m_fCurHorizontalValue = fDes;
            _fCurDuringTime = 0;
        }
        // An immediate move also clears m_bIsTweenNow, which stops any tween that is running.
        m_bIsTweenNow = needMoveNow;
    }

    /// <summary>
    /// 插值.
    /// </summary>
    /// <param name="horizontal">Horizontal.</param>
    internal virtual void Lerp(float horizontal)
    {
        // Each item is placed at the curve key horizontal + CurValue. The item count is passed
        // along with the coordinate, scale and depth.
        for (int i = 0; i < m_ItemLst.Count; i++)
        {
            float x = HorizontalOffset(horizontal, m_ItemLst[i].CurValue);

            float scale = Scale(horizontal, m_ItemLst[i].CurValue);

            float depth = Depth(horizontal, m_ItemLst[i].CurValue);

            if (m_enSliderFace == ESliderFace.Horizontal)
            {
                m_ItemLst[i].UpdatePerItemPostion(x, m_fYFixedValue, scale, depth, m_ItemLst.Count);
            }
            else
            {
                m_ItemLst[i].UpdatePerItemPostion(m_fXFixedValue, x, scale, depth, m_ItemLst.Count);
            }
        }
    }

    /// <summary>
    /// 横向移动.
    /// </summary>
    /// <param name="pDelta">Delta.</param>
    internal virtual void OnDrag(Vector2 pDelta)
    {
        // Uses the drag delta on the sliding axis only. For example, 100 px × 0.2 step × 0.005
        // adds 0.1 to the scroll value, which is applied at once.
        float x = 0;
        if (m_enSliderFace == ESliderFace.Horizontal)
        {
            x = pDelta.x;
        }
        else
        {
            x = pDelta.y;
        }
        if (Mathf.Abs(x) > 0)
        {
            m_fCurHorizontalValue += x * _fFactor * m_fMoveFactor;
            LerpTo(0, m_fCurHorizontalValue, false);
        }
    }

    /// <summary>
    /// Ons the down.
    /// </summary>
    internal void OnDown()
    {
        // Pressing stops a running tween so that a drag takes over from its current layout;
        // _bCanChangeItemStatus is left as it is.
        m_bIsTweenNow = false;
    }

    /// <summary>
    /// Ons the left button click.
    /// </summary>
    protected virtual void OnLeftButtonClick()
    {
        if (_bCanChangeItemStatus == false)
        {
            return;
        }
        // Uses CurID as an index into m_ItemLst and wraps from the first item to the last.
        int currentSelectIndex = _curItem.CurID - 1;
        if (currentSelectIndex < 0)
        {
            currentSelectIndex = m_ItemLst.Count - 1;
        }
        OnItemClick(m_ItemLst[currentSelectIndex]);
    }

    /// <summary>
    /// Ons the right button click.
    /// </summary>
    protected virtual void OnRightButtonClick()
    {
        if (_bCanChangeItemStatus == false)
        {
            return;
        }
        // Wraps from the last item back to index 0.
        int currentSelectIndex = _curItem.CurID + 1;
        if (currentSelectIndex > m_ItemLst.Count - 1)
        {
            currentSelectIndex = 0;
        }
        OnItemClick(m_ItemLst[currentSelectIndex]);
    }

    /// <summary>
    /// Computes the horizontal offset.
    /// </summary>
    /// <returns>The horizontal offset.</returns>
    /// <param name="key">Key.</param>
    /// <param name="offset">Offset.</param>
    protected float HorizontalOffset(float key, float offset)
    {
        // Curve value scaled to layout units; with the default curve, key 0.5 gives 0.
        float iTemp = m_PositionCurve.Evaluate(key + offset) * _fTotalHorizontalWIdth;
        return iTemp;
    }

    /// <summary>
    /// Scale the specified key and offset.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="offset">Offset.</param>
    protected float Scale(float key, float offset)
    {
        // Raw scale curve value at the item's key; it is not multiplied by anything.
        float iTemp = m_ScaleCurve.Evaluate(key + offset);
        return iTemp;
    }

    /// <summary>
    /// Depth the specified key and offset.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="offset">Offset.</param>
    protected float Depth(float key, float offset)
    {
        // Raw depth curve value at the item's key, passed on to the item together with the item
        // count.
        float iTemp = m_DepthCurve.Evaluate(key + offset);
        return iTemp;
    }

    /// <summary>
    /// Ons the inertia.
    /// </summary>
    internal virtual void OnDragEndCall()
    {
        int iTemp = 0;
        // Fractional part of the scroll value, keeping its sign; iFloat is +0.5 or -0.5 to match
        // that sign.
        float fHoritonl = m_fCurHorizontalValue - (int)m_fCurHorizontalValue;
        float iMin = float.MaxValue;
        float iFloat = 0.5f * ((m_fCurHorizontalValue < 0) ? -1 : 1);
        // Picks the item whose distance from iFloat is closest to the fractional part. For
        // example, with value 0.65 and offsets 0.4…-0.4, the distances are 0.1, 0.3, 0.5, 0.7 and
        // 0.9, so the item at -0.2 wins (gap 0.05).
        for (int i = 0; i < m_ItemLst.Count; i++)
        {
            float iTemp1 = Mathf.Abs(Mathf.Abs(fHoritonl) - Mathf.Abs(iFloat - m_ItemLst[i].CurValue));
            if (iTemp1 < iMin)
            {
                iTemp = i;
                iMin = iTemp1;
            }
        }
        m_fOriginHorizontalValue = m_fCurHorizontalValue;
        // 加上或减去的偏移量
        float ixf = (int)m_fCurHorizontalValue + (iFloat - m_ItemLst[iTemp].CurValue);
        _preItem = _curItem;
        _curItem = m_ItemLst[iTemp];
        LerpTo(m_fOriginHorizontalValue, ixf, true);
        // Locks selection only after LerpTo; ChangeTransform unlocks it when the snap finishes.
        _bCanChangeItemStatus = false;
    }

    /// <summary>
    /// 改变位置.
    /// </summary>
    private void ChangeTransform()
    {
        // A non-positive duration would divide by zero below, so the tween is logged and
        // abandoned.
        if (m_fLerpTime <= 0)
        {
            Debug.LogError("lerp time must more than 0");
            m_bIsTweenNow = false;
            return;
        }
        // Advances the clock and caps it so the rate never goes past 1 and the final frame lands
        // exactly on the target.
        _fCurDuringTime += Time.deltaTime;
        if (_fCurDuringTime > m_fLerpTime)
        {
            _fCurDuringTime = m_fLerpTime;
        }
        float fRate = _fCurDuringTime / m_fLerpTime;
        float fCur = Mathf.Lerp(m_fOriginHorizontalValue, m_fCurHorizontalValue, fRate);

        Lerp(fCur);
        // On the final frame this unlocks selection, stops Update from calling here again, and
        // moves the selection marker to _curItem.
        if (_fCurDuringTime >= m_fLerpTime)
        {
            _bCanChangeItemStatus = true;
            m_bIsTweenNow = false;
            ResetTween();
        }
    }

    /// <summary>
    /// Resets the tween.
    /// </summary>
    private void ResetTween()
    {
        // Hides every item's select marker, then shows it only on _curItem, if there is one.
        if (m_ItemLst == null)
        {
            return;
        }
        for (int i = 0; i < m_ItemLst.Count; i++)
        {
            m_ItemLst[i].SetOnlySelectObjShow(false);
        }
        if (_curItem != null)
        {
            _curItem.SetOnlySelectObjShow(true);
        }
    }

    /// <summary>
    /// 排序.
    /// </summary>
    protected virtual void SetSortedItemLst()
    {
        if (m_enSliderFace == ESliderFace.Horizontal)
        {
            // Sorts in ascending order of position along the sliding axis; each item's rank then
            // becomes its group index, which Differ reads.
            m_ItemSortedLst.Sort((a, b) => a.transform.localPosition.x.CompareTo(b.transform.localPosition.x));
        }
        else
        {
            m_ItemSortedLst.Sort((a, b) => a.transform.localPosition.y.CompareTo(b.transform.localPosition.y));
        }
        for (int iTemp = 0; iTemp < m_ItemSortedLst.Count; iTemp++)
        {
            m_ItemSortedLst[iTemp].SetGroupIndex(iTemp);
        }
    }

    /// <summary>
    /// 按滑动方向上的位置比较两个Item.
    /// </summary>
    /// <param name="item1">Item1.</param>
    /// <param name="item2">Item2.</param>
    protected virtual int SortByX2(InfiniteLoopViewItem item1, InfiniteLoopViewItem item2)
    {
        // Gives the same ascending comparison along the sliding axis as the lambdas in
        // SetSortedItemLst.
        if (m_enSliderFace == ESliderFace.Horizontal)
        {
            return item1.transform.localPosition.x.CompareTo(item2.transform.localPosition.x);
        }
        else
        {
            return item1.transform.localPosition.y.CompareTo(item2.transform.localPosition.y);
        }
    }

    /// <summary>
    /// Deletes the no children.
    /// </summary>
    void DeleteNoChildren()
    {
        // Does nothing when gGames_skin5 is null or empty; otherwise every item that is not kept
        // is destroyed.
        if (LMMonoSingleton<LoginManager>.GetInstance().gGames_skin5 == null || LMMonoSingleton<LoginManager>.GetInstance().gGames_skin5.Length == 0)
            return;

        InfiniteLoopViewItem[] infitenLoopView = GetComponentsInChildren<InfiniteLoopViewItem>();
        if (infitenLoopView != null)
        {
            bool isFind = false;
            for (int index = 0; index < infitenLoopView.Length; index++)
            {
                // The item named "17" is kept if gGames_skin5 contains any value from 17 to 21.
                if (infitenLoopView[index].gameObject.name == "17")
                {
                    isFind = false;
                    for (int i = 0; i < LMMonoSingleton<LoginManager>.GetInstance().gGames_skin5.Length; i++)
                    {
                        if (LMMonoSingleton<LoginManager>.GetInstance().gGames_skin5[i] == 17
                            || LMMonoSingleton<LoginManager>.GetInstance().gGames_skin5[i] == 18
                            || LMMonoSingleton<LoginManager>.GetInstance().gGames_skin5[i] == 19
                            || LMMonoSingleton<LoginManager>.GetInstance().gGames_skin5[i] == 20
                            || LMMonoSingleton<LoginManager>.GetInstance().gGames_skin5[i] == 21)
                        {
                            isFind = true;
                            break;
                        }
                    }
                }
                else if (infitenLoopView[index].gameObject.name != "4"
                  && infitenLoopView[index].gameObject.name != "5"
                   && infitenLoopView[index].gameObject.name != "6"
                   && infitenLoopView[index].gameObject.name != "7"
           && !infitenLoopView[index].gameObject.name.EndsWith("_dontdestroy")
      )
                {
                    isFind = false;
                    for (int i = 0; i < LMMonoSingleton<LoginManager>.GetInstance().gGames_skin5.Length; i++)
                    {
                        if (LMMonoSingleton<LoginManager>.GetInstance().gGames_skin5[i].ToString().Equals(infitenLoopView[index].gameObject.name))
                        { isFind = true; break; }
                    }
                }
                else {
                    isFind = true;
                }
                if (!isFind)
                    Destroy(infitenLoopView[index].gameObject);
            }
        }
    }

    /// <summary>
    /// Checks the and set selected from data.
    /// </summary>
    protected void CheckAndSetSelectedFromData()
    {
        // Clears every "new" marker, then turns it back on for items whose name matches an entry
        // of gGames_skin6.
        m_ItemLst.ForEach((w) => w.SetNewImageShow(false));
        if (LMMonoSingleton<LoginManager>.GetInstance().gGames_skin6 != null)
        {
            for (int i = 0; i < LMMonoSingleton<LoginManager>.GetInstance().gGames_skin6.Length; i++)
            {
                string sLobbyId = LMMonoSingleton<LoginManager>.GetInstance().gGames_skin6[i].ToString();
                InfiniteLoopViewItem item = m_ItemLst.Find((w) => w.gameObject.name.CompareTo(sLobbyId) == 0);
                if (item != null)
                {
                    item.SetNewImageShow(true);
                }
            }
        }
        string sJumpLobby = LMMonoSingleton<LoginManager>.GetInstance().gOpenCenterGameId.ToString();
        // FindIndex returns -1 when no item is named after gOpenCenterGameId; Init then clamps
        // that to 0.
        m_iStartIndex = m_ItemLst.FindIndex((w) => w.name.CompareTo(sJumpLobby) == 0);
    }

    /// <summary>
    /// Ons the destroy.
    /// </summary>
    void OnDestroy()
    {
        // Removes the listeners Init added and clears the static handle.
        if (m_LeftButton)
        {
            m_LeftButton.onClick.RemoveListener(OnLeftButtonClick);
        }
        if (m_RightButton)
        {
            m_RightButton.onClick.RemoveListener(OnRightButtonClick);
        }
        Ins = null;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // Advances the tween one frame at a time while one is active.
        if (m_bIsTweenNow)
        {
            ChangeTransform();
        }
    }

    /// <summary>
    /// Judges the login permission.
    /// </summary>
    /// <returns><c>true</c>, if login permission was judged, <c>false</c> otherwise.</returns>
    /// <param name="strLobbyId">String lobby identifier.</param>
    private bool JudgeLoginPermission(string strLobbyId)
    {
        // Allowed when no current game is set or the requested lobby is the current one. Otherwise
        // a localized box is shown with {GAMENAME} replaced, and false is returned.
        bool isCanLogin = true;
        if (!string.IsNullOrEmpty(LMMonoSingleton<LobbyManager>.GetInstance().getCurrentGame()))
        {
            if (strLobbyId.CompareTo(LMMonoSingleton<LobbyManager>.GetInstance().getCurrentGame()) != 0)
            {
                isCanLogin = false;
            }
        }
        if (isCanLogin == false)
        {
            string DesShow = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_STILL_AT_GAME);
            DesShow = DesShow.Replace("{GAMENAME}", Tools.GetLobbyNameByID(LMMonoSingleton<LobbyManager>.GetInstance().getCurrentGame()));
            GameManager.tran(DesShow, GameManager.MsgType.enType_Box, string.Empty);
        }
        return isCanLogin;
    }

    /// <summary>
    /// Handles the lobby item.
    /// </summary>
    /// <param name="sLobbyItem">String lobby item.</param>
    internal void HandleLobbyItem(string sLobbyItem)
    {
        // Ignored during a tween. The click sound plays before the permission check, so a refused
        // request still plays it.
        if (m_bIsTweenNow)
        {
            return;
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        if (!JudgeLoginPermission(sLobbyItem))
        {
            return;
        }
        if (UILobby.Instance != null)
        {
            UILobby.Instance.PlayGame(sLobbyItem);
        }
        else if (UILobby.Instance != null)
        {
            UILobby.Instance.PlayGame(sLobbyItem);
        }
    }
    #endregion
}
