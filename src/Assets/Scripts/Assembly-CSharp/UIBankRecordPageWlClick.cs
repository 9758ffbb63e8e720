/*
 * Turns a click on a record row into a bank-records request. It reads the sibling "time" label,
 * keeps the text before the first space, and asks LobbyManager for records with a code chosen by
 * the record source. The source should be set through Init or SetRecordSource before clicks;
 * otherwise it keeps its default, Lobby.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System;

internal sealed class UIBankRecordPageWlClick : MonoBehaviour, IPointerClickHandler
{

	internal void SetRecordSource(UIBankRecordPageWlClick.RecordSource source)
	{
		this.recordSource = source;
	}

	internal void Init(UIBankRecordPageWlClick.RecordSource source)
	{
		this.recordSource = source;
	}

	/// <summary>
	/// Runs the same steps as OnPointerClick when called directly.
	/// </summary>
	public void HandleClick(PointerEventData eventData)
	{
		if (eventData.pointerEnter != null)
		{
			string text = base.gameObject.transform.parent.Find("time").GetComponent<Text>().text;
			LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
			// For example, "abc def" becomes "abc"; text with no space is kept whole.
			text = text.Split(new char[]
			{
				' '
			})[0];
			// Any other source value sends no request, though the click sound has already played.
			switch (this.recordSource)
			{
			case UIBankRecordPageWlClick.RecordSource.Lobby:
				LMMonoSingleton<LobbyManager>.GetInstance().RequestBankRecords(67, text, 1);
				break;
			case UIBankRecordPageWlClick.RecordSource.NumberGame:
				Debug.Log("cur is number game 。。。。 ");
				LMMonoSingleton<LobbyManager>.GetInstance().RequestBankRecords(88, text, 1);
				break;
			}
		}
	}

	private UIBankRecordPageWlClick.RecordSource recordSource;

	internal enum RecordSource
	{
		Lobby,
		NumberGame
	}

	/// <summary>
	/// The event system calls this on a click over this object.
	/// </summary>
	public void OnPointerClick(PointerEventData eventData)
	{
		if (eventData.pointerEnter != null)
		{
			string text = base.gameObject.transform.parent.Find("time").GetComponent<Text>().text;
			LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
			text = text.Split(new char[]
			{
				' '
			})[0];
			switch (this.recordSource)
			{
			case UIBankRecordPageWlClick.RecordSource.Lobby:
				LMMonoSingleton<LobbyManager>.GetInstance().RequestBankRecords(67, text, 1);
				break;
			case UIBankRecordPageWlClick.RecordSource.NumberGame:
				Debug.Log("cur is number game 。。。。 ");
				LMMonoSingleton<LobbyManager>.GetInstance().RequestBankRecords(88, text, 1);
				break;
			}
		}
	}
}
