/*
 * Drives the bar of bet-action buttons for the local player: it shows the buttons that fit the
 * current betting state, slides the bar in and out, and keeps one highlighted slot in step with
 * the selection index stored in RootForIxlaRio. A click toggles that slot's highlight and passes
 * the new index, or 0 for none, to SendPreSelection. OpenOperate picks which slots are visible and
 * may first remap a stored index that the new state no longer offers. OnShowUI repaints the
 * highlight from a server message. OnEnable must run before clicks arrive, because that is where
 * the click handler is attached.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;
using DG.Tweening.Plugins.Options;
using DominoProto;

namespace Game5
{
    public class UIGame5UserBar : MonoBehaviour
    {
        /// <summary>
        /// Slots are addressed by action index: 1 fold, 2 check/fold, 3 check, 4 call any, 5 call,
        /// 6 all in. Slot 0 is reached only when a click maps to 0, and OpenOperate also reads up
        /// to slot 7.
        /// </summary>
        [SerializeField]
        private UIGame5UserBarItem[] mUserBarItemArray;

        [SerializeField]
        private Image mRootImage;

        /// <summary>
        /// Holds whichever slide tween was started last, opening or closing, so HideImmediately can
        /// stop it.
        /// </summary>
        private Tween mCloseTween;

        /// <summary>
        /// Removes exactly the handler OnEnable added, so repeated enable and disable cycles never
        /// stack duplicate click callbacks.
        /// </summary>
        private void OnDisable()
        {
            for (int i = 0; i < this.mUserBarItemArray.Length; i++)
            {
                if (this.mUserBarItemArray[i] != null)
                {
                    EventTriggerListener.Get(this.mUserBarItemArray[i].gameObject).onClick -= this.OnItemClick;
                }
            }
        }

        /// <summary>
        /// Slides the bar down to local y -110 over 0.4 s after a 0.1 s delay. The field is cleared
        /// only when this close tween completes.
        /// </summary>
        public void CloseOperate()
        {
            this.mCloseTween = DG.Tweening.ShortcutExtensions.DOLocalMoveY(this.mRootImage.rectTransform, -110f, 0.4f, false).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(delegate
            {
                this.mCloseTween = null;
            });
        }

        private void OnDestroy()
        {
            this.mUserBarItemArray = null;
            this.mRootImage = null;
        }

        private void OnEnable()
        {
            for (int i = 0; i < this.mUserBarItemArray.Length; i++)
            {
                if (this.mUserBarItemArray[i] != null)
                {
                    EventTriggerListener.Get(this.mUserBarItemArray[i].gameObject).onClick += this.OnItemClick;
                }
            }
        }

        private void OnItemClick(GameObject value, PointerEventData eventData)
        {
            SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            UIGame5UserBarItem component = value.GetComponent<UIGame5UserBarItem>();
            if (component != null)
            {
                component.OnClickAnim();
            }
            // The clicked object's name picks the action index. Any other name leaves it at 0.
            string a = value.name;
            int num = 0;
            if (a.Equals("FoldButton"))
            {
                num = 1;
            }
            else if (a.Equals("CheckFoldButton"))
            {
                num = 2;
            }
            else if (a.Equals("CheckButton"))
            {
                num = 3;
            }
            else if (a.Equals("CallAnyButton"))
            {
                num = 4;
            }
            else if (a.Equals("CallButton"))
            {
                num = 5;
            }
            else if (a.Equals("AllInButton"))
            {
                num = 6;
            }
            // Clears every other highlight, starting at slot 1, so at most one of slots 1 and up
            // stays lit.
            for (int i = 1; i < this.mUserBarItemArray.Length; i++)
            {
                if (i != num && this.mUserBarItemArray[i] != null)
                {
                    this.mUserBarItemArray[i].Deselect();
                }
            }
            // Toggles the clicked slot. Clicking Call (5) while it is lit clears it and sends 0.
            // Clicking it again lights it and sends 5.
            if (num < this.mUserBarItemArray.Length)
            {
                if (this.mUserBarItemArray[num].IsSelect())
                {
                    UnityEngine.Debug.Log("UnSelcet:" + num);
                    this.mUserBarItemArray[num].Deselect();
                    RootForIxlaRio.GetInstance().SendPreSelection(0);
                }
                else
                {
                    this.mUserBarItemArray[num].Select();
                    UnityEngine.Debug.Log("Select:" + num);
                    RootForIxlaRio.GetInstance().SendPreSelection(num);
                }
            }
        }

        /// <summary>
        /// Value matches the TYPE_OPEN constants: 0 shows slots 1–4, 1 shows 1, 4 and 5, and 2
        /// shows 1 and 6. Any other value hides all of the first eight slots.
        /// </summary>
        public void OpenOperate(int value)
        {
            int painesshows = RootForIxlaRio.GetInstance().GetPreSelectIndex();
            bool[] array = new bool[8];
            if (value == 0)
            {
                array[1] = true;
                array[2] = true;
                array[3] = true;
                array[4] = true;
            }
            else if (value == 1)
            {
                array[1] = true;
                array[4] = true;
                array[5] = true;
                // Under a call, check/fold (2) becomes fold (1) and check (3) is dropped to none.
                if (painesshows == 2)
                {
                    RootForIxlaRio.GetInstance().SendPreSelection(1);
                }
                if (painesshows == 3)
                {
                    RootForIxlaRio.GetInstance().SendPreSelection(0);
                }
            }
            else if (value == 2)
            {
                array[1] = true;
                array[6] = true;
                if (painesshows == 2)
                {
                    RootForIxlaRio.GetInstance().SendPreSelection(1);
                }
                if (painesshows == 3)
                {
                    RootForIxlaRio.GetInstance().SendPreSelection(0);
                }
                // Under all-in, call any (4) becomes all in (6) and call (5) is dropped. For
                // example, a stored 4 is sent as 6.
                if (painesshows == 4)
                {
                    RootForIxlaRio.GetInstance().SendPreSelection(6);
                }
                if (painesshows == 5)
                {
                    RootForIxlaRio.GetInstance().SendPreSelection(0);
                }
            }
            for (int i = 0; i < this.mUserBarItemArray.Length; i++)
            {
                if (this.mUserBarItemArray[i] != null)
                {
                    this.mUserBarItemArray[i].Deselect();
                }
            }
            // Visibility is set only for the first eight slots, the length of the flag array.
            for (int j = 0; j < array.Length; j++)
            {
                if (this.mUserBarItemArray[j] != null)
                {
                    if (array[j])
                    {
                        this.mUserBarItemArray[j].gameObject.SetActive(true);
                    }
                    else
                    {
                        this.mUserBarItemArray[j].gameObject.SetActive(false);
                    }
                }
            }
            // Reads the stored index again, after any remap request above, and highlights it if it
            // is above 0.
            if (RootForIxlaRio.GetInstance().GetPreSelectIndex() > 0)
            {
                this.mUserBarItemArray[RootForIxlaRio.GetInstance().GetPreSelectIndex()].Select();
            }
            // Slides the bar up to local y 0 with the same timing as the close. The tween is
            // stored in the same field.
            this.mCloseTween = DG.Tweening.ShortcutExtensions.DOLocalMoveY(this.mRootImage.rectTransform, 0f, 0.4f, false).SetDelay(0.1f).SetEase(Ease.OutQuad).OnComplete(delegate
            {
            });
        }

        private void Start()
        {
        }

        /// <summary>
        /// Clears all highlights, then lights the slot whose index the server sent. A selectRes of
        /// 0 leaves none lit.
        /// </summary>
        public void OnShowUI(DominoProto.SC_SUBS_PRE_SELECTION value)
        {
            for (int i = 0; i < this.mUserBarItemArray.Length; i++)
            {
                if (this.mUserBarItemArray[i] != null)
                {
                    this.mUserBarItemArray[i].Deselect();
                }
            }
            int selectRes = value.selectRes;
            if (selectRes > 0)
            {
                this.mUserBarItemArray[selectRes].Select();
            }
        }

        /// <summary>
        /// Kill(false) stops the slide without running its completion callback. The bar is then
        /// snapped to the closed height of -110.
        /// </summary>
        public void HideImmediately()
        {
            if (this.mCloseTween != null)
            {
                this.mCloseTween.Kill(false);
                this.mCloseTween = null;
            }
            Vector3 position = this.mRootImage.rectTransform.localPosition;
            this.mRootImage.rectTransform.localPosition = new Vector3(position.x, -110f, position.z);
        }

        /// <summary>
        /// Acts only when the stored selection is call (5). It sends 0 and clears that slot's
        /// highlight.
        /// </summary>
        public void ClearCallSelection()
        {
            if (RootForIxlaRio.GetInstance().GetPreSelectIndex() == 5)
            {
                RootForIxlaRio.GetInstance().SendPreSelection(0);
                this.mUserBarItemArray[5].Deselect();
            }
        }

        /// <summary>
        /// Bar modes passed to OpenOperate.
        /// </summary>
        public const int TYPE_OPEN_BET = 0;

        public const int TYPE_OPEN_CALL = 1;

        public const int TYPE_OPEN_ALLIN = 2;
    }
}
