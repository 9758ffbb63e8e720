/*
 * Shows the hand result for a pot. ShowPotResult, or lph, which repeats it, reads the first
 * compared player's cardType and hides every result item. It then plays a sound for the strongest
 * hand types, passes the key cards to the item matching the type, and animates the root image's
 * vertical scale.
 */
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;
using UnityEngine.UI;

public class UIGame4ResultPage : MonoBehaviour
{
    [SerializeField]
    private UIGame4ResultItem[] mResultItemArray;
    [SerializeField]
    private Image mRootImage;
    private void OnDisable()
    {
    }
    public void ShowPotResult(TexaspokerProto.PotCmpRes potResult, float delay)
    {
        // CmpPlayerList must hold at least one entry, since index 0 is read with no check. Only
        // that player's card type is used.
        TexaspokerProto.CmpPlayer[] cmpPlayerList = potResult.CmpPlayerList;
        int[] showKeyCard = potResult.ShowKeyCard;
        int winNoticeType = potResult.winNoticeType;
        if (cmpPlayerList[0].cardType == 0)
        {
            Debug.LogError("cardType is 0 !!!");
        }
        // Every item is hidden first, and only the item picked below is given the cards.
        for (int i = 0; i < mResultItemArray.Length; i++)
        {
            mResultItemArray[i].gameObject.SetActive(false);
        }
        if (cmpPlayerList[0].cardType == 10)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE("Texas_cardtype_royalflush");
        }
        else if (cmpPlayerList[0].cardType == 9)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE("");
        }
        else if (cmpPlayerList[0].cardType == 8)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE("Texas_cardtype_fourofakind");
        }
        else if (cmpPlayerList[0].cardType == 7)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE("Texas_cardtype_fullhouse");
        }
        // cardType maps to item cardType - 1, so 10 uses mResultItemArray[9]. A type of 0, or one
        // past the end of the array, only logs an error.
        if (cmpPlayerList[0].cardType > 0 && cmpPlayerList[0].cardType - 1 < mResultItemArray.Length)
        {
            mResultItemArray[cmpPlayerList[0].cardType - 1].ShowCards(showKeyCard, winNoticeType);
        }
        else
        {
            Debug.LogError("类型 " + (cmpPlayerList[0].cardType - 1) + " 不存在 ！！！！");
        }
        // Animates the root image's Y scale to 1 over 0.25 seconds with an OutQuad ease.
        mRootImage.rectTransform.DOScaleY(1f, 0.25f).SetEase(Ease.OutQuad).OnComplete(delegate
        {
        });
    }
    private void OnEnable()
    {
    }
    private void Start()
    {
    }
    /// <summary>
    /// Drops the serialized references when the object is destroyed.
    /// </summary>
    private void OnDestroy()
    {
        mResultItemArray = null;
        mRootImage = null;
    }
    /// <summary>
    /// Same steps as ShowPotResult.
    /// </summary>
    public void lph(TexaspokerProto.PotCmpRes potResult, float delay)
    {
        TexaspokerProto.CmpPlayer[] cmpPlayerList = potResult.CmpPlayerList;
        int[] showKeyCard = potResult.ShowKeyCard;
        int winNoticeType = potResult.winNoticeType;
        if (cmpPlayerList[0].cardType == 0)
        {
            Debug.LogError("cardType is 0 !!!");
        }
        for (int i = 0; i < mResultItemArray.Length; i++)
        {
            mResultItemArray[i].gameObject.SetActive(false);
        }
        if (cmpPlayerList[0].cardType == 10)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE("Texas_cardtype_royalflush");
        }
        else if (cmpPlayerList[0].cardType == 9)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE("");
        }
        else if (cmpPlayerList[0].cardType == 8)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE("Texas_cardtype_fourofakind");
        }
        else if (cmpPlayerList[0].cardType == 7)
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE("Texas_cardtype_fullhouse");
        }
        if (cmpPlayerList[0].cardType > 0 && cmpPlayerList[0].cardType - 1 < mResultItemArray.Length)
        {
            mResultItemArray[cmpPlayerList[0].cardType - 1].ShowCards(showKeyCard, winNoticeType);
        }
        else
        {
            Debug.LogError("类型 " + (cmpPlayerList[0].cardType - 1) + " 不存在 ！！！！");
        }
        mRootImage.rectTransform.DOScaleY(1f, 0.25f).SetEase(Ease.OutQuad).OnComplete(delegate
        {
        });
    }
}
