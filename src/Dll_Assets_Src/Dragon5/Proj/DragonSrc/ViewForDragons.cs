/*
 * Turns a horizontal ScrollRect into a paged carousel of ViewForDragonsItem children. MyStart
 * sizes the content, places each page at an evenly spaced normalized position and builds one dot
 * button per page. Drags, arrow buttons, dots, item taps and ForceMoveToTargetIndex all pick a
 * page by setting _curIndex and raising _isDragEnd. Update then glides the view to that page and
 * clears the flag on arrival. Each scroll change goes through OnScrollyHandle, which tells every
 * item the nearest page and the drag fraction and marks the matching dot.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>
    /// 游戏大厅Room页 - 上半页选择
    /// </summary>
    [RequireComponent(typeof(ScrollRect))]
    internal sealed class ViewForDragons : MonoBehaviour, IBeginDragHandler, IEndDragHandler
    {
        /// <summary>
        /// Becomes the content height in Init; the content width comes from the item count.
        /// </summary>
        [SerializeField]
        private float m_ContenHeight = 500f;	//一页的总高度
        
        [SerializeField]
        private bool m_IsOpenRoomPage = true;//开启页码和滑动限制

        [SerializeField]
        private Button m_LeftPageButton;
        [SerializeField]
        private Button m_RightPageButton;
        /// <summary>
        /// Used as a template: Init clones it once per page under the same parent, then activates
        /// each clone and names it by its page index.
        /// </summary>
        [SerializeField]
        private GameObject m_PointBtnPrefab;

        //滚动相关
        private ScrollRect _scrollRect = null;
        private RectTransform _scrollContent = null;
        //向前（后）翻页的比例基数 
        private float _nextPageCount = 0.33f; 

        //恢复滚动速度基数
        private float _recoverSpeed = 4f;

        /// <summary>
        /// Normalized horizontal position when a drag begins; OnEndDrag measures the drag as the
        /// change from this value.
        /// </summary>
        private float _startX = 0f;
        
        //当前是第几个
        public int _curIndex;
        
        //uix面板是哪个 
        public int _willIndex;

        //松手是否
        private bool _isDragEnd = false;

        /// <summary>
        /// Number of active items found by Init; page indices run from 0 to _totalCount - 1.
        /// </summary>
        private int _totalCount;//总个数
        private ViewForDragonsItem[] _items;
        private Button[] _pointBtns;

        //每一页滚动到的index除以总共的位置
        private float[] _normalizedForPage;

        //每一个页面间隔了多少normalized
        private float _normalizedForOneOffset;

        /// <summary>
        /// Listeners are added on enable and all removed on disable, so enabling again does not
        /// register them twice.
        /// </summary>
        void OnEnable()
        {
            if (m_LeftPageButton != null)
            {
                m_LeftPageButton.onClick.AddListener(LeftPageBtnsClick);
            }
            if (m_RightPageButton != null)
            {
                m_RightPageButton.onClick.AddListener(RightPageBtnsClick);
            }
        }
        void OnDisable()
        {
            if (m_LeftPageButton != null)
            {
                m_LeftPageButton.onClick.RemoveAllListeners();
            }
            if (m_RightPageButton != null)
            {
                m_RightPageButton.onClick.RemoveAllListeners();
            }
        }

        /// <summary>
        /// Must run once before Update or the paging methods rely on the arrays it builds. It then
        /// aims at _willIndex with _isDragEnd set, so Update glides the view from page 0 to that
        /// page.
        /// </summary>
        internal void MyStart()
        {
            _scrollRect = GetComponent<ScrollRect>();
            _scrollContent = _scrollRect.content;
            _scrollContent.anchoredPosition = Vector2.zero;

            //添加滚动变化事件
            _scrollRect.onValueChanged.AddListener(OnScrollyHandle);

            Init();

            _curIndex = _willIndex;
            _isDragEnd = true;
        }

        private void Init()
        {
            //获取滚动item
            _items = _scrollContent.GetComponentsInChildren<ViewForDragonsItem>(false);
            if (_items == null)
            {
                return;
            }
            _totalCount = _items.Length;

            //content再设一遍也问题不大
            float item_Width = _items[0].gameObject.GetComponent<RectTransform>().sizeDelta.x;
            // The width is item count times the first item's width, so every item is taken to be
            // that wide.
            _scrollContent.sizeDelta = new Vector2(_totalCount * item_Width, m_ContenHeight);


            //计算出谁在哪个Normalized位置
            _normalizedForOneOffset = 1f / (_totalCount - 1);
            // With n pages the spacing is 1/(n-1) and page i sits at i/(n-1); for example, 4 pages
            // sit at 0, 0.333, 0.667 and 1.
            _normalizedForPage = new float[_items.Length];
            for (int i = 0; i < _items.Length; i++)
            {
                // Each item gets its index plus TouchToTargetPage as the callback for taps.
                _items[i].Init(i, TouchToTargetPage);
                _normalizedForPage[i] = _normalizedForOneOffset * i;
            }
            _scrollRect.normalizedPosition = new Vector2(_normalizedForPage[0], 0f);
            for (int i = 0; i < _items.Length; i++)
            {
                // Lays out all items as if page 0 were nearest, with no drag offset.
                _items[i].UpdatePos(0, 0);
            }

            //添加小点按钮
            if (m_PointBtnPrefab != null)
            {
                _pointBtns = new Button[_totalCount];
                for (int i = 0; i < _totalCount; i++)
                {
                    // Each clone is named by its page index, and its click handler passes that
                    // name to PointBtnOnClick, which parses it back.
                    GameObject tPointId = (GameObject)Object.Instantiate(m_PointBtnPrefab, m_PointBtnPrefab.transform.parent);
                    tPointId.transform.localScale = Vector3.one;//重新赋值一次-确保缩放一致
                    tPointId.SetActive(true);
                    tPointId.name = i.ToString();
                    _pointBtns[i] = tPointId.GetComponent<Button>();
                    _pointBtns[i].GetComponent<Button>().onClick
                                 .AddListener(delegate () {
                                     PointBtnOnClick(tPointId.name);
                                 }
                                 );
                }
                //默认第0个是被选择状态
                UpdatePoints(0);
            }
        }

        /// <summary>
        /// While _isDragEnd is set, each frame moves the view 4 × deltaTime of the remaining gap,
        /// an easing that slows near the page (about 6.7% per frame at 60 fps). Within 0.00375 of
        /// the page it lands exactly on the page and clears the flag, which ends the glide.
        /// </summary>
        void Update()
        {
            //如果在滚动状态中，则持续更新滚动
            if (_isDragEnd)
            {
                // Clamped here as well because several paths change _curIndex, and
                // TouchToTargetPage clamps only to _totalCount.
                _curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
                float newPos = Mathf.Lerp(_scrollRect.horizontalNormalizedPosition, _normalizedForPage[_curIndex], _recoverSpeed * Time.deltaTime);

                _scrollRect.horizontalNormalizedPosition = newPos;
                if (Mathf.Abs(newPos - _normalizedForPage[_curIndex]) <= 0.00375f)
                {
                    _isDragEnd = false;
                    _scrollRect.horizontalNormalizedPosition = _normalizedForPage[_curIndex];
                }
            }
        }

        //当有其他页面触发外部滑动到目标
        internal void ForceMoveToTargetIndex(int targetIndex)
        {
            // The position is set at once, so the glide started by _isDragEnd is already inside
            // the snap threshold and ends on the next Update.
            _curIndex = Mathf.Clamp(targetIndex, 0, _totalCount - 1);
            _isDragEnd = true;
            _scrollRect.horizontalNormalizedPosition = _normalizedForPage[_curIndex];
            UpdatePoints(_curIndex);
        }

        //当前是第几页
        internal int GetCurIndex()
        {
            return _curIndex;
        }

        //更新所有圆圈的状态
        private void UpdatePoints(int curSelectPage)
        {
            // An out-of-range page leaves every dot unchanged. Otherwise the selected dot's first
            // child gets scale one and every other dot's first child gets scale zero.
            if (0 <= curSelectPage && curSelectPage < _pointBtns.Length)
            {
                for (int i = 0; i < _pointBtns.Length; i++)
                {
                    if (i != curSelectPage)
                    {
                        _pointBtns[i].transform.GetChild(0)
                                     .transform.localScale = Vector3.zero;
                    }
                    else
                    {
                        _pointBtns[i].transform.GetChild(0)
                                     .transform.localScale = Vector3.one;
                    }
                }
            }
        }

        #region  ***********************************滑动到目标形式

        public void OnBeginDrag(PointerEventData eventData)
        {
            // Clearing _isDragEnd keeps Update from pulling the view while the finger is moving
            // it.
            _startX = _scrollRect.horizontalNormalizedPosition;
            _isDragEnd = false;
        }
        public void OnEndDrag(PointerEventData eventData)
        {
            float endX = _scrollRect.horizontalNormalizedPosition - _startX;

            //先确认是否整体超出页数
            if (Mathf.Abs(endX) > _normalizedForOneOffset)
            {
                // Whole pages dragged are added first, and FloorToInt rounds toward negative
                // infinity. Example with 4 pages (spacing 0.333): a drag of +0.4 gives floor(1.2)
                // = 1 page.
                _curIndex += Mathf.FloorToInt(endX / _normalizedForOneOffset);
            }
            // C# % keeps the sign of endX, so the leftover still shows the drag direction; in the
            // example above it is 0.067.
            endX %= _normalizedForOneOffset;
            //百分比
            float offsetByTrue = _normalizedForOneOffset * _nextPageCount;
            // A leftover above a third of the spacing (0.111 with 4 pages) moves one more page in
            // its direction: a drag of +0.15 advances one page, while +0.1 snaps back.
            if (Mathf.Abs(endX) > offsetByTrue)
            {
                if (endX > 0)
                {
                    _curIndex += 1;
                }
                else if (endX < 0)
                {
                    _curIndex -= 1;
                }
            }

            _curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
            _isDragEnd = true;
            UpdatePoints(_curIndex);
        }
        //触发滑动
        private void OnScrollyHandle(Vector2 normalizedLoc)
        {
            // Positions at or beyond either end are skipped, so items and dots are not updated
            // while the view rests exactly on the first or last page.
            float normalizedPosX = normalizedLoc.x;
            if (normalizedPosX <= 0f || normalizedPosX >= 1f)
            {
                return;
            }
            int temp_index = 0;
            float resultOffsetByDrag = 0;
            for (int i = 1; i < _normalizedForPage.Length; i++)
            {
                if (_normalizedForPage[i - 1] < normalizedPosX && normalizedPosX <= _normalizedForPage[i])
                {
                    // Finds the segment (page i-1, page i] that holds the position and how far
                    // across it the position is. Example with 4 pages: position 0.5 lies in
                    // (0.333, 0.667] at fraction 0.5, which is below 0.5555, so page 1 counts as
                    // nearest.
                    float offsetNormalized = normalizedPosX - _normalizedForPage[i - 1];
                    resultOffsetByDrag = offsetNormalized / _normalizedForOneOffset;

                    //判定这一页有没有被划到一半，划到一半就充当滑回去的那个，不算接下来的那个
                    if (resultOffsetByDrag < 0.5555f)
                    {
                        temp_index = i - 1;
                    }
                    else
                    {
                        temp_index = i;
                    }
                    break;
                }
            }

            for (int i = 0; i < _items.Length; i++)
            {
                // Every item gets the nearest page and the fraction; the fraction is always
                // measured from page i-1, whichever page was chosen.
                _items[i].UpdatePos(temp_index, resultOffsetByDrag);
            }
            //跟新小圆点状态
            UpdatePoints(temp_index);
        }

        //触发往指定页面移动
        private void TouchToTargetPage(int index)
        {
            // A tap on another page starts a glide to it.
            if (_curIndex != index)
            {
                index = Mathf.Clamp(index, 0, _totalCount);
                _curIndex = index;
                _isDragEnd = true;
            }
            //如果正在前往的那页和当前页面一致，那么强制刷新当前页数据
            else
            {
                // A tap on the page already selected instead asks the UIRoomSlotMachine instance,
                // if there is one, to handle a category click for that index.
                var slotMachine = UIRoomSlotMachine.GetInstance();
                if (slotMachine != null)
                {
                    slotMachine.SlotMachineGategoryClick(index);
                }
            }
        }

        #endregion

        #region ************************************触发按钮跳转到指定面板Index
        //点击下方的小点触发的事件 
        private void PointBtnOnClick(string whichIndexString)
        {
            // The name set in Init is parsed back to a page index; names that are not numbers or
            // are out of range are ignored.
            int whichTargetPageInt = 0;
            //可以转化成数字
            if (int.TryParse(whichIndexString, out whichTargetPageInt))
            {
                //且数字有效
                if (0 <= whichTargetPageInt && whichTargetPageInt < _pointBtns.Length)
                {
                    UpdatePoints(whichTargetPageInt);//设置好小圆点状态后……
                    
                    _curIndex = whichTargetPageInt;
                    _isDragEnd = true;
                }
            }
        }
        //左右箭头按钮触发的事件
        private void LeftPageBtnsClick()
        {
            // Steps back one page and clamps, so at the first page nothing changes; Update does
            // the glide.
            _curIndex -= 1;
            _curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
            _isDragEnd = true;
        }
        private void RightPageBtnsClick()
        {
            // Steps forward one page and clamps, so at the last page nothing changes.
            _curIndex += 1;
            _curIndex = Mathf.Clamp(_curIndex, 0, _totalCount - 1);
            _isDragEnd = true;
        }

        #endregion

        /// <summary>
        /// Removes the scroll listener added in MyStart and every dot listener added in Init.
        /// </summary>
        void OnDestroy()
        {
            if (_scrollRect != null)
            {
                //清除滚动变化事件
                _scrollRect.onValueChanged.RemoveListener(OnScrollyHandle);
                _scrollRect = null;
            }

            if (_pointBtns != null)
            {
                for (int i = 0; i < _pointBtns.Length; i++)
                {
                    _pointBtns[i].onClick.RemoveAllListeners();
                }
                _pointBtns = null;
            }
        }
    }
}
