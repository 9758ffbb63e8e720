using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>One digit of the draw's number (LastAmountManager): it rolls from the last number's digit to the drawn
/// one, turning a full round first, every digit in the same time; lit when it stops. Those that wait for its end are
/// called then (clanAni).</summary>
public class LastAmountAni : MonoBehaviour
{
    [SerializeField]
    private Text mNumText;
    [SerializeField]
    private GameObject mLight;

    /// <summary>How long a digit rolls (seconds).</summary>
    public static float RollTime = 2f;

    private Action mOnEnd;
    private int mNum;

    public void clanAni(Action onEnd)
    {
        mOnEnd += onEnd;
    }

    public void removeClanAni(Action onEnd)
    {
        mOnEnd -= onEnd;
    }

    public void set_pos(int x)
    {
        RectTransform rect = GetComponent<RectTransform>();
        rect.anchoredPosition = new Vector2(x, rect.anchoredPosition.y);
    }

    public void setLight(bool isOn)
    {
        mLight.SetActive(isOn);
    }

    public void playAnim(int from, int to)
    {
        StopAllCoroutines();
        StartCoroutine(Roll(from, to));
    }

    IEnumerator Roll(int from, int to)
    {
        int steps = 10 + (to - from + 10) % 10;
        mNum = from;
        mNumText.text = mNum.ToString();
        for (int i = 0; i < steps; i++)
        {
            yield return new WaitForSeconds(RollTime / steps);
            mNum = (mNum + 1) % 10;
            mNumText.text = mNum.ToString();
        }
        setLight(true);
        if (mOnEnd != null)
        {
            mOnEnd();
        }
    }

    public void resetData()
    {
        StopAllCoroutines();
        setLight(false);
    }
}
