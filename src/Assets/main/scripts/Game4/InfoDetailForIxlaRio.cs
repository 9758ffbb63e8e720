/*
 * Shows a player's profile panel: it fills the head icon, name and chip figures from a room
 * member, then slides the panel into view with DOTween. Closing slides the panel back out and only
 * then closes the profile page prefab. The slide axis comes from the GameObject's name: a name
 * ending in "v" (any case) moves along Y, any other name along X. Clicks on the close button and
 * on the mask both go through HideInfo.
 */
using DG.Tweening;
using LMGame;
using IxlaRio;
using UnityEngine;
using UnityEngine.UI;

public class InfoDetailForIxlaRio : MonoBehaviour
{
	[SerializeField]
	private Image mRootImage;

	[SerializeField]
	private Button mCloseButton;

	[SerializeField]
	private Button mCloseMask;

	[SerializeField]
	private Image mHeadIconImage;

	[SerializeField]
	private Text mNameText;

	[SerializeField]
	private Text mChips;

	[SerializeField]
	private Text mChipsAll;

	public void ShowInfo(ClientProto.RoomMember member)
	{
		int num = 0;
		// A null or empty icon string gives head index 0; any other text goes through int.Parse,
		// which throws on non-numeric input.
		num = ((member.icon != null && (member.icon == null || member.icon.Length != 0)) ? int.Parse(member.icon) : 0);
		mHeadIconImage.sprite = UIUtility.GetHeadSprite(num);
		// The total-money line is shown only when this member is the logged-in account.
		if (member.id == LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().id)
		{
			mChipsAll.gameObject.SetActive(true);
			// Shows the account coin minus this member's jetton, e.g. coin 5000 and jetton 1200
			// display as CoinFormat(3800).
			mChipsAll.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_PROFILE_ALLMONEY_PRE) + NumberFormat.CoinFormat(LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo().coin - member.jetton);
		}
		else
		{
			mChipsAll.gameObject.SetActive(false);
		}
		mChips.text = NumberFormat.CoinFormat(member.jetton);
		mNameText.text = member.name;
		if (base.gameObject.name.ToLower().EndsWith("v"))
		{
			// Slides to anchored position 0 on the chosen axis, after a 0.1 s delay and over 0.4
			// s; the completion callback does nothing.
			mRootImage.rectTransform.DOAnchorPosY(0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad)
				.OnComplete(delegate
				{
				});
		}
		else
		{
			mRootImage.rectTransform.DOAnchorPosX(0f, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad)
				.OnComplete(delegate
				{
				});
		}
	}

	public void HideInfo()
	{
		// The panel's own size is the distance it moves out: along X it moves by its width, along
		// Y down by its height.
		float x = mRootImage.rectTransform.sizeDelta.x;
		float y = mRootImage.rectTransform.sizeDelta.y;
		if (base.gameObject.name.ToLower().EndsWith("v"))
		{
			mRootImage.rectTransform.DOAnchorPosY(0f - y, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad)
				.OnComplete(delegate
				{
					// The page closes only after the slide ends, so the exit animation can be
					// seen.
					UGUIHelper.Close(LMMonoSingleton<UGUIHelper>.GetInstance().IxlaRioProfilePagePrefab);
				});
		}
		else
		{
			mRootImage.rectTransform.DOAnchorPosX(x, 0.4f).SetDelay(0.1f).SetEase(Ease.OutQuad)
				.OnComplete(delegate
				{
					UGUIHelper.Close(LMMonoSingleton<UGUIHelper>.GetInstance().IxlaRioProfilePagePrefab);
				});
		}
	}

	private void OnClickCloseButton()
	{
		LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
		HideInfo();
	}

	private void OnEnable()
	{
		// Listeners are added on each enable and removed on disable, so repeated enable cycles
		// never stack duplicate handlers.
		mCloseMask.onClick.AddListener(OnClickCloseButton);
		mCloseButton.onClick.AddListener(OnClickCloseButton);
	}

	private void OnDisable()
	{
		mCloseMask.onClick.RemoveListener(OnClickCloseButton);
		mCloseButton.onClick.RemoveListener(OnClickCloseButton);
	}

	private void OnDestroy()
	{
		mCloseMask = null;
		mRootImage = null;
		mCloseButton = null;
		mHeadIconImage = null;
		mNameText = null;
		mChips = null;
	}
}
