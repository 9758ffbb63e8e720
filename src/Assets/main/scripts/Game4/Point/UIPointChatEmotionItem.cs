/*
 * Emoji cell for the chat page. SetData finds the sprite whose name matches the item's emoji name
 * and shows it. A click reports that name, with this cell's GameObject, to the parent page.
 */
using System.Collections.Generic;
using LMGame;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
	public class UIPointChatEmotionItem : MonoBehaviour
	{
		[SerializeField]
		private Image mIconImage;

		[SerializeField]
		private Button mItemButton;

		public UIPointChatPage mFather;

		private List<Sprite> mEmotionLists = new List<Sprite>();

		private string mSpriteName;

		private void OnClickItem()
		{
			if (mFather != null)
			{
				mFather.OnEmotionItemClick(base.gameObject, mSpriteName);
			}
		}

		private void OnEnable()
		{
			mItemButton.onClick.AddListener(OnClickItem);
		}

		public void SetData(ChatEmojItem itemData, Sprite[] emotionSpriteGroup)
		{
			string emojName = itemData.mEmojName;
			Sprite sprite = null;
			// Linear scan; the first sprite with a matching name wins.
			for (int i = 0; i < emotionSpriteGroup.Length; i++)
			{
				if (emotionSpriteGroup[i].name == emojName)
				{
					sprite = emotionSpriteGroup[i];
					break;
				}
			}
			// The name is stored even when no sprite matched, and in that case the image keeps
			// whatever sprite it already had.
			mSpriteName = emojName;
			if (sprite != null)
			{
				mIconImage.sprite = sprite;
			}
		}

		private void OnDisable()
		{
			mItemButton.onClick.RemoveListener(OnClickItem);
		}

		private void OnDestroy()
		{
			mIconImage = null;
			mItemButton = null;
		}
	}
}
