/*
 * Draws one head-icon cell in the profile page's grid. SetData stores the sprite, the id and a
 * callback; a click plays the button sound and passes the cell itself to that callback.
 * SetSelected and SetUnselected swap which images are visible, and the owner decides when each is
 * called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class UIProfilePageItem : MonoBehaviour
{
	[SerializeField] private Button mHeadItemButton;

	[SerializeField] private Image mIconImage;

	[SerializeField] private Image mIconMaskImage;

	[SerializeField] private Image mMarkImage;

	/// <summary>
	/// Null until SetData runs; a click before then only plays the sound.
	/// </summary>
	public HeadItemHandler onHeadItemEvent;

	private int mID;

	public void SetData(Sprite icon, int id, HeadItemHandler handler)
	{
		onHeadItemEvent = handler;
		mID = id;
		mIconImage.sprite = icon;
		mIconMaskImage.sprite = icon;
	}

	private void OnDestroy()
	{
		mHeadItemButton = null;
		mIconImage = null;
		mIconMaskImage = null;
		mMarkImage = null;
		onHeadItemEvent = null;
	}

	private void Start() { }

	public int GetID()
	{
		return mID;
	}

	private void OnDisable()
	{
		mHeadItemButton.onClick.RemoveListener(OnHeadItemButtonClick);
	}

	/// <summary>
	/// Shows the plain icon and hides the masked copy and the mark.
	/// </summary>
	public void SetUnselected()
	{
		mIconImage.gameObject.SetActive(true);
		mIconMaskImage.gameObject.SetActive(false);
		mMarkImage.gameObject.SetActive(false);
	}

	public void SetSelected()
	{
		mIconImage.gameObject.SetActive(false);
		mIconMaskImage.gameObject.SetActive(true);
		mMarkImage.gameObject.SetActive(true);
	}

	private void OnHeadItemButtonClick()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
		if (onHeadItemEvent != null)
		{
			onHeadItemEvent.Invoke(this);
		}
	}

	private void OnEnable()
	{
		mHeadItemButton.onClick.AddListener(OnHeadItemButtonClick);
	}

	/// <summary>
	/// Receives the clicked cell so the owner can read its id with GetID.
	/// </summary>
	public delegate void HeadItemHandler(UIProfilePageItem item);
}
