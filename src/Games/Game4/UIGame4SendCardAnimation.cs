using UnityEngine;
using UnityEngine.UI;

/// <summary>The two cards flying to a Texas seat on the deal.</summary>
public class UIGame4SendCardAnimation : MonoBehaviour
{
    [SerializeField] private Image[] mCards;

    public void HideAllCard()
    {
        foreach (Image card in mCards)
        {
            card.gameObject.SetActive(false);
        }
    }

    /// <summary>The deal's cards shown at the seat, without the hand being set.</summary>
    public void PlayOnlyAnim()
    {
        foreach (Image card in mCards)
        {
            card.gameObject.SetActive(true);
        }
    }
}
