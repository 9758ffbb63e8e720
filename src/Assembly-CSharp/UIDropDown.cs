/*
 * A dropdown control in which clicking the main button, its image button or the hide overlay
 * toggles a list view. The list is rebuilt from valueLists each time it opens, with one item per
 * string stacked 32 units apart. Choosing an item copies its label into mCurText, raises
 * onValueChange with that text, closes the list, and then raises onItemEvent with the index of the
 * first matching entry. Button listeners are attached in OnEnable and detached in OnDisable, so
 * the control responds only while enabled. Static helpers resolve a language code from saved
 * preferences or the system language and map it to a GoogleFontLanguageType.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIDropDown : MonoBehaviour
{
	public delegate void OnItemEvent(int aiValue);

	public delegate void OnValueChange(string val);

	/// <summary>
	/// Height of one list row; with three values the opened list becomes 96 tall.
	/// </summary>
	private const int mItemHeight = 32;

	/// <summary>
	/// Height given to the list view when valueLists is empty, so an empty list still shows a thin
	/// strip.
	/// </summary>
	private const int mListViewEmptyHeight = 8;

	[SerializeField]
	private Button mDropDownBtn;

	[SerializeField]
	private Button mDropDownImgBtn;

	[SerializeField]
	private GameObject mListViewGo;

	[SerializeField]
	private GameObject mItemPrefab;

	[SerializeField]
	public Text mCurText;

	[SerializeField]
	private Button hideImageBtn;

	/// <summary>
	/// Row labels, also used to map the chosen text back to an index, so duplicate strings always
	/// resolve to their first position.
	/// </summary>
	[SerializeField]
	private List<string> valueLists;

	public OnItemEvent onItemEvent;

	public OnValueChange onValueChange;

    /// <summary>
    /// The overlay is shown first so that a click outside the rows reaches onDropDownBtnClick and
    /// closes the list.
    /// </summary>
    private void ShowDropDownList()
    {
        hideImageBtn.gameObject.SetActive(true);
        if (valueLists.Count == 0)
        {
            mListViewGo.GetComponent<RectTransform>().sizeDelta = new Vector2(mListViewGo.GetComponent<RectTransform>().sizeDelta.x, 8f);
        }
        else
        {
            for (int i = 0; i < valueLists.Count; i++)
            {
                Transform transform = UnityEngine.Object.Instantiate(mItemPrefab, mListViewGo.transform).transform;
                // Rows go downward from the top: the third value (i = 2) sits at y = -64.
                transform.localPosition = new Vector3(0f, 32 * i * -1, 0f);
                SetDropDownItemEvent(transform, i);
            }
            mListViewGo.GetComponent<RectTransform>().sizeDelta = new Vector2(mListViewGo.GetComponent<RectTransform>().sizeDelta.x, 32 * valueLists.Count);
        }
        mListViewGo.SetActive(true);
    }

    // UnityEngine.MonoBehaviour
    private void OnDisable()
    {
        mDropDownBtn.onClick.RemoveListener(onDropDownBtnClick);
        mDropDownImgBtn.onClick.RemoveListener(onDropDownBtnClick);
        hideImageBtn.onClick.RemoveListener(onDropDownBtnClick);
    }

    // UnityEngine.MonoBehaviour
    private void Awake()
    {
    }

    public static GoogleFontLanguageType GetSelectLanguage()
    {
        string text = getNowLanguageStr();
        // Any code other than "EN" and "TH" falls back to enLanguage_IN.
        GoogleFontLanguageType result = GoogleFontLanguageType.enLanguage_IN;
        switch (text)
        {
            case "EN":
                result = GoogleFontLanguageType.enLanguage_EN;
                break;
            case "TH":
                result = GoogleFontLanguageType.enLanguage_TH;
                break;
            case "IN":
                result = GoogleFontLanguageType.enLanguage_IN;
                break;
        }
        return result;
    }

    public static GoogleFontLanguageType GetNowLanguage()
    {
        string text = getNowLanguageStr();
        GoogleFontLanguageType result = GoogleFontLanguageType.enLanguage_IN;
        switch (text)
        {
            case "EN":
                result = GoogleFontLanguageType.enLanguage_EN;
                break;
            case "TH":
                result = GoogleFontLanguageType.enLanguage_TH;
                break;
            case "IN":
                result = GoogleFontLanguageType.enLanguage_IN;
                break;
        }
        return result;
    }

    /// <summary>
    /// The list view's activeSelf is the only open/closed state, so one handler serves all three
    /// buttons.
    /// </summary>
    private void onDropDownBtnClick()
    {
        if (mListViewGo.activeSelf)
        {
            HideDropDownList();
        }
        else
        {
            ShowDropDownList();
        }
    }

    private void onDropDownItemClickEvent(GameObject aBagItem)
    {
        // The label is read back from the row's "Item_Text" child, so the item prefab must contain
        // a child with that name.
        mCurText.text = aBagItem.transform.Find("Item_Text").GetComponent<Text>().text;
        if (onValueChange != null)
        {
            onValueChange(mCurText.text);
        }
        // The list is hidden before onItemEvent runs, so that handler sees the dropdown already
        // closed.
        HideDropDownList();
        if (onItemEvent == null)
        {
            return;
        }
        for (int i = 0; i < valueLists.Count; i++)
        {
            if (mCurText.text == valueLists[i])
            {
                onItemEvent(i);
                return;
            }
        }
    }

    /// <summary>
    /// A null list is created on demand, and the first value added while the caption is empty
    /// becomes the shown selection.
    /// </summary>
    public void addValue(string v)
    {
        if (valueLists == null)
        {
            valueLists = new List<string>();
        }
        if (valueLists != null)
        {
            valueLists.Add(v);
        }
        if (mCurText.text == string.Empty)
        {
            mCurText.text = v;
        }
    }

    /// <summary>
    /// Blanks the caption as well, so the next added value becomes the displayed selection again.
    /// </summary>
    public void clearValueList()
    {
        if (valueLists == null)
        {
            valueLists = new List<string>();
        }
        valueLists.Clear();
        mCurText.text = string.Empty;
    }

    private void SetDropDownItemEvent(Transform aBagItem, int objIndex)
    {
        // The prefab must have an "Item_Checkmark" child with an Image; only the row whose text
        // equals the caption shows it.
        Image dropDownItemIcon = aBagItem.Find("Item_Checkmark").GetComponent<Image>();
        aBagItem.GetComponentInChildren<Text>().text = valueLists[objIndex];
        if (valueLists[objIndex] == mCurText.text)
        {
            dropDownItemIcon.enabled = true;
        }
        else
        {
            dropDownItemIcon.enabled = false;
        }
        // The lambda captures this row's transform, so each click reports its own row.
        aBagItem.GetComponent<Button>().onClick.AddListener(delegate
        {
            onDropDownItemClickEvent(aBagItem.gameObject);
        });
        // Names the row by its index, for example "2".
        aBagItem.name = objIndex + string.Empty;
        aBagItem.gameObject.SetActive(true);
    }

    private void OnDestroy()
    {
        mDropDownBtn = null;
        mDropDownImgBtn = null;
        mListViewGo = null;
        mItemPrefab = null;
        mCurText = null;
        hideImageBtn = null;
    }

    /// <summary>
    /// Hides the overlay on enable so it only appears while the list is open.
    /// </summary>
    private void OnEnable()
    {
        mDropDownBtn.onClick.AddListener(onDropDownBtnClick);
        mDropDownImgBtn.onClick.AddListener(onDropDownBtnClick);
        hideImageBtn.onClick.AddListener(onDropDownBtnClick);
        hideImageBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Destroy is deferred to the end of the frame, so childCount and GetChild(i) stay stable and
    /// the loop visits every row.
    /// </summary>
    private void HideDropDownList()
    {
        hideImageBtn.gameObject.SetActive(false);
        for (int i = 0; i < mListViewGo.transform.childCount; i++)
        {
            int index = i;
            mListViewGo.transform.GetChild(i).GetComponent<Button>().onClick.RemoveListener(delegate
            {
                onDropDownItemClickEvent(mListViewGo.transform.GetChild(index).gameObject);
            });
            UnityEngine.Object.Destroy(mListViewGo.transform.GetChild(i).gameObject);
        }
        mListViewGo.SetActive(false);
    }

    public void appendValue(string v)
    {
        if (valueLists == null)
        {
            valueLists = new List<string>();
        }
        if (valueLists != null)
        {
            valueLists.Add(v);
        }
        if (mCurText.text == string.Empty)
        {
            mCurText.text = v;
        }
    }

    public static string getNowLanguageStr()
    {
        // A saved preference wins; otherwise Indonesian gives "IN", Thai gives "TH", and any other
        // system language gives "EN".
        string result = PlayerPrefs.GetString(PrefsTag.StringPrefs.Language, string.Empty);
        if (string.IsNullOrEmpty(result))
        {
            result = ((Application.systemLanguage == SystemLanguage.Indonesian) ? "IN" : ((Application.systemLanguage != SystemLanguage.Thai) ? "EN" : "TH"));
        }
        return result;
    }

    /// <summary>
    /// Same effect as clearValueList: empties the values and blanks the caption.
    /// </summary>
    public void resetValueList()
    {
        if (valueLists == null)
        {
            valueLists = new List<string>();
        }
        valueLists.Clear();
        mCurText.text = string.Empty;
    }

    public static string getSavedLanguageStr()
    {
        // Same lookup and fallback order as getNowLanguageStr.
        string result = PlayerPrefs.GetString(PrefsTag.StringPrefs.Language, string.Empty);
        if (string.IsNullOrEmpty(result))
        {
            result = ((Application.systemLanguage == SystemLanguage.Indonesian) ? "IN" : ((Application.systemLanguage != SystemLanguage.Thai) ? "EN" : "TH"));
        }
        return result;
    }
}
