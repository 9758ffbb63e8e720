/*
 * Switches the Game6 screen between a horizontal and a vertical layout. Each switch comes from the
 * rotate button or from a direct UIPositionChange call. The chosen template root (mHorizontalTf or
 * mVerticalTf) has children 0, 1 and 2 that hold the target top, middle and bottom layouts. Named
 * UI elements under this object are tweened to the matching template children. Running tweens are
 * stored in one shared list and finished before a new switch starts, and onWhirlEvent is raised
 * once the new tweens are set up.
 */
using System.Collections.Generic;
using System.Timers;

using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Poker7Proto;
using Game6;
using DG.Tweening;

namespace Game6
{
	public class UIGame6PositionChange : LMMonoSingleton<UIGame6PositionChange>
	{
		/// <summary>
		/// HorizontalScreen is the zero value, so a fresh instance starts horizontal and a first
		/// request for horizontal does nothing.
		/// </summary>
		public enum enPositionType
		{
			HorizontalScreen,
			VerticalScreen
		}

		/// <summary>
		/// Local position of the first jackpot row; the rows moved in ResetJackpotTextColumn are
		/// laid out from this point.
		/// </summary>
		private const int FIRST_JACKPOT_TEXT_POSITION_X = -156;
		private const int FIRST_JACKPOT_TEXT_POSITION_Y = 95;

		/// <summary>
		/// Length in seconds of every tween started here; also exposed read-only through
		/// DotweenTime.
		/// </summary>
		private const float TIME_DOTWEEN = 0.5f;
		
		/// <summary>
		/// 旋转屏幕按钮
		/// </summary>
		[SerializeField]
		private Button mChangeButton;
		/// <summary>
		/// 横屏ui
		/// </summary>
		[SerializeField]
		private Transform mHorizontalTf;
		/// <summary>
		/// 竖屏ui
		/// </summary>
		[SerializeField]
		private Transform mVerticalTf;

        /// <summary>
        /// ui旋转的时刻。
        /// </summary>
        public HandleUIWhirlDelegate onWhirlEvent;

		/// <summary>
		/// Signature of onWhirlEvent, which UIPositionChange raises after all tweens for the new
		/// layout are started but before they finish.
		/// </summary>
		public delegate void HandleUIWhirlDelegate();

		private enPositionType curPositionType;

		public enPositionType CurPositionType
		{
			get
			{
				return curPositionType;
			}
		}

		public float DotweenTime
		{
			get
			{
				return TIME_DOTWEEN;
			}
		}

		/// <summary>
		/// Holds every tween from the current layout change so StopTween can finish and drop them
		/// before the next change.
		/// </summary>
		private List<Tweener> tweenerLst = new List<Tweener>();

		/// <summary>
		/// Each path is paired with a fixed child index of the template's third child, so those
		/// template children must keep this order.
		/// </summary>
		private void UIDownPositionChange(Transform targetRoot)
		{
			//targetRoot : game6Root

			Transform objBg = targetRoot.GetChild(2);

			DoPositionChange("Down/DoubleButton", objBg.GetChild(0));
			DoPositionChange("Down/CoinButton", objBg.GetChild(1));
			DoPositionChange("Down/DownBar/DownBg", objBg.GetChild(2));
			DoPositionChange("Down/DownBar/RoomIdText", objBg.GetChild(3));
			DoPositionChange("Down/DownBar/PlayerNameText", objBg.GetChild(4));
			DoPositionChange("Down/DownBar/CashText", objBg.GetChild(5));
			DoPositionChange("Down/DownBar/RoomUniqueIdText", objBg.GetChild(6));
			DoPositionChange("Down/GameButton", objBg.GetChild(7));
		}

		private void UIMidPositionChange(Transform targetRoot)
		{
			//targetRoot : game6Root

			Transform objBg = targetRoot.GetChild(1);

			DoPositionChange("Mid/BetAndJackpotText/BetText", objBg.GetChild(0));
			DoPositionChange("Mid/BetAndJackpotText/JackpotText", objBg.GetChild(1));

			// Runs after JackpotText itself is retargeted and reads curPositionType, which
			// UIPositionChange has already set to the new layout.
			ResetJackpotTextColumn();

			DoPositionChange("Mid/Center", objBg.GetChild(2));
		}

		/// <summary>
		/// 调整奖金行的样式。（Game6切换UI时候）
		/// </summary>
		private void ResetJackpotTextColumn()
		{
			// Child 0's size gives the row height and column width used for all offsets below.
			Transform jackpotParent = transform.Find("Mid/BetAndJackpotText/JackpotText");
			Vector2 jackpotOriginalSize = jackpotParent.GetChild(0).GetComponent<RectTransform>().sizeDelta;

			Vector3 targetRegion = default(Vector3);

			if(curPositionType == enPositionType.VerticalScreen)
			{
				// Vertical stacks the rows under the first column; with a row height of 30, child
				// 5 goes to (-156, -55).
				targetRegion = new Vector3(FIRST_JACKPOT_TEXT_POSITION_X, FIRST_JACKPOT_TEXT_POSITION_Y - jackpotOriginalSize.y * 5);
			}
			else
			{
				// Horizontal starts a second column one row-width to the right; with a width of
				// 200, child 5 goes to (44, 95).
				targetRegion = new Vector3(FIRST_JACKPOT_TEXT_POSITION_X + jackpotOriginalSize.x, FIRST_JACKPOT_TEXT_POSITION_Y);
            }

			DoLocalPositionChange(jackpotParent.GetChild(5), targetRegion);
			// Children 6 to 9 sit one row height lower each; with height 30 in vertical, child 6
			// lands at y -85 and child 9 at y -175.
			for(int i = 6 ; i < 10; ++i)
			{
				int contextIndex = i;

				DoLocalPositionChange(jackpotParent.GetChild(contextIndex), targetRegion - new Vector3(0, jackpotOriginalSize.y * (contextIndex - 5), 0));
			}
		}

		private void UITopPositionChange(Transform targetRoot)
		{
			//targetRoot : game6Root

			Transform objBg = targetRoot.GetChild(0);

			DoPositionChange("Top", objBg.GetChild(0));
			DoPositionChange("Top/Broadcast/Icon", objBg.GetChild(1));
		}

		private void StopTween()
		{
			if (tweenerLst.Count > 0)
			{
				for(int i=0; i< tweenerLst.Count; i++)
				{
					// Passing true completes each tween, jumping it to its end value, before
					// killing it.
					tweenerLst[i].Kill(true);
				}
				tweenerLst.Clear();
			}
		}

		/// <summary>
		/// Moves the element at curTfPath under this object onto targetTf in world space.
		/// </summary>
		private void DoPositionChange(string curTfPath, Transform targetTf)
		{
			Transform curTf = transform.Find(curTfPath);

			// An element missing under this object is skipped, but targetTf must still exist
			// because the caller has already read it.
			if (null == curTf)
			{
				return;
			}

			// OnComplete writes the exact target again so the element ends precisely on the
			// template.
			tweenerLst.Add(curTf.DOMove(targetTf.position, TIME_DOTWEEN).OnComplete(()=> { curTf.position = targetTf.position; }));
			tweenerLst.Add(curTf.DORotate(targetTf.rotation.eulerAngles, TIME_DOTWEEN).OnComplete(() => { curTf.rotation = targetTf.rotation; }));
			// Size and scale are applied at once rather than tweened.
			curTf.GetComponent<RectTransform>().sizeDelta = targetTf.GetComponent<RectTransform>().sizeDelta;
			curTf.localScale = targetTf.localScale;
		}

		private void DoLocalPositionChange(Transform curTf, Vector3 targetPosition)
		{
			tweenerLst.Add(curTf.DOLocalMove(targetPosition, TIME_DOTWEEN).OnComplete(() => { curTf.localPosition = targetPosition; }));
		}

		private void Start()
		{
		}

		private void OnEnable()
		{
			// Paired with the removal in OnDisable so repeated enabling does not register the
			// handler twice; any tweens left from before are completed here.
			mChangeButton.onClick.AddListener(HandleChangeButtonClick);
			StopTween();
		}

		private void OnDisable()
		{
			mChangeButton.onClick.RemoveListener(HandleChangeButtonClick);
		}

		private void OnDestroy()
		{
			mChangeButton = null;
			mHorizontalTf = null;
			mVerticalTf = null;
			onWhirlEvent = null;
		}

		/// <summary>
		/// Flips to the opposite layout of whatever is current.
		/// </summary>
		private void HandleChangeButtonClick()
		{
			if (curPositionType == enPositionType.VerticalScreen)
			{
				UIPositionChange(enPositionType.HorizontalScreen);
			}
			else
			{
                UIPositionChange(enPositionType.VerticalScreen);
            }

		}

		public void UIPositionChange(enPositionType pType)
		{
			// Requesting the current layout is ignored, so no tweens restart and onWhirlEvent is
			// not raised.
			if (pType == curPositionType)
			{
				return;
			}

			StopTween();

			Transform target = null;
			// Set before the section methods run because ResetJackpotTextColumn reads it.
			curPositionType = pType;

			switch (pType)
			{
				case enPositionType.HorizontalScreen:
					target = mHorizontalTf;
					break;
				case enPositionType.VerticalScreen:
					target = mVerticalTf;
					break;
				default:
					// A value outside the two enum members falls back to the horizontal template
					// and logs an error.
					target = mHorizontalTf;
					Debug.LogError("positon change error! cur position tye is " + pType);
					break;
			}

			// Template child 0 is the top section, 1 the middle and 2 the bottom.
			UITopPositionChange(target);
			UIMidPositionChange(target);
			UIDownPositionChange(target);

			if(onWhirlEvent != null)
			{
				onWhirlEvent();
			}
		}

	}
	

}
