/*
 * Sets this object's Text to a localized string on Start, on each enable and whenever the id
 * changes; a positive locID wins over locType, and "<br>" becomes a newline.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UGUIGame30LocText : MonoBehaviour
{
	public int locID;

	public LocKey locType;

	private void Start()
	{
		this.RefreshText();
	}

	private void OnEnable()
	{
		this.RefreshText();
	}

	public void SetLocID(int id)
	{
		this.locID = id;
		this.RefreshText();
	}

	public void SetLocType(LocKey type)
	{
		// Stores the key in locID, leaving locType unchanged.
		this.locID = (int)type;
		this.RefreshText();
	}

	public void RefreshText()
	{
		string text = string.Empty;
		bool flag = this.locID > 0;
		if (flag)
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)this.locID);
		}
		else
		{
			text = LMMonoSingleton<LocManager>.GetInstance().GetText(this.locType);
		}
		bool flag2 = text != null && text.Length > 0;
		if (flag2)
		{
			base.GetComponent<Text>().text = text.Replace("<br>", "\n");
		}
		else
		{
			base.GetComponent<Text>().text = string.Empty;
		}
	}
}
