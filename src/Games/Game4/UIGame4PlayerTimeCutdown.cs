using UnityEngine;
using UnityEngine.UI;

/// <summary>A Texas seat's turn clock: shown while it is the seat's turn, the seconds left counting down.</summary>
public class UIGame4PlayerTimeCutdown : MonoBehaviour
{
    [SerializeField] private Text mTimeText;

    private float mEndTime;

    public void Show(int maxTime, int remainTime)
    {
        mEndTime = Time.time + Mathf.Min(maxTime, remainTime);
        gameObject.SetActive(true);
        Update();
    }

    public void ResetTimeCutdown()
    {
        gameObject.SetActive(false);
    }

    private void Update()
    {
        mTimeText.text = Mathf.CeilToInt(Mathf.Max(0f, mEndTime - Time.time)).ToString();
    }
}
