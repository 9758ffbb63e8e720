/*
 * Shows one player's bet marker in the Game4 table UI: a badge for the action type plus a
 * formatted chip amount, grown in by a vertical scale tween and later flown to the table chip
 * pool. ReplayPlayerMove or MoveFolder store the action and amount, size the widget to the text
 * and scale the background in. CloseMove or MoveOver then read those stored values to either hide
 * the chip or tween it to mTableChipRootTrans, and DoComplete hides it on arrival. Init and Close
 * reset it to a hidden, zero-height state. Only one tween is tracked, and StopTween kills it and
 * snaps the chip back to its cached start position.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIGame4PlayerChip : MonoBehaviour
{
    /// <summary>
    /// 0、CALL 下注
    /// 1、CHECK 过
    /// 2、FOLD 弃牌
    /// 3、RAISE 加注
    /// </summary>
    [SerializeField]
    private GameObject[] mTypeArray;


    /// <summary>
    /// Amount label; it is hidden when the amount is zero, and its preferred width drives the whole
    /// widget's width in SetValueSize.
    /// </summary>
    [SerializeField]
    private Text mValueText;

    /// <summary>
    /// 基础筹码池.筹码结束移动的位置
    /// </summary>
    [SerializeField]
    private Transform mTableChipRootTrans;
    /// <summary>
    /// 对应玩家筹码的背景图片 和动画根节点
    /// </summary>
    [SerializeField]
    private Image mPlayerChipRootImage;

    /// <summary>
    /// The one tween in flight, either the scale-in or the move to the pool; StopTween clears it so
    /// a new animation never runs on top of an old one.
    /// </summary>
    private Tween chipTween;

    /// <summary>
    /// 动画开始位置
    /// </summary>
    private Vector3 mCachePos = Vector3.zero;
    /// <summary>
    /// 当前筹码的值大小
    /// </summary>
    private ChipBeatType mChipType;
    /// <summary>
    /// Set together with mChipType by ReplayPlayerMove and MoveFolder, and read by CloseMove and
    /// MoveOver to decide whether there are chips to fly.
    /// </summary>
    private long mChipCount;



    void Start()
    {

    }
    /// <summary>
    /// 筹码移动开始.不关闭,筹码动画的根节点
    /// </summary>
    public void ReplayPlayerMove(ChipBeatType type, long chipCount, bool isImidiate = false)
    {
        this.mChipType = type;
        this.mChipCount = chipCount;
        for (int i = 0; i < mTypeArray.Length; i++)
        {
            mTypeArray[i].gameObject.SetActive(false);
        }
        // The enum value is used as an array index, so mTypeArray must follow the ChipBeatType
        // order, and a value past the array length throws.
        mTypeArray[(int)type].gameObject.SetActive(true);
        if (chipCount == 0)
        {
            mValueText.gameObject.SetActive(false);
        }
        else
        {
            mValueText.gameObject.SetActive(true);
        }
        // The text is set even when it is hidden, so SetValueSize below measures the formatted
        // string.
        mValueText.text = NumberFormat.CoinFormat(chipCount);
        this.gameObject.SetActive(true);
        // Must run after the text is set, because it reads preferredWidth, and before the badge is
        // placed, because the badge offset uses the resized root width.
        SetValueSize();
        if (chipCount == 0)
        {
            mTypeArray[(int)type].transform.transform.localPosition = new Vector3(0, mTypeArray[(int)type].transform.transform.localPosition.y, mTypeArray[(int)type].transform.transform.localPosition.z);
            // With no amount, the badge is centred and the background stays active but almost
            // transparent (alpha 1/255) instead of being disabled.
            mPlayerChipRootImage.color = new Color(1, 1, 1, 1f / 255f);
            mValueText.gameObject.SetActive(false);
        }
        else
        {
            // Pins the badge near the left edge; with a root width of 100 the x becomes -(50 - 6)
            // = -44.
            mTypeArray[(int)type].transform.transform.localPosition = new Vector3(-1f * (this.transform.GetComponent<RectTransform>().sizeDelta.x / 2 - 6f), mTypeArray[(int)type].transform.transform.localPosition.y, mTypeArray[(int)type].transform.transform.localPosition.z);
            mPlayerChipRootImage.color = new Color(1, 1, 1, 1);
            mValueText.gameObject.SetActive(true);
        }

        // Kills any running scale or move and restores the cached position before the new scale-in
        // starts.
        StopTween();
        if (isImidiate)
        {
            this.mPlayerChipRootImage.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            // The background grows from its current Y scale, which is 0 after Init or Close, to
            // full height over 0.4 seconds.
            chipTween = this.mPlayerChipRootImage.rectTransform.DOScaleY(1, 0.4f);
        }
    }


    /// <summary>
    /// 初始化显示筹码
    /// </summary>
    public void Init()
    {
        StopTween();
        for (int i = 0; i < mTypeArray.Length; i++)
        {
            mTypeArray[i].gameObject.SetActive(false);
        }
        // A zero Y scale collapses the background so the next ReplayPlayerMove or MoveFolder can
        // tween it back up.
        mPlayerChipRootImage.rectTransform.localScale = new Vector3(1, 0, 1);
        this.mValueText.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }


    void OnEnable()
    {
    }

    public void StartUp()
    {
        Debug.LogError("StartUp:" + mValueText.gameObject.activeSelf);
        // Acts only when an amount is shown, and then switches the badge to index 3, which is
        // RAISE by the array's own comment.
        if (mValueText.gameObject.activeSelf)
        {
            for (int i = 0; i < mTypeArray.Length; i++)
            {
                mTypeArray[i].gameObject.SetActive(false);
            }
            mTypeArray[3].gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void Close()
    {
        StopTween();
        for (int i = 0; i < mTypeArray.Length; i++)
        {
            mTypeArray[i].gameObject.SetActive(false);
        }
        mPlayerChipRootImage.rectTransform.localScale = new Vector3(1, 0, 1);
        this.mValueText.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 关闭
    /// </summary>
    public void CloseMove()
    {
        StopTween();
        // A zero vector means nothing is cached yet, so the first call records the background's
        // resting position.
        if (mCachePos == Vector3.zero)
        {
            mCachePos = mPlayerChipRootImage.rectTransform.anchoredPosition3D;
        }
        // A CHECK, or a FOLD with no amount, has no chips to move, so the background is just
        // hidden and put back in place.
        if (mChipType == ChipBeatType.CHECK || (mChipCount == 0 && mChipType == ChipBeatType.FOLD))
        {
            mPlayerChipRootImage.gameObject.SetActive(false);
            mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
        }
        else
        {
            mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
            // Flies the background in world space from its cached spot to the pool in 0.6 seconds;
            // DoComplete then hides it and restores its position.
            chipTween = mPlayerChipRootImage.rectTransform.DOMove(mTableChipRootTrans.position, 0.6f).SetEase(Ease.OutQuad).OnComplete(new TweenCallback(DoComplete));
        }
    }

    void OnDisable()
    {
    }

    /// <summary>
    /// 暂停
    /// </summary>
    void StopTween()
    {
        if (chipTween != null)
        {
            chipTween.Kill();
            chipTween = null;
            // Snaps back to the resting spot so an interrupted move does not leave the chip
            // partway to the pool.
            if (mCachePos != Vector3.zero)
            {
                mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
            }
        }
    }

    public void StartDownUp()
    {
        Debug.LogError("StartUp:" + mValueText.gameObject.activeSelf);
        if (mValueText.gameObject.activeSelf)
        {
            for (int i = 0; i < mTypeArray.Length; i++)
            {
                mTypeArray[i].gameObject.SetActive(false);
            }
            mTypeArray[3].gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 适应位置
    /// </summary>
    private void SetValueSize()
    {
        // Example: a preferredWidth of 80 gives a text width of 125 and a root width of 124; at 66
        // or below, fixed widths of 66 and 100 are used.
        if (mValueText.preferredWidth > 66)
        {
            mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2((44f + mValueText.preferredWidth + 1), mValueText.GetComponent<RectTransform>().sizeDelta.y);
            this.transform.GetComponent<RectTransform>().sizeDelta = new Vector2((44f + mValueText.preferredWidth), this.transform.GetComponent<RectTransform>().sizeDelta.y);
        }
        else
        {
            mValueText.GetComponent<RectTransform>().sizeDelta = new Vector2(66f, mValueText.GetComponent<RectTransform>().sizeDelta.y);
            this.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(100f, this.transform.GetComponent<RectTransform>().sizeDelta.y);
        }
    }

    /// <summary>
    /// Tween动画的结束方法,筹码移动完成,移动到桌面上
    /// </summary>
    private void DoComplete()
    {
        // Putting it back at the cached spot means the next move starts from the resting position
        // rather than from the pool.
        mPlayerChipRootImage.gameObject.SetActive(false);
        mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
    }

    /// <summary>
    /// Runs the same steps as ReplayPlayerMove; the action and amount it stores are what MoveOver
    /// reads.
    /// </summary>
    public void MoveFolder(ChipBeatType type, long chipCount, bool isImidiate = false)
    {
        this.mChipType = type;
        this.mChipCount = chipCount;
        for (int i = 0; i < mTypeArray.Length; i++)
        {
            mTypeArray[i].gameObject.SetActive(false);
        }
        mTypeArray[(int)type].gameObject.SetActive(true);
        if (chipCount == 0)
        {
            mValueText.gameObject.SetActive(false);
        }
        else
        {
            mValueText.gameObject.SetActive(true);
        }
        mValueText.text = NumberFormat.CoinFormat(chipCount);
        this.gameObject.SetActive(true);
        SetValueSize();
        if (chipCount == 0)
        {
            mTypeArray[(int)type].transform.transform.localPosition = new Vector3(0, mTypeArray[(int)type].transform.transform.localPosition.y, mTypeArray[(int)type].transform.transform.localPosition.z);
            mPlayerChipRootImage.color = new Color(1, 1, 1, 1f / 255f);
            mValueText.gameObject.SetActive(false);
        }
        else
        {
            mTypeArray[(int)type].transform.transform.localPosition = new Vector3(-1f * (this.transform.GetComponent<RectTransform>().sizeDelta.x / 2 - 6f), mTypeArray[(int)type].transform.transform.localPosition.y, mTypeArray[(int)type].transform.transform.localPosition.z);
            mPlayerChipRootImage.color = new Color(1, 1, 1, 1);
            mValueText.gameObject.SetActive(true);
        }

        StopTween();
        if (isImidiate)
        {
            this.mPlayerChipRootImage.transform.localScale = new Vector3(1, 1, 1);
        }
        else
        {
            chipTween = this.mPlayerChipRootImage.rectTransform.DOScaleY(1, 0.4f);
        }
    }

    /// <summary>
    /// 筹码移动完成,检测动画是否结束
    /// </summary>
    public void MoveOver()
    {
        // Same choice as CloseMove between hiding the chip and flying it to the pool, using the
        // values stored by the last MoveFolder or ReplayPlayerMove call.
        StopTween();
        if (mCachePos == Vector3.zero)
        {
            mCachePos = mPlayerChipRootImage.rectTransform.anchoredPosition3D;
        }
        if (mChipType == ChipBeatType.CHECK || (mChipCount == 0 && mChipType == ChipBeatType.FOLD))
        {
            mPlayerChipRootImage.gameObject.SetActive(false);
            mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
        }
        else
        {
            mPlayerChipRootImage.rectTransform.anchoredPosition3D = mCachePos;
            chipTween = mPlayerChipRootImage.rectTransform.DOMove(mTableChipRootTrans.position, 0.6f).SetEase(Ease.OutQuad).OnComplete(new TweenCallback(DoComplete));
        }
    }

    /// <summary>
    /// 设置显示状态
    /// </summary>
    public void SetShow(ChipBeatType type)
    {
        // Turns on the badge for this action without hiding the other badges or touching the
        // amount.
        mTypeArray[(int)type].gameObject.SetActive(true);
    }
    public void Open(ChipBeatType type)
    {
        mTypeArray[(int)type].gameObject.SetActive(true);
    }

    void OnDestroy()
    {
        // Drops the references to the serialized objects when the component is destroyed.
        mTypeArray = null;
        mValueText = null;
        mTableChipRootTrans = null;
        mPlayerChipRootImage = null;
    }


}
