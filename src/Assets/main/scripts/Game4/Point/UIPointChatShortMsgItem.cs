/*
 * Quick-message cell for the chat page. SetData turns the item's localization ID into text and
 * shows it, and a click passes that displayed text, not the ID, to the parent page.
 */
using LMGame;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
	public class UIPointChatShortMsgItem : MonoBehaviour
	{
		[SerializeField]
		private Text mItemText;

		[SerializeField]
		private Button mItemButton;

		private ChatCommonItem mChatCommonItem;

		public UIPointChatPage mFather;

		public void SetData(ChatCommonItem itemData)
		{
			mChatCommonItem = itemData;
			string text = LMMonoSingleton<LocManager>.GetInstance().GetText((LocKey)mChatCommonItem.mLocID);
			mItemText.text = text;
		}

		private void OnClickItem()
		{
			// Clicks that come before SetData, or with no parent assigned, are ignored.
			if (mChatCommonItem != null && mFather != null)
			{
				mFather.OnShorMsgClick(base.gameObject, mItemText.text);
			}
		}

		private void OnEnable()
		{
			mItemButton.onClick.AddListener(OnClickItem);
		}

		private void OnDisable()
		{
			mItemButton.onClick.RemoveListener(OnClickItem);
		}
	}
}
