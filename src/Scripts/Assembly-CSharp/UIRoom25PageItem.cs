/*
 * Displays one row of a room list: SetItemData shows the room number and occupant name and
 * switches the join and view buttons according to whether the room is empty. Either button asks
 * the lobby to enter the stored room. Init must be called to wire the buttons, and OnDestroy
 * unwires them.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIRoom25PageItem : MonoBehaviour
{
	[SerializeField]
	private Text mNoText;

	[SerializeField]
	private Text mNameText;

	[SerializeField]
	private Button mJoinButton;

	[SerializeField]
	private Button mViewButton;

	/// <summary>
	/// Set by SetItemData and read on click, so a click before the first SetItemData requests room
	/// 0 of game 0.
	/// </summary>
	private int mGameId;

	private int mRoomId;

	private int mCurTextCount;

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

	public UIRoom25PageItem()
	{
	}

	public UIRoom25Page.RoomInfo Info { get; set; }

	public int[] indexList { get; private set; }

	public void SetItemData(int gameId, UIRoom25Page.RoomInfo itemData)
	{
		this.mCurTextCount = 0;
		this.mGameId = gameId;
		this.mRoomId = itemData.RoomId;
		this.mNoText.text = itemData.RoomId.ToString();
		// An occupied room shows the image under the join button and disables that Button, leaving
		// the view button to send the request; an empty room reverses this.
		if (!itemData.IsEmpty)
		{
			this.mJoinButton.transform.Find("Image").gameObject.SetActive(true);
			this.mJoinButton.GetComponent<Button>().enabled = false;
			this.mViewButton.gameObject.SetActive(true);
			this.mNameText.text = itemData.Name;
		}
		else
		{
			this.mJoinButton.transform.Find("Image").gameObject.SetActive(false);
			this.mJoinButton.GetComponent<Button>().enabled = true;
			this.mViewButton.gameObject.SetActive(false);
			this.mNameText.text = string.Empty;
		}
		this.Info = itemData;
	}

	internal void Init()
	{
		this.OnAddListener();
	}

	public void SetSelected(bool isSelcted)
	{
		// The row's Image visibility is the only selection state, so GetSelcted reads back exactly
		// this flag.
		base.transform.GetComponent<Image>().enabled = isSelcted;
	}

	public bool GetSelcted()
	{
		return base.transform.GetComponent<Image>().enabled;
	}

	private void OnButtonEnterRoomClick()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
		LMMonoSingleton<LobbyManager>.GetInstance().RequestRoom(this.mGameId.ToString(), this.mRoomId.ToString(), -1L);
	}

	private void OnDestroy()
	{
		this.OnRemoveListener();
		this.mNoText = null;
		this.mNameText = null;
		this.mJoinButton = null;
		this.indexList = null;
	}

	private void OnAddListener()
	{
		this.mJoinButton.onClick.AddListener(new UnityAction(this.OnButtonEnterRoomClick));
		this.mViewButton.onClick.AddListener(new UnityAction(this.OnButtonEnterRoomClick));
	}

	private void OnRemoveListener()
	{
		this.mJoinButton.onClick.RemoveListener(new UnityAction(this.OnButtonEnterRoomClick));
		this.mViewButton.onClick.RemoveListener(new UnityAction(this.OnButtonEnterRoomClick));
	}
}
