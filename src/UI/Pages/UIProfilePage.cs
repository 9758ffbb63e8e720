/*
 * Runs the profile page: it shows the account's head icon and name, lets the player rename, change
 * password and pick a head icon, and sends each change through the lobby manager. Init must run
 * first; it subscribes to account-info updates, fills the icon grid and writes the current name.
 * Each later update comes back through OnAccountInfoChanged, which rereads the login manager's
 * account info and refreshes the name and head image. Button and input listeners follow the enable
 * state, while the account-info subscription lasts from Init until the back button or destruction.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIProfilePage : MonoBehaviour
{
	[SerializeField] private Button mBackButton;

	[SerializeField] private Button mEditButton;

	[SerializeField] private Button mSubmitButton;

	[SerializeField] private InputField mOldPasswordInputField;

	[SerializeField] private InputField mNewPasswordInputField;

	[SerializeField] private InputField mConfirmPasswordInputField;

	[SerializeField] private Image mHeadImage;

	[SerializeField] private Text mNameText;

	[SerializeField] private GameObject mRootObject;

	[SerializeField] private GameObject mHeadItemPrefab;

	[SerializeField] private InputField mNameInputField;

	/// <summary>
	/// Removes exactly the listeners OnEnable adds, so disabling and re-enabling the page never
	/// stacks duplicate handlers.
	/// </summary>
	private void OnDisable()
	{
		mBackButton.onClick.RemoveListener(OnBackButtonClick);
		mEditButton.onClick.RemoveListener(OnEditButtonClick);
		mSubmitButton.onClick.RemoveListener(OnSubmitButtonClick);
		mNameInputField.onEndEdit.RemoveListener(OnNameEndEdit);
	}

	private void OnEnable()
	{
		mBackButton.onClick.AddListener(OnBackButtonClick);
		mEditButton.onClick.AddListener(OnEditButtonClick);
		mSubmitButton.onClick.AddListener(OnSubmitButtonClick);
		mNameInputField.onEndEdit.AddListener(OnNameEndEdit);
	}

	/// <summary>
	/// Unlocks the name field for typing; OnNameEndEdit locks it again when editing ends.
	/// </summary>
	private void OnEditButtonClick()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
		Debug.Log("编辑用户名");
		mNameInputField.interactable = true;
		mNameInputField.readOnly = false;
	}

	/// <summary>
	/// Locks the field before sending, and sends the field's current text rather than the callback
	/// argument.
	/// </summary>
	private void OnNameEndEdit(string text)
	{
		mNameInputField.interactable = false;
		mNameInputField.readOnly = true;
		LMMonoSingleton<LobbyManager>.GetInstance().RequestChangeName(mNameInputField.text);
	}

	/// <summary>
	/// Rereads account info from the login manager instead of using the event payload. An empty or
	/// null icon string means head 0; any other value goes through int.Parse, so a non-numeric icon
	/// throws FormatException. For example, icon "3" shows head sprite 3.
	/// </summary>
	private void OnAccountInfoChanged(int eventId, object data)
	{
		int headIndex = 0;
		ClientProto.AccountBaseInfo accountInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		if (accountInfo != null)
		{
			string icon = accountInfo.icon;
			if (icon == null || (icon != null && icon.Length == 0))
			{
				headIndex = 0;
			}
			else
			{
				headIndex = int.Parse(icon);
			}
			mNameInputField.text = accountInfo.name;
		}
		Sprite headSprite = UIUtility.GetHeadSprite(headIndex);
		if (headSprite != null && mHeadImage != null)
		{
			mHeadImage.sprite = headSprite;
		}
	}

	/// <summary>
	/// Checks in order that old, new and confirm are non-empty, then that confirm equals new; the
	/// first failing check picks the tip text. Only a full pass sends the request, and it returns
	/// before any tip is shown.
	/// </summary>
	private void OnSubmitButtonClick()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
		Debug.Log("提交密码修改");
		string tips = string.Empty;
		if (mOldPasswordInputField.text != null && mOldPasswordInputField.text.Length > 0)
		{
			if (mNewPasswordInputField.text != null && mNewPasswordInputField.text.Length > 0)
			{
				if (mConfirmPasswordInputField.text != null && mConfirmPasswordInputField.text.Length > 0)
				{
					if (mConfirmPasswordInputField.text.Equals(mNewPasswordInputField.text))
					{
						LMMonoSingleton<LobbyManager>.GetInstance().RequestChangePassword(mOldPasswordInputField.text, mNewPasswordInputField.text);
						return;
					}
					tips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_PROFILE_CHECK_OLD_AND_NEW);
				}
				else
				{
					tips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_PROFILE_CHECK_CONFIRMPASS);
				}
			}
			else
			{
				tips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_PROFILE_CHECK_NEWPASS);
			}
		}
		else
		{
			tips = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_PROFILE_CHECK_OLDPASS);
		}
		// One tip page with a 1f duration reports whichever check failed.
		GameObject tipsObject = UIManager.OpenUI(UIManager.GetTipsUI(), false);
		if (tipsObject != null)
		{
			UITipsPage tipsPage = tipsObject.GetComponent<UITipsPage>();
			if (tipsPage != null)
			{
				tipsPage.OpenTipsPage(tips, 1f);
			}
		}
	}

	/// <summary>
	/// Clears the mark on every child first, so exactly one item stays selected. This relies on
	/// every child under the root carrying a UIProfilePageItem.
	/// </summary>
	private void OnHeadItemSelected(UIProfilePageItem item)
	{
		for (int i = 0; i < mRootObject.transform.childCount; i++)
		{
			mRootObject.transform.GetChild(i).GetComponent<UIProfilePageItem>().SetUnselected();
		}
		item.SetSelected();
		// The id goes out as a decimal string, the same form OnAccountInfoChanged parses back;
		// item 5 is sent as "5".
		LMMonoSingleton<LobbyManager>.GetInstance().RequestChangeHeadIcon(item.GetID().ToString());
	}

	private void Start() { }

	/// <summary>
	/// Each call adds another event subscription and another full set of head items, so it belongs
	/// once per page instance.
	/// </summary>
	public void Init()
	{
		LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.UpdateAccountInfo, OnAccountInfoChanged);
		InitHeadItems();
		ClientProto.AccountBaseInfo accountInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		if (accountInfo != null)
		{
			mNameInputField.text = accountInfo.name;
		}
	}

	private void OnBackButtonClick()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
		Debug.Log("关闭用户详情");
		// GetInstanceWithoutCreate keeps a closing page from creating the notifier just to
		// unsubscribe.
		if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
		{
			LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEvent(EventType.UpdateAccountInfo, OnAccountInfoChanged);
		}
		UIManager.CloseUI(UIManager.ProfileUI);
	}

	/// <summary>
	/// Builds one item per sprite in GetHeadSprites, with the array index as the item id, and marks
	/// the item whose index matches the parsed icon.
	/// </summary>
	private void InitHeadItems()
	{
		int headIndex = 0;
		ClientProto.AccountBaseInfo accountInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
		if (accountInfo != null)
		{
			string icon = accountInfo.icon;
			if (icon == null || (icon != null && icon.Length == 0))
			{
				headIndex = 0;
			}
			else
			{
				headIndex = int.Parse(icon);
			}
		}
		Sprite headSprite = UIUtility.GetHeadSprite(headIndex);
		if (headSprite != null)
		{
			mHeadImage.sprite = headSprite;
		}
		Debug.Log(string.Concat("MyHead:", headSprite, ":", mHeadImage.sprite));
		Debug.Log(string.Concat("MyheadTexure:", mHeadImage.sprite.texture));
		Debug.Log("MyheadTexure2:" + mHeadImage.sprite.texture.name);
		Sprite[] headSprites = UIUtility.GetHeadSprites();
		for (int i = 0; i < headSprites.Length; i++)
		{
			GameObject itemObject = Instantiate(mHeadItemPrefab);
			if (itemObject != null)
			{
				itemObject.SetActive(true);
				itemObject.transform.SetParent(mRootObject.transform);
				// Scale and position are reset after SetParent so each item sits at unit scale at
				// the grid origin.
				itemObject.transform.localScale = new Vector3(1f, 1f, 1f);
				itemObject.transform.localPosition = Vector3.zero;
				UIProfilePageItem item = itemObject.GetComponent<UIProfilePageItem>();
				if (item != null)
				{
					item.SetData(headSprites[i], i, new UIProfilePageItem.HeadItemHandler(OnHeadItemSelected));
					if (headIndex == i)
					{
						item.SetSelected();
					}
					else
					{
						item.SetUnselected();
					}
				}
			}
		}
	}

	/// <summary>
	/// Unsubscribes here too, because the page can be destroyed without the back button being
	/// pressed.
	/// </summary>
	private void OnDestroy()
	{
		if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
		{
			LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEvent(EventType.UpdateAccountInfo, OnAccountInfoChanged);
		}
		mBackButton = null;
		mEditButton = null;
		mSubmitButton = null;
		mOldPasswordInputField = null;
		mNewPasswordInputField = null;
		mConfirmPasswordInputField = null;
		mRootObject = null;
		mHeadItemPrefab = null;
		mHeadImage = null;
		mNameText = null;
		mNameInputField = null;
	}
}
