using UnityEngine;
using UnityEngine.UI;

public class UGUIGame10LocText : MonoBehaviour
{
    public int locID;

    public d locType;

    public void SetLocId(int id)
    {
        locID = id;
        Refresh();
    }

    public void SetLocKey(d key)
    {
        locID = (int)key;
        Refresh();
    }

    public void ApplyLocKey(d key)
    {
        locID = (int)key;
        Refresh();
    }

    public void RefreshText()
    {
        string val = string.Empty;
        if (locID > 0)
        {
            val = LMMonoSingleton<LocManager>.GetInstance().buc((d)locID);
        }
        else
        {
            val = LMMonoSingleton<LocManager>.GetInstance().buc(locType);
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

    public void Refresh()
    {
        string val = string.Empty;
        if (locID > 0)
        {
            val = LMMonoSingleton<LocManager>.GetInstance().buc((d)locID);
        }
        else
        {
            val = LMMonoSingleton<LocManager>.GetInstance().buc(locType);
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

    private void OnLocalize()
    {
        Refresh();
    }

    private void OnEnable()
    {
        Refresh();
    }
}
