/*
 * Displays one room entry in a room list and reacts to its join and history buttons. SetRoomInfo
 * writes the room's number, name, coin amount and a summary of recent results into the row. It
 * also keeps the game and room ids that the two click handlers later use. Listeners are attached
 * in Start and detached in OnDestroy, which then clears several references. A child image called
 * "Bkg" acts as a frame that callers can switch on or off and query.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class UIRoomFivePageItem : MonoBehaviour
{
	[SerializeField]
	private Text mNoText;

	[SerializeField]
	private Text mNameText;

	[SerializeField]
	private Text mHistoryText;

	[SerializeField]
	private Text mMoneyText;

	[SerializeField]
	private Button mJoinButton;

	[SerializeField]
	private Sprite mBtnRedSprite;

	[SerializeField]
	private Sprite mBtnGraySprite;

	private bool isSDay = true;

	private string[] cardType = new string[]
	{
		"FUL",
		"FUL",
		"4K",
		"STR",
		"5K",
		"ROYAL",
		"HROYAL"
	};

	private int mGameId;

	private int mRoomId;

	private int mCurTextCount;

	public UIRoomFivePage.RoomItemInfo RoomInfo { get; set; }

	private void AddEvent()
	{
		this.mJoinButton.onClick.AddListener(this.OnJoinButtonClick);
		// The text's parent object must have a Button; otherwise GetComponent returns null and
		// AddListener throws.
		this.mHistoryText.transform.parent.GetComponent<Button>().onClick.AddListener(this.OnHistoryButtonClick);
	}

	private void OnJoinButtonClick()
	{
		MonoBehaviour.print("enter room : " + base.name);
		LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
		// Both ids are sent as strings, and both are zero until SetRoomInfo has been called.
		LMMonoSingleton<LobbyManager>.GetInstance().RequestRoom(this.mGameId.ToString(), this.mRoomId.ToString(), -1L);
	}

	private void OnHistoryButtonClick()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
		// The lobby is hidden after the open request whether or not a page came back; the room
		// history loads only when that page has a UIGame30HistoryPage.
		GameObject gameObject = UIManager.OpenUI(UIManager.Game30HistoryUI, false);
		UIRoomFivePage.ShowLobby(false);
		bool flag2 = gameObject != null;
		if (flag2)
		{
			UIGame30HistoryPage component = gameObject.GetComponent<UIGame30HistoryPage>();
			bool flag3 = component != null;
			if (flag3)
			{
				component.ShowHistory(this.mRoomId);
			}
		}
	}

	private void Start()
	{
		this.AddEvent();
	}

	/// <summary>
	/// Font size shrinks in steps as mCurTextCount rises: 20 up to 31, then 18, 16, 15, 14, 12 and
	/// 10 at the upper limits 63, 81, 88, 94, 111 and 191. A count of 100 lands in the 95 to 111
	/// band and gets 12; counts over 191 change nothing.
	/// </summary>
	private void UpdateStartTextFont()
	{
		bool flag = this.mCurTextCount <= 31;
		if (flag)
		{
			this.mHistoryText.fontSize = 20;
		}
		else
		{
			bool flag2 = 31 < this.mCurTextCount && this.mCurTextCount <= 63;
			if (flag2)
			{
				this.mHistoryText.fontSize = 18;
			}
			else
			{
				bool flag3 = 63 < this.mCurTextCount && this.mCurTextCount <= 81;
				if (flag3)
				{
					this.mHistoryText.fontSize = 16;
				}
				else
				{
					bool flag4 = 81 < this.mCurTextCount && this.mCurTextCount <= 88;
					if (flag4)
					{
						this.mHistoryText.fontSize = 15;
					}
					else
					{
						bool flag5 = 88 < this.mCurTextCount && this.mCurTextCount <= 94;
						if (flag5)
						{
							this.mHistoryText.fontSize = 14;
						}
						else
						{
							bool flag6 = 94 < this.mCurTextCount && this.mCurTextCount <= 111;
							if (flag6)
							{
								this.mHistoryText.fontSize = 12;
							}
							else
							{
								bool flag7 = 111 < this.mCurTextCount && this.mCurTextCount <= 191;
								if (flag7)
								{
									this.mHistoryText.fontSize = 10;
								}
							}
						}
					}
				}
			}
		}
	}

	public void SetFrameEnable(bool enable)
	{
		// Throws if there is no direct child named "Bkg", because Transform.Find then returns
		// null.
		this.transform.Find("Bkg").GetComponent<Image>().enabled = enable;
	}

	public void SetFrameTrue(bool a)
	{
		this.transform.Find("Bkg").GetComponent<Image>().enabled = a;
	}

	private void OnDestroy()
	{
		// Listeners are removed first because RemoveEvent still needs mJoinButton.
		this.RemoveEvent();
		this.mNoText = null;
		this.mNameText = null;
		this.mJoinButton = null;
		this.WinTrendArray = null;
	}

	/// <summary>
	/// item.results must be non-null. A null or empty name gives the play label on the red sprite
	/// and a blank name; otherwise the row shows the view label, the gray sprite and the name.
	/// RoomInfo is assigned only after every field is written.
	/// </summary>
	public void SetRoomInfo(int gameid, UIRoomFivePage.RoomItemInfo item)
	{
		this.mCurTextCount = 0;
		this.mGameId = gameid;
		this.mRoomId = item.roomId;
		this.mNoText.text = item.roomId.ToString();
		bool flag = string.IsNullOrEmpty(item.name);
		if (flag)
		{
			this.mJoinButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_PLAY);
			this.mJoinButton.GetComponent<Image>().sprite = this.mBtnRedSprite;
			this.mNameText.text = string.Empty;
		}
		else
		{
			this.mJoinButton.GetComponentInChildren<Text>().text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME6_VIEW);
			this.mJoinButton.GetComponent<Image>().sprite = this.mBtnGraySprite;
			this.mNameText.text = item.name;
		}
		this.mMoneyText.text = NumberFormat.CoinFormat(item.money);
		string str = string.Empty;
		string text = string.Empty;
		string text2 = string.Empty;
		bool flag2 = item.results.Length != 0;
		if (flag2)
		{
			// Entries whose t is 2 are ignored; t of 1 feeds the part after the slash, and all
			// others feed the part before it. The label is cardType[c - 6], so c outside 6 to 12
			// throws, and c of 9 or more is colored red. Example: c = 12 with t = 1 appends a red
			// "HROYAL " after the slash.
			for (int i = 0; i < item.results.Length; i++)
			{
				bool flag3 = item.results[i].t == 2;
				if (!flag3)
				{
					str = this.cardType[item.results[i].c - 6] + " ";
					bool flag4 = item.results[i].t == 1;
					if (flag4)
					{
						bool flag5 = item.results[i].c >= 9;
						if (flag5)
						{
							text2 = text2 + "<color=#FF0000FF>" + str + "</color>";
						}
						else
						{
							text2 += str;
						}
					}
					else
					{
						bool flag6 = item.results[i].c >= 9;
						if (flag6)
						{
							text = text + "<color=#FF0000FF>" + str + "</color>";
						}
						else
						{
							text += str;
						}
					}
				}
			}
		}
		this.mHistoryText.text = text + " / " + text2;
		this.RoomInfo = item;
	}

	private void OnEnable()
	{
	}

	private void RemoveEvent()
	{
		this.mJoinButton.onClick.RemoveListener(this.OnJoinButtonClick);
		this.mHistoryText.transform.parent.GetComponent<Button>().onClick.RemoveListener(this.OnHistoryButtonClick);
	}

	/// <summary>
	/// Counts whole seconds from the epoch built here; neither date is shifted between zones, and
	/// Convert.ToInt64 rounds any fraction.
	/// </summary>
	private static long DateTimeToTimestamp(DateTime time)
	{
		return Convert.ToInt64((time - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds);
	}

	/// <summary>
	/// Moves the epoch into the local zone before adding the seconds, so the result is local time;
	/// LongToDatetime computes the same.
	/// </summary>
	private DateTime TimestampToDateTime(long time_stamp)
	{
		DateTime dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		return dateTime.AddSeconds((double)time_stamp);
	}

	public bool GetFrameEnable()
	{
		return this.transform.Find("Bkg").GetComponent<Image>().enabled;
	}

	private void RegisterEvents()
	{
		this.AddEvent();
	}

	private static long Datetime2Long(DateTime time)
	{
		return Convert.ToInt64((time - new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds);
	}

	public int[] WinTrendArray { get; private set; }

	/// <summary>
	/// num subtracts from time1 the remainder of (time1 + 28800) over 86400. Whichever time is
	/// larger is measured from num, and only a gap above 86400 returns true; equal inputs give
	/// false. Example: time1 = 200000, time2 = 100000 gives num = 144000 and a gap of 56000, so
	/// false.
	/// </summary>
	private bool IsSameDay(int time1, int time2)
	{
		int num = time1 - (time1 + 28800) % 86400;
		bool flag = time1 > time2;
		if (flag)
		{
			bool flag2 = time1 - num > 86400;
			if (flag2)
			{
				return true;
			}
		}
		else
		{
			bool flag3 = time1 < time2;
			if (flag3)
			{
				bool flag4 = time2 - num > 86400;
				if (flag4)
				{
					return true;
				}
			}
		}
		return false;
	}

	private DateTime LongToDatetime(long time_stamp)
	{
		DateTime dateTime = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
		return dateTime.AddSeconds((double)time_stamp);
	}

	public bool IsFrameEnable()
	{
		return this.transform.Find("Bkg").GetComponent<Image>().enabled;
	}
}
