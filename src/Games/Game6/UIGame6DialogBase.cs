/*
 * Keeps a child named "Root" rotated to the orientation reported by UIGame6PositionChange: 0
 * degrees for horizontal, 90 otherwise. Start sets the angle without animation and subscribes to
 * onWhirlEvent, after which each event tweens the rotation. One rotation tween is tracked at a
 * time; it is completed and dropped before a new one starts and on destroy.
 */
using DG.Tweening;
using UnityEngine;

namespace Game6
{
	public class UIGame6DialogBase : MonoBehaviour
	{
		private Tween mRotateTweenBase;

		protected void InitAllUI()
		{
			this.WhirlRoot(false);
			// Start adds the same subscription, so calling InitAllUI as well registers
			// DoWhirlFunction twice.
			LMMonoSingleton<UIGame6PositionChange>.GetInstance().onWhirlEvent += new UIGame6PositionChange.HandleUIWhirlDelegate(this.DoWhirlFunction);
		}

		protected void ReleaseAllUI()
		{
			this.StopTween();
		}

		protected void Start()
		{
			this.WhirlRoot(false);
			LMMonoSingleton<UIGame6PositionChange>.GetInstance().onWhirlEvent += new UIGame6PositionChange.HandleUIWhirlDelegate(this.DoWhirlFunction);
		}

		protected void WhirlRoot(bool need_tween)
		{
			this.StopTween();
			// Unity's overloaded equality treats a destroyed component as null, so a destroyed
			// dialog skips the lookup.
			if (this != null)
			{
				GameObject gameObject = base.transform.Find("Root").gameObject;
				float z = LMMonoSingleton<UIGame6PositionChange>.GetInstance().CurPositionType == UIGame6PositionChange.enPositionType.HorizontalScreen ? 0 : 90f;
				if (!need_tween)
				{
					gameObject.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, z);
				}
				else
				{
					this.mRotateTweenBase = gameObject.transform.DOLocalRotate(new Vector3(0f, 0f, z), LMMonoSingleton<UIGame6PositionChange>.GetInstance().DotweenTime, RotateMode.Fast);
				}
			}
		}

		private void StopTween()
		{
			if (this.mRotateTweenBase != null)
			{
				// Kill(true) completes the tween first, so Root lands on its target angle before
				// any new rotation begins.
				this.mRotateTweenBase.Kill(true);
				this.mRotateTweenBase = null;
			}
		}

		protected void InitRootRotate(bool need_tween)
		{
			this.StopTween();
			if (this != null)
			{
				GameObject gameObject = base.transform.Find("Root").gameObject;
				float z = LMMonoSingleton<UIGame6PositionChange>.GetInstance().CurPositionType == UIGame6PositionChange.enPositionType.HorizontalScreen ? 0 : 90f;
				if (!need_tween)
				{
					gameObject.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, z);
				}
				else
				{
					this.mRotateTweenBase = gameObject.transform.DOLocalRotate(new Vector3(0f, 0f, z), LMMonoSingleton<UIGame6PositionChange>.GetInstance().DotweenTime, RotateMode.Fast);
				}
			}
		}

		protected void OnDestroy()
		{
			this.StopTween();
		}

		private void DoWhirlFunction()
		{
			this.WhirlRoot(true);
		}
	}
}
