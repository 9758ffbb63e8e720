/*
 * Shows one selectable language row. InitItemData stores the language tag and a click callback and
 * displays the language description. Clicking the row calls that callback with this item, so the
 * owner can read getLanguageTag and update the selection. SetItemSelected shows the mark image and
 * white text when selected, and hides the mark and uses black text when not.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置语言 Item
/// </summary>
public class UISettingPageItem : MonoBehaviour
{
    #region inspector
    [SerializeField]
    private Button mItemButton;
    [SerializeField]
    private Text mLanguageText;
    [SerializeField]
    private Image mMarkImage;
    #endregion
    
    /// <summary>
    /// 点击事件
    /// </summary>
    public OnItemEvent onItemEvent;
    /// <summary>
    /// Stays empty until InitItemData copies mLanguage from the localization item.
    /// </summary>
    private string mLanguageTag =  string.Empty;

    private void OnDestroy()
    {
        onItemEvent = null;
        mItemButton = null;
        mLanguageText = null;
        mMarkImage = null;
    }
    /// <summary>
    /// 启动
    /// </summary>
    private void Start()
    {
        
    }
    
    /// <summary>
    /// 设置 selected 状态
    /// </summary>
    /// <param name="isSelected"></param>
    public void SetItemSelected(bool isSelected)
    {
        // The mark's visibility follows isSelected directly, and the text color is switched to
        // match.
        mMarkImage.gameObject.SetActive(isSelected);
        if (isSelected)
        {
            mLanguageText.color = Color.white;
        }
        else
        {
            mLanguageText.color = Color.black;
        }
    }
    
    /// <summary>
    /// 初始化Item
    /// </summary>
    /// <param name="localizationItem"></param>
    /// <param name="itemEvent"></param>
    public void InitItemData(LocalizationItem localizationItem, OnItemEvent itemEvent)
    {
        mLanguageTag = localizationItem.mLanguage;
        // Replaces any earlier callback, so each row calls back to at most one handler.
        onItemEvent = itemEvent;
        mLanguageText.text = localizationItem.mLanguageDes;
    }

    /// <summary>
    /// 点击按钮
    /// </summary>
    private void OnClickItemButton()
    {
        // Before InitItemData runs, or after OnDestroy clears the callback, clicks do nothing.
        if (onItemEvent != null)
        {
            onItemEvent(this);
        }
    }

    public string getLanguageTag()
    {
        return this.mLanguageTag;
    }
    
    private void OnDisable()
    {
        mItemButton.onClick.RemoveListener(OnClickItemButton);
    }
    
    private void OnEnable()
    {
        mItemButton.onClick.AddListener(OnClickItemButton);
    }
    
    /// <summary>
    /// The callback receives the clicked row itself rather than its tag.
    /// </summary>
    public delegate void OnItemEvent(UISettingPageItem uiSettingPageItem);
}
