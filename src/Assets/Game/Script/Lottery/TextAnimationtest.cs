/*
 * Rolls a single digit step by step from a current value to a target, wrapping through 0–9. A
 * coroutine advances one digit every mJumpDelay seconds. Each step shows the digit on mCurText and
 * the next one on mTargetText, then slides both by textHeigh pixels with DOTween. Leftover tweens
 * are completed before each step, so both texts start from settled positions. The target can be
 * changed while the roll is running, because the loop reads it on every step.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 彩金flash试图的功能
/// </summary>
public class TextAnimationtest : MonoBehaviour
{

    /// <summary>
    /// 最终效果显示的实际单位数据
    /// </summary>
    [SerializeField]
    List<Text> mCenterText;

    /// <summary>
    /// 附带效果的单位数据
    /// </summary>
    [SerializeField]
    List<Text> mOtherText;
    /// <summary>
    /// ///change：Text类型
    //**目前使用的数据显示text，两组text我自己认为混合在一起变化会造成数据错乱，所以分开赋值**
    /// </summary>
    [SerializeField]
    Text mCurText;
    /// <summary>
    /// ///change：Text类型
    //**目前使用的数据显示text，两组text我自己认为混合在一起变化会造成数据错乱，所以分开赋值**
    /// </summary>
    [SerializeField]
    Text mTargetText;

    /// <summary>
    /// 当前数据
    /// </summary>
    int curNum;
    /// <summary>
    /// 期望数据
    /// </summary>
    int targetNum;

    /// <summary>
    /// Holds the handle of the most recently started run only.
    /// </summary>
    Coroutine coroutine;

    /// <summary>
    /// 弹跳的延迟设置
    /// </summary>
    List<Tweener> mJumpTweenerLst = new List<Tweener>();
    float mJumpDelay = 0.1f;

    /// <summary>
    ///  text单位的位置调整参数
    /// </summary>
    int textHeigh = 40;

    void Update()
    {

    }

    void Start()
    {

    }

    /// <summary>
    /// 数值跳跃方法，主要起效果，也可文本信息方式
    /// </summary>
    /// <param name="num"> 数据</param>
    /// <param name="isJianWeiZuiDi"> 是否是减位至低</param>
    private void JumpNum(int num, bool isJianWeiZuiDi)
    {
        mCurText.text = num.ToString();
        // Counting up wraps 9 to 0 and counting down wraps 0 to 9, which matches the step
        // ShowNumAni takes next.
        if (isJianWeiZuiDi)
        {
            if (num + 1 > 9)
            {
                num = 0;
            }
            else
            {
                num++;
            }
        }
        else
        {
            if (num - 1 < 0)
            {
                num = 9;
            }
            else
            {
                num--;
            }
        }
        mTargetText.text = num.ToString();
        mCurText.rectTransform.anchoredPosition = new Vector2(mCurText.rectTransform.anchoredPosition.x, 0);
        // When counting up, the new digit starts 40 above while the old one slides 40 below, and
        // both finish in 0.1 s. Counting down mirrors this.
        mTargetText.rectTransform.anchoredPosition = new Vector2(mTargetText.rectTransform.anchoredPosition.x, (isJianWeiZuiDi ? 1 : -1) * textHeigh);
        MoveTransformToTarget(mCurText, (isJianWeiZuiDi ? -1 : 1) * textHeigh, mJumpDelay);
        MoveTransformToTarget(mTargetText, 0, mJumpDelay);
    }

    /// <summary>
    /// 移动的方法
    /// </summary>
    /// <param name="target"></param>
    /// <param name="targetPosY"></param>
    /// <param name="time"></param>
    /// <returns></returns>
    Tween MoveTransformToTarget(Text target, float targetPosY, float time)
    {
        float x = target.rectTransform.anchoredPosition.x;
        // Only y is tweened: x is read once at the start and held. The tween is recorded so that
        // ShowNumAni can finish it early.
        var ret = DOTween.To(() => target.rectTransform.anchoredPosition, (a) => target.rectTransform.anchoredPosition = a, new Vector2(x, targetPosY), time).SetEase(Ease.Linear);
        mJumpTweenerLst.Add(ret);
        return ret;
    }

    /// <summary>
    /// 数据变化方法
    /// </summary>
    /// <param name="a">变化至a数</param>
    public void changeTargetNum(int a)
    {
        targetNum = a;
    }

    /// <summary>
    /// 效果播放方法
    /// </summary>
    /// <param name="curNum"> 需变化的初始数据</param>
    /// <param name="targetNum"> 需变化的终点数</param>
    /// <param name="isRight">  变化数据的显示方向</param>
    /// <param name="isAdd">  是否使用传入的初始数据curNum作为变化数据</param>
    public void jumpAN(int curNum, int targetNum, bool isRight, bool isAdd = true)
    {
        // With isAdd false, the previous curNum is kept, so a new run continues from where the
        // last one stopped.
        if (isAdd)
        {
            this.curNum = curNum;
        }
        this.targetNum = targetNum;

        coroutine = StartCoroutine(ShowNumAni(isRight));
    }

	public void SetTargetNum(int num)
	{
		targetNum = num;
	}
    public void StartAni(int curnum,int targetnum,bool isRight,bool check = true) 
    {
		if(check)
		{
        	curNum = curnum;
		}
        targetNum = targetnum;

        coroutine = StartCoroutine(ShowNumAni(isRight));
    }

	IEnumerator ShowNumAni(bool isAdd)
	{
		// Exits only when curNum equals targetNum, and curNum wraps within 0–9, so the target has
		// to be a digit. For example, 8 to 1 counting up shows 8→9, 9→0 and 0→1 in three steps.
		while (curNum != targetNum)
		{
			while (mJumpTweenerLst.Count > 0)
			{
				mJumpTweenerLst[0].Complete();
				mJumpTweenerLst.RemoveAt(0);
			}
			JumpNum(curNum, isAdd);
			if (isAdd)
			{
				curNum++;
			}
			else
			{
				curNum--;
			}
			if (curNum < 0)
			{
				curNum = 9;
			}
			else if (curNum > 9)
			{
				curNum = 0;
			}
			yield return new WaitForSeconds(mJumpDelay);
		}
	}
}
