/*
 * Represents one entry of the loop view. It stores the index, group and normalized loop position
 * the view assigns, and applies the position, scale and draw order the view computes. It also
 * toggles its selected-only objects and its badge, placing the badge by whether a nearby text is
 * empty. Drag and click events are forwarded to the view registered through SetInfiniteLoopView,
 * and the drag start time decides what is forwarded: drag ends within 0.05 seconds of the start
 * are not reported, and clicks more than 0.05 seconds after a drag began are ignored.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The EventSystem handler interfaces let Unity deliver drag and click events for this object.
/// </summary>
internal sealed class InfiniteLoopViewItem : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler, IPointerClickHandler
{

    /// <summary>
    /// Badge that SetNewImageShow shows, hides and moves vertically.
    /// </summary>
    [SerializeField]
    private RectTransform m_NewImageRT;

    /// <summary>
    /// Badge y used when the text is empty or disabled.
    /// </summary>
    [SerializeField]
    private float m_NewOnOneLineTextY;

    /// <summary>
    /// Badge y used otherwise, including when no text is found.
    /// </summary>
    [SerializeField]
    private float m_NewOnTwoLineTextY = -36;

    /// <summary>
    /// Filled on first use from the badge's own object or its parents when left empty.
    /// </summary>
    [SerializeField]
    private Text m_SecondText;

    [SerializeField]
    private GameObject[] m_OnlySelectShowGo;

    [SerializeField]
    private GameObject[] m_OnlySelectHideGo;

    /// <summary>
    /// Group id from SetSortedItemLst; items with the same id share a column.
    /// </summary>
    private int _iGroupID;
    private int _iID;
    /// <summary>
    /// Normalized loop position set by the view's Init; read back through CurValue by Lerp.
    /// </summary>
    private float _fCurValue;

    /// <summary>
    /// -1 means no drag is in progress; OnBeginDrag stores Time.time and OnEndDrag resets it.
    /// </summary>
    private float _fStartDragTime = -1;
    /// <summary>
    /// Threshold in seconds that separates a short touch from a real drag.
    /// </summary>
    private float _TOTAL_DRAG_VALID_TIME_ = 0.05f;

    internal int CurID
    {
        get
        {
            return _iID;
        }
    }

    internal int CurGroupID
    {
        get
        {
            return _iGroupID;
        }
    }

    internal float CurValue
    {
        get
        {
            return _fCurValue;
        }
    }

    internal void SetIndex(int iinex)
    {
        this._iID = iinex;
    }

    internal void SetPostion(float fValue)
    {
        this._fCurValue = fValue;
    }

    /// <summary>
    /// Depth times item count gives the draw slot, used both as z and as sibling index so that
    /// later siblings draw on top; e.g. depth 0.5 with 6 items gives slot 3. Scale is applied
    /// uniformly on all three axes.
    /// </summary>
    internal void UpdatePerItemPostion(float fX, float fY, float fScale, float fSiblingIndex, int iCnt)
    {
        int tmpCount = (int)(fSiblingIndex * iCnt);
        transform.localPosition = new Vector3(fX, fY, tmpCount);
        transform.localScale = new Vector3(fScale, fScale, fScale);
        transform.SetSiblingIndex(tmpCount);
    }

    private InfiniteLoopView _infiniteLoopView;

    internal void SetGroupIndex(int iinex)
    {
        _iGroupID = iinex;
    }

    internal void SetPostion2(float fValue)
    {
        _fCurValue = fValue;
    }


    /// <summary>
    /// Shows the show list and hides the hide list when bShow is true, and the reverse when false;
    /// null arrays and null entries are skipped.
    /// </summary>
    internal void SetOnlySelectObjShow(bool bShow)
    {
        if(m_OnlySelectShowGo != null)
        {
            for (int i = 0; i < m_OnlySelectShowGo.Length; ++i)
            {
                if(m_OnlySelectShowGo[i] != null)
                {
                    m_OnlySelectShowGo[i].gameObject.SetActive(bShow);
                }
            }
        }
        if (m_OnlySelectHideGo != null)
        {
            for (int i = 0; i < m_OnlySelectHideGo.Length; ++i)
            {
                if (m_OnlySelectHideGo[i] != null)
                {
                    m_OnlySelectHideGo[i].gameObject.SetActive(!bShow);
                }
            }
        }
    }

    /// <summary>
    /// Forwards only the pointer delta to the view, and only once a view has been registered.
    /// </summary>
    public void OnDrag(PointerEventData eventData)
    {
        if (_infiniteLoopView != null)
        {
            _infiniteLoopView.OnDrag(eventData.delta);
        }
    }

    /// <summary>
    /// Same steps as SetNewImageShow.
    /// </summary>
    internal void SetNewImageShow2(bool bShowNew)
    {
        if (m_NewImageRT)
        {
            try
            {
                if (bShowNew)
                {
                    Vector2 pos = m_NewImageRT.anchoredPosition;
                    if (m_SecondText == null)
                    {
                        m_SecondText = m_NewImageRT.GetComponentInParent<Text>();
                    }
                    if (m_SecondText != null && (string.IsNullOrEmpty(m_SecondText.text) || !m_SecondText.enabled))
                    {
                        pos.y = m_NewOnOneLineTextY;
                    }
                    else
                    {
                        pos.y = m_NewOnTwoLineTextY;
                    }
                    m_NewImageRT.anchoredPosition = pos;
                    m_NewImageRT.gameObject.SetActive(true);
                }
                else
                {
                    m_NewImageRT.gameObject.SetActive(false);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("error at init loop view item : " + name + " " + ex.Message);
            }

        }
    }

    /// <summary>
    /// Ignores the click when a drag began and more than 0.05 seconds have passed since; relies on
    /// SetInfiniteLoopView having run, which the view's Init does for each item.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        if (_fStartDragTime != -1 && Time.time - _fStartDragTime > _TOTAL_DRAG_VALID_TIME_)
            return;
        _infiniteLoopView.OnItemClick(this);
    }

    /// <summary>
    /// Same steps as OnPointerClick.
    /// </summary>
    public void OnPointerClick2(PointerEventData eventData)
    {
        if (_fStartDragTime != -1 && Time.time - _fStartDragTime > _TOTAL_DRAG_VALID_TIME_)
            return;
        _infiniteLoopView.OnItemClick(this);
    }

    internal void SetInfiniteLoopView(InfiniteLoopView infiniteLoopView)
    {
        _infiniteLoopView = infiniteLoopView;
    }

    /// <summary>
    /// Same as SetInfiniteLoopView.
    /// </summary>
    internal void SetInfiniteLoopView2(InfiniteLoopView infiniteLoopView)
    {
        _infiniteLoopView = infiniteLoopView;
    }

    internal int GetIndex()
    {
        return _iID;
    }

    internal float GetPostion()
    {
        return _fCurValue;
    }

    internal void SetIndex2(int iID)
    {
        _iID = iID;
    }

    /// <summary>
    /// Marks the drag start for the click and drag-end checks.
    /// </summary>
    public void OnBeginDrag(PointerEventData eventData)
    {
        _fStartDragTime = Time.time;
    }

    public void OnBeginDrag2(PointerEventData eventData)
    {
        _fStartDragTime = Time.time;
    }

    /// <summary>
    /// Shows the badge and sets its y from the text next to it, or hides it; any exception is
    /// logged with the item's name instead of being thrown.
    /// </summary>
    internal void SetNewImageShow(bool bShowNew)
    {
        if (m_NewImageRT)
        {
            try
            {
                if (bShowNew)
                {
                    Vector2 pos = m_NewImageRT.anchoredPosition;
                    if (m_SecondText == null)
                    {
                        m_SecondText = m_NewImageRT.GetComponentInParent<Text>();
                    }
                    // One-line y is used only when a text exists and is empty or disabled; a
                    // missing text falls through to the two-line y.
                    if (m_SecondText != null && (string.IsNullOrEmpty(m_SecondText.text) || !m_SecondText.enabled))
                    {
                        pos.y = m_NewOnOneLineTextY;
                    }
                    else
                    {
                        pos.y = m_NewOnTwoLineTextY;
                    }
                    m_NewImageRT.anchoredPosition = pos;
                    m_NewImageRT.gameObject.SetActive(true);
                }
                else
                {
                    m_NewImageRT.gameObject.SetActive(false);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("error at init loop view item : " + name + " " + ex.Message);
            }

        }
    }

    /// <summary>
    /// Reports a drag end only when the drag lasted over 0.05 seconds, e.g. a start at 10.00 and an
    /// end at 10.03 is not reported.
    /// </summary>
    public void OnEndDrag(PointerEventData eventData)
    {
        if (Time.time - _fStartDragTime > _TOTAL_DRAG_VALID_TIME_ && _infiniteLoopView != null)
            _infiniteLoopView.OnDragEndCall();

        // Resetting to -1 lets later clicks through OnPointerClick again.
        _fStartDragTime = -1;
    }

    /// <summary>
    /// Same steps as OnEndDrag.
    /// </summary>
    public void OnEndDrag2(PointerEventData eventData)
    {
        if (Time.time - _fStartDragTime > _TOTAL_DRAG_VALID_TIME_ && _infiniteLoopView != null)
            _infiniteLoopView.OnDragEndCall();

        _fStartDragTime = -1;
    }

    public void OnDrag2(PointerEventData eventData)
    {
        if (_infiniteLoopView != null)
        {
            _infiniteLoopView.OnDrag(eventData.delta);
        }
    }

    /// <summary>
    /// Same steps as UpdatePerItemPostion.
    /// </summary>
    internal void UpdatePerItemPostion2(float fX, float fY, float fScale, float fSiblingIndex, int iCnt)
    {
        int tmpCount = (int)(fSiblingIndex * iCnt);
        transform.localPosition = new Vector3(fX, fY, tmpCount);
        transform.localScale = new Vector3(fScale, fScale, fScale);
        transform.SetSiblingIndex(tmpCount);
    }

    /// <summary>
    /// Same toggling as SetOnlySelectObjShow.
    /// </summary>
    internal void SetSelectStatus(bool isStatus)
    {
        if (m_OnlySelectShowGo != null)
        {
            for (int i = 0; i < m_OnlySelectShowGo.Length; ++i)
            {
                if (m_OnlySelectShowGo[i] != null)
                {
                    m_OnlySelectShowGo[i].gameObject.SetActive(isStatus);
                }
            }
        }
        if (m_OnlySelectHideGo != null)
        {
            for (int i = 0; i < m_OnlySelectHideGo.Length; ++i)
            {
                if (m_OnlySelectHideGo[i] != null)
                {
                    m_OnlySelectHideGo[i].gameObject.SetActive(!isStatus);
                }
            }
        }
    }

    internal int GetGroupIndex()
    {
        return _iGroupID;
    }

    internal float GetPostion2()
    {
        return _fCurValue;
    }

    internal void SetGroupIndex2(int iID)
    {
        _iGroupID = iID;
    }
}
