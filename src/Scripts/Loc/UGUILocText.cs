/*
 * Puts localized text from LocManager into the UGUI Text on the same GameObject, refreshing on
 * Start, OnEnable, the context menu or an ID setter; "<br>" becomes a newline, and null or empty
 * text clears it.
 */
using UnityEngine;
using UnityEngine.UI;

//UGUI用のテキストにLocManagerから文字列を持ってくる
public class UGUILocText : MonoBehaviour
{
    public int locID;
	public LocKey locType;


    [ContextMenu("UpdateText")]
    public void UpdateText()
    {
        string str = string.Empty;
        // A positive locID wins. SetLocType also writes locID, so locType is read only while locID
        // is zero or below.
        if (0 < locID)
        {
            str = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)locID);
        }
        else
        {
            str = LMMonoSingleton<LocManager>.GetInstance().GetText(locType);
        }
        if ( str != null && 0 < str.Length)
        {
			GetComponent<Text>().text = str.Replace("<br>","\n");
        }
        else
        {
			GetComponent<Text>().text = string.Empty;
        }
    }

    //外部からID指定で使う用
    public void SetLOCID(int locID)
    {
        this.locID = locID;
        UpdateText();
    }

    public void SetLocType(LocKey lt)
    {
        locID = (int)lt;
        UpdateText();
    }

    private void Start()
    {
        UpdateText();
    }

    private void OnEnable()
    {
        UpdateText();
    }
}
