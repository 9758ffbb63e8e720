/*
 * Fills the Text component on the same GameObject with a string from the LocManager singleton. It
 * does this on Start, on every enable, and whenever a caller stores a new key through one of the
 * reload methods. A positive locID is looked up as a LocKey; otherwise the locType field is used.
 */
using UnityEngine;
using UnityEngine.UI;

public class UGUIGame14LocText : MonoBehaviour
{
    // 本地端語系檔文字ID
    public int locID;

    // 設定語言文字
    public LocKey locType;

    public void reloadLocId(int id)
    {
        locID = id;
        SetLocText();
    }

    // 打開時自動設定本地化文字
    private void OnEnable()
    {
        SetLocText();
    }

    private void reloadLocCode()
    {
        SetLocText();
    }

    public void reloadLocText(int a)
    {
        locID = a;
        SetLocText();
    }

    public void reloadLocText(LocKey a)
    {
        // The key is stored as its int value, so a LocKey whose number is 0 or negative is not
        // used: SetLocText falls back to locType instead.
        locID = (int)a;
        SetLocText();
    }

    private void reloadLocId()
    {
        SetLocText();
    }

    private void Start()
    {
        SetLocText();
    }

    // 設定語系文字
    public void reloadLocType()
    {
        string text = string.Empty;
        if (locID > 0)
        {
            text = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)locID);
        }
        else
        {
            text = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }
        if (text != null && text.Length > 0)
        {
            GetComponent<Text>().text = text.Replace("<br>", "\n");
            return;
        }
        GetComponent<Text>().text = string.Empty;
    }

    public void reloadLocType(LocKey lid)
    {
        locID = (int)lid;
        SetLocText();
    }

    public void SetLocText()
    {
        string text = string.Empty;
        if (locID > 0)
        {
            text = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)locID);
        }
        else
        {
            text = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }
        // A null or empty lookup blanks the label rather than keeping the previous text. Each
        // "<br>" marker in the string becomes a newline.
        if (text != null && text.Length > 0)
        {
            GetComponent<Text>().text = text.Replace("<br>", "\n");
            return;
        }
        GetComponent<Text>().text = string.Empty;
    }
}
