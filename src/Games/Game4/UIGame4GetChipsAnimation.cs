using DG.Tweening;
using UnityEngine;

/// <summary>A Texas seat's chips counting up to what the seat has after winning a pot.</summary>
public class UIGame4GetChipsAnimation : MonoBehaviour
{
    public float mSeconds = 1f;

    private Tween mTween;

    public void Play(long sourceChips, long targetChips, UIGame4PlayerPoker poker)
    {
        if (mTween != null)
        {
            mTween.Kill();
        }
        long shown = sourceChips;
        poker.SetGold(shown);
        mTween = DOTween.To(() => shown, value => { shown = value; poker.SetGold(value); }, targetChips, mSeconds)
            .OnComplete(() => poker.SetGold(targetChips));
    }
}
