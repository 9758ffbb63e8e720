using DG.Tweening;
using UnityEngine;

/// <summary>What the Texas seat (UIGame4Player) asks of its player's view beyond what UIGame4PlayerPoker shows:
/// the turn's clock, the hand's cards coming and going, a face or line said, a bet's mark.</summary>
public partial class UIGame4PlayerPoker
{
    /// <summary>A face or line said at the table, shown over the hand for a while.</summary>
    public void SetEmojInfo(string emoj, float time)
    {
        SetCardTypeFeeText(emoj);
        CancelInvoke("ClearEmoj");
        Invoke("ClearEmoj", time);
    }

    private void ClearEmoj()
    {
        SetCardTypeFeeText(string.Empty);
    }

    /// <summary>The deal's flying cards put away; with the hand too when asked.</summary>
    public void ClearSendCardState(bool hideHand)
    {
        mSendCardAnimation.HideAllCard();
        if (hideHand)
        {
            mHandCardRoot.SetActive(false);
        }
    }

    /// <summary>The hand's cards shown (flying in from the table's place when there is one) or put away.</summary>
    public Tween ShowCardGroup(bool isShow, Transform targetLoc, bool canShowAnim)
    {
        mHandCardRoot.SetActive(isShow);
        if (!isShow || targetLoc == null || !canShowAnim)
        {
            return null;
        }
        Vector3 place = mHandCardRoot.transform.position;
        mHandCardRoot.transform.position = targetLoc.position;
        return mHandCardRoot.transform.DOMove(place, 0.3f);
    }

    /// <summary>The seat's turn: its clock runs for the table's turn time.</summary>
    public void SetShowMyTurn()
    {
        UIGame4Root root = UIGame4Root.GetInstance();
        PlayTimeCutdown(root.GetTurnSeconds(), root.GetTurnRemain());
    }

    /// <summary>Where another seat's cards are looked at from: the seat's own place.</summary>
    public Transform GetCheckOtherCardPosTran()
    {
        return mTargetTransform;
    }

    /// <summary>The seat in the hand again: its head no longer grey.</summary>
    public void SetCurrentState()
    {
        HandUp(false);
    }

    /// <summary>A bet's mark and chips (betType: TexaspokerProto.enTPBetState).</summary>
    public void SetBetSymbol(int betType, int chip)
    {
        PlayBet((TexaspokerProto.enTPBetState)betType, chip);
    }

    /// <summary>Stops looking at the hand after a while: its cards back face down.</summary>
    public void CancelLook(float fTime)
    {
        CancelInvoke("HideLook");
        Invoke("HideLook", fTime);
    }

    private void HideLook()
    {
        SetLookCard(false);
    }

    /// <summary>The hand's faces shown or its backs.</summary>
    public void SetLookCard(bool isLook)
    {
        foreach (UnityEngine.UI.Image openPoker in mOpenPokerArray)
        {
            openPoker.gameObject.SetActive(isLook);
        }
    }
}
