/*
 * Chip-gain effect. Play puts a chip label at a target point and tweens it back to its cached home
 * position over 1.5 s. It then hides the label, resets its position and calls HandleMyselfChip
 * with realChips on the player view. The home position is read from the label on the first Play.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
	public class UIPointGetChipsAnimation : MonoBehaviour
	{
		[SerializeField]
		private Transform mFather;

		[SerializeField]
		private Transform mTargetTrans;

		[SerializeField]
		private Image mRootImage;

		[SerializeField]
		private Text mChipsText;

		[SerializeField]
		private Text mRealChipsText;

		private string mPlayerId = string.Empty;

		private Vector3 mInitPos = Vector3.zero;

		public void Play(long chips, long realChips, UIPointPlayerPoker playerPoker)
		{
			mPlayerId = playerPoker.GetUID();
			if (!base.transform.IsChildOf(mFather))
			{
				base.GetComponent<RectTransform>().SetParent(mFather);
			}
			// Vector3.zero means "not read yet", so a home position that really is at the world
			// origin would be read again on every call.
			if (mInitPos == Vector3.zero)
			{
				mInitPos = mRootImage.transform.position;
			}
			mRootImage.transform.position = mTargetTrans.position;
			mChipsText.text = NumberFormat.CoinFormat(chips);
			AdapterText();
			mRootImage.gameObject.SetActive(true);
			mRootImage.rectTransform.DOMove(mInitPos, 1.5f).SetEase(Ease.OutQuad).OnComplete(delegate
			{
				mRootImage.gameObject.SetActive(false);
				mRootImage.transform.position = mInitPos;
				// mPlayerId holds the UID from the latest Play, so the call runs only if the
				// view's current UID still equals that UID.
				if (playerPoker.GetUID() == mPlayerId)
				{
					playerPoker.HandleMyselfChip(realChips, false);
				}
			});
		}

		private void AdapterText()
		{
			// Widens the label to its preferred text width plus 1 and keeps its height, e.g. a
			// preferred width of 83.5 becomes 84.5.
			mChipsText.GetComponent<RectTransform>().sizeDelta = new Vector2(mChipsText.preferredWidth + 1f, mChipsText.GetComponent<RectTransform>().sizeDelta.y);
		}

		private void OnDestroy()
		{
			mTargetTrans = null;
			mRootImage = null;
			mChipsText = null;
		}
	}
}
