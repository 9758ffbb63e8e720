using UnityEngine;
using UnityEngine.UI;

public class UGUIGame10LocText : MonoBehaviour
{
    /// <summary>
    /// Numeric key that wins over locType whenever it is above zero, so a value of zero or less
    /// makes the label use locType instead.
    /// </summary>
    public int locID;

    public LocKey locType;

    public void SetLocId(int id)
    {
        locID = id;
        Refresh();
    }

    public void SetLocKey(LocKey key)
    {
        // The enum is stored as its integer value, so a key whose value is zero or less has no
        // effect, and lookup falls back to locType.
        locID = (int)key;
        Refresh();
    }

    public void ApplyLocKey(LocKey key)
    {
        locID = (int)key;
        Refresh();
    }

    public void RefreshText()
    {
        string val = string.Empty;
        if (locID > 0)
        {
            val = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)locID);
        }
        else
        {
            val = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }
        if (val != null && val.Length > 0)
        {
            GetComponent<Text>().text = val.Replace("<br>", "\n");
        }
        else
        {
            GetComponent<Text>().text = string.Empty;
        }
    }

    private void Start()
    {
        // The text is fetched on Start and on every OnEnable, so the label is filled on first use
        // and again each time it is re-enabled.
        Refresh();
    }

    public void ApplyLocId(int id)
    {
        locID = id;
        Refresh();
    }

    private void OnRefresh()
    {
        Refresh();
    }

    /// <summary>
    /// Looks up the Text component on every call; if none is attached, setting its text throws.
    /// </summary>
    public void Refresh()
    {
        string val = string.Empty;
        // For example, locID 5 looks up (LocKey)5, while locID 0 uses locType.
        if (locID > 0)
        {
            val = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)locID);
        }
        else
        {
            val = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }
        if (val != null && val.Length > 0)
        {
            // "<br>" markers become real line breaks. A null or empty result blanks the label
            // rather than keeping the old text.
            GetComponent<Text>().text = val.Replace("<br>", "\n");
        }
        else
        {
            GetComponent<Text>().text = string.Empty;
        }
    }

    private void OnLocalize()
    {
        Refresh();
    }

    private void OnEnable()
    {
        Refresh();
    }
}
