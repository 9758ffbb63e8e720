/*
 * Sets the sibling Text component to a localized string from the LocManager singleton. It runs on
 * Start, on each enable, and whenever a reload method stores a new key. A positive locID is looked
 * up as a LocKey; zero or negative falls back to the locType field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIGame7LocText : MonoBehaviour
{
    public int locID;

    public LocKey locType;

    public void SetLocText()
    {
        string text = string.Empty;
        if (this.locID > 0)
        {
            text = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)this.locID);
        }
        else
        {
            text = LMMonoSingleton<LocManager>.GetInstance().GetText(this.locType);
        }
        // Null or empty results blank the label instead of leaving the old content. "<br>" markers
        // are turned into newlines.
        if (text != null && text.Length > 0)
        {
            base.GetComponent<Text>().text = text.Replace("<br>", "\n");
        }
        else
        {
            base.GetComponent<Text>().text = string.Empty;
        }
    }

    public void reloadLocText(int a)
    {
        this.locID = a;
        this.SetLocText();
    }

    private void Start()
    {
        this.SetLocText();
    }

    private void reloadLocId()
    {
        this.SetLocText();
    }

    private void reloadLocCode()
    {
        this.SetLocText();
    }

    /// <summary>
    /// Re-reads using the current fields. For example, after locType is changed directly while
    /// locID is still 0, this applies the new key.
    /// </summary>
    public void reloadLocType()
    {
        this.SetLocText();
    }

    public void reloadLocId(int id)
    {
        this.locID = id;
        this.SetLocText();
    }

    public void reloadLocText(LocKey a)
    {
        this.locID = (int)a;
        this.SetLocText();
    }

    public void reloadLocType(LocKey lid)
    {
        this.locID = (int)lid;
        this.SetLocText();
    }

    private void OnEnable()
    {
        this.SetLocText();
    }
}
