using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

/// <summary>A chip pack of the store: its amount, its picture, and the button that buys it.</summary>
public class UIStorePageItem : MonoBehaviour
{
    [SerializeField]
    private Text mAmountText;
    [SerializeField]
    private Image mChipsImage;
    [SerializeField]
    private Button mBuyButton;

    private string mProductId;
    private Action<string> mOnBuy;

    void Awake()
    {
        mBuyButton.onClick.AddListener(() => mOnBuy(mProductId));
    }

    public void SetItemInfo(string amount, Product product, Action<string> onBuy, Sprite chipsSprite)
    {
        mAmountText.text = amount;
        mChipsImage.sprite = chipsSprite;
        mProductId = product.definition.id;
        mOnBuy = onBuy;
    }
}
