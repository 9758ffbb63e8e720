/*
 * Runs the betting table view for one game. It picks one of three chip-layout items by table type,
 * shows that item and hides the other two. It sends the item's number and extern clicks to the
 * root singleton as bet requests, after dropping negative indexes. Most public methods pass
 * straight through to the active item, so Init or InitTable must run before them. Chip sprites are
 * chosen from the summed bet and the root's blind list. The table switches between a flat pose and
 * a tilted 3D pose, moving the table images and the item's matching rects together with DOTween,
 * then toggling the frames, shadow and mask.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    public class UIGame7TableChips : MonoBehaviour
    {
        /// <summary>
        /// Mask object, active in the flat pose and hidden in the 3D pose by ShowTable and
        /// TableTo3D; ShowMask, HideMask and their twins also toggle it directly.
        /// </summary>
        [SerializeField] private UnityEngine.GameObject mTableMaskGo;
        [SerializeField] private UnityEngine.GameObject mTableFrameGoH;
        [SerializeField] private UnityEngine.GameObject mTableFrameGoV;
        [SerializeField] private UnityEngine.GameObject mTableShaodwGo;
        [SerializeField] private UIGame7TableChipsItem mTableChipsItem24;
        [SerializeField] private UIGame7TableChipsItem mTableChipsItem36;
        [SerializeField] private UIGame7TableChipsItem mTableChipsItem50;

        [SerializeField] private RectTransform mTableImgH;
        [SerializeField] private RectTransform mTableImgV;

        [SerializeField] private GameObject mHighLightGo;

        /// <summary>
        /// Chip sprites ordered by blind bracket; index 0 is used for a zero total or a missing
        /// blind list, and the last entry for a total below the smallest blind or an unrecognised
        /// current chip value.
        /// </summary>
        [SerializeField] private Sprite[] mChipsSprite;
        [SerializeField] private Sprite mErrorBetSprite;

        [SerializeField] private Sprite mBlueBkgSprite;

        [SerializeField] private Sprite mBorderFullSprite;
        [SerializeField] private Sprite mBorderTornHSprite;
        [SerializeField] private Sprite mBorderTornVSprite;

        /// <summary>
        /// Set only by Init or InitTable; every forwarding method dereferences it, so calling them
        /// first throws.
        /// </summary>
        private UIGame7TableChipsItem CurTableChipsItem;

        /// <summary>
        /// Each array holds the move, rotate and scale tweens (slots 0, 1, 2) of one rect, filled
        /// by TableTo3DTween and killed by StopTween.
        /// </summary>
        private Tweener[] TableTweenersH = new Tweener[3];
        private Tweener[] TableTweenersV = new Tweener[3];

        private Tweener[] TableChipsTweenersH = new Tweener[3];
        private Tweener[] TableChipsTweenersV = new Tweener[3];

        /// <summary>
        /// Maps bet amounts to a chip sprite. isError wins outright, a missing blind list gives the
        /// first sprite, and otherwise the index is the blind bracket that holds allBet plus
        /// ownBet. If the root's current chip value is not among the checked blinds, the last
        /// sprite is returned instead.
        /// </summary>
        public Sprite GetChipsSprite(long allBet, long ownBet, UnityEngine.UI.Image chipsImage, bool isError = false)
        {
            if (isError)
            {
                return mErrorBetSprite;
            }

            // chipsImage is read here, so a null image throws unless isError was set.
            int chipsIndex = 0;
            for (int i = 0; i < mChipsSprite.Length; i++)
            {
                if (chipsImage.sprite == mChipsSprite[i])
                {
                    chipsIndex = i;
                    break;
                }
            }

            int blindIndex = -1;
            // Returning here keeps the later CurAllBlind[0] and Length-2 lookups from running on a
            // null list.
            if (UIGame7Root.Instance.CurAllBlind == null) return mChipsSprite[0];

            // A -1 in either argument counts as zero, so (-1, -1) totals 0 and gives the first
            // sprite.
            allBet = (allBet == -1) ? 0 : allBet;
            ownBet = (ownBet == -1) ? 0 : ownBet;

            var totalBet = allBet + ownBet;

            if (totalBet == 0)
            {
                return mChipsSprite[0];
            }

            // Example with blinds {10, 20, 50, 100}: a total of 5 is below 10 and gets the last
            // sprite.
            if (totalBet < UIGame7Root.Instance.CurAllBlind[0])
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }

            var isUnknownChips = true;
            if (UIGame7Root.Instance.CurAllBlind != null)
            {
                // Bracket j spans CurAllBlind[j] up to, but not including, [j+1], for j up to
                // Length-3. With {10, 20, 50, 100}, j runs 0 and 1: a total of 30 fails 10..20,
                // then matches 20..50, giving blindIndex 1.
                for (int j = 0; j < UIGame7Root.Instance.CurAllBlind.Length - 2; j++)
                {
                    if (UIGame7Root.Instance.CurAllBlind[j] <= totalBet && totalBet < UIGame7Root.Instance.CurAllBlind[j + 1])
                    {
                        blindIndex = j;
                    }

                    // The same pass checks the root's current chip value against
                    // CurAllBlind[0..Length-3]; entry Length-2 is checked after the loop.
                    if (UIGame7Root.Instance.CurOneChips == UIGame7Root.Instance.CurAllBlind[j])
                    {
                        isUnknownChips = false;
                    }
                }

                // No bracket match means the total is at least CurAllBlind[Length-2]; in the
                // example, 70 and 500 both map to index 2. mChipsSprite therefore needs at least
                // Length-1 entries.
                blindIndex = (blindIndex == -1) ? UIGame7Root.Instance.CurAllBlind.Length - 2 : blindIndex;

                if (UIGame7Root.Instance.CurOneChips ==
                    UIGame7Root.Instance.CurAllBlind[UIGame7Root.Instance.CurAllBlind.Length - 2])
                {
                    isUnknownChips = false;
                }
            }

            // An unrecognised current chip value overrides the bracket, so even a total inside a
            // bracket gets the last sprite.
            if (isUnknownChips) return mChipsSprite[mChipsSprite.Length - 1];

            return mChipsSprite[blindIndex];
        }

        /// <summary>
        /// Poses rect to a local position, Euler rotation and scale. With animate set, it starts
        /// three tweens of UIGame7Config.TweenTime each and stores them in slots 0, 1 and 2 so
        /// StopTween can kill them. Without animate, it applies the values at once and leaves the
        /// slots unchanged. RotateMode.Fast turns by the shortest path.
        /// </summary>
        private void TableTo3DTween(RectTransform rect, Vector2 position, Vector3 rotation, Vector3 scale, Tweener[] tweeners, bool animate)
        {
            if (animate)
            {
                tweeners[0] = rect.DOLocalMove(position, UIGame7Config.TweenTime, false);
                tweeners[1] = rect.DOLocalRotate(rotation, UIGame7Config.TweenTime, RotateMode.Fast);
                tweeners[2] = rect.DOScale(scale, UIGame7Config.TweenTime);
            }
            else
            {
                rect.localPosition = position;
                rect.localRotation = Quaternion.Euler(rotation.x, rotation.y, rotation.z);
                rect.localScale = scale;
            }
        }

        /// <summary>
        /// Hands the shared highlight object and the index to the active item.
        /// </summary>
        public void SetHighLight(int index)
        {
            CurTableChipsItem.SetHighLightImage(mHighLightGo, index, true);
        }

        /// <summary>
        /// Same steps and slot layout as TableTo3DTween.
        /// </summary>
        private void ApplyTableTransform(RectTransform rect, Vector2 position, Vector3 rotation, Vector3 scale, Tweener[] tweeners, bool animate)
        {
            if (animate)
            {
                tweeners[0] = rect.DOLocalMove(position, UIGame7Config.TweenTime, false);
                tweeners[1] = rect.DOLocalRotate(rotation, UIGame7Config.TweenTime, RotateMode.Fast);
                tweeners[2] = rect.DOScale(scale, UIGame7Config.TweenTime);
            }
            else
            {
                rect.localPosition = position;
                rect.localRotation = Quaternion.Euler(rotation.x, rotation.y, rotation.z);
                rect.localScale = scale;
            }
        }

        /// <summary>
        /// Attached to the active item's number click by Init and InitTable. A negative index is
        /// logged and dropped; 0 and above go to the root as a number bet.
        /// </summary>
        private void HandleNumberBetClick(int index)
        {
            if (index < 0)
            {
                Debug.LogError("bet index error : " + index);
                return;
            }

            UIGame7Root.Instance.SendNumberClickBet(index);
        }

        /// <summary>
        /// Gets the chips image.
        /// </summary>
        /// <returns>The chips image.</returns>
        /// <param name="allBet">All bet num.</param>
        /// <param name="ownBet">Own bet num.</param>
        /// <param name="chipsImage">Chips image.</param>
        /// <param name="isError">If set to <c>true</c> the error sprite is returned.</param>
        public Sprite GetChipsImg(long allBet, long ownBet, UnityEngine.UI.Image chipsImage, bool isError = false)
        {
            // Gives the same result as GetChipsSprite for the same inputs and root state; the
            // steps below match it one for one.
            if (isError)
            {
                return mErrorBetSprite;
            }

            int chipsIndex = 0;
            for (int i = 0; i < mChipsSprite.Length; i++)
            {
                if (chipsImage.sprite == mChipsSprite[i])
                {
                    chipsIndex = i;
                    break;
                }
            }

            int blindIndex = -1;
            if (UIGame7Root.Instance.CurAllBlind == null) return mChipsSprite[0];

            allBet = (allBet == -1) ? 0 : allBet;
            ownBet = (ownBet == -1) ? 0 : ownBet;

            var totalBet = allBet + ownBet;

            if (totalBet == 0)
            {
                return mChipsSprite[0];
            }

            if (totalBet < UIGame7Root.Instance.CurAllBlind[0])
            {
                return mChipsSprite[mChipsSprite.Length - 1];
            }

            var isUnknownChips = true;
            if (UIGame7Root.Instance.CurAllBlind != null)
            {
                // Same bracket search as GetChipsSprite; with {10, 20, 50, 100}, a total of 20
                // fails 10..20 because the upper bound is exclusive, then lands at index 1.
                for (int j = 0; j < UIGame7Root.Instance.CurAllBlind.Length - 2; j++)
                {
                    if (UIGame7Root.Instance.CurAllBlind[j] <= totalBet && totalBet < UIGame7Root.Instance.CurAllBlind[j + 1])
                    {
                        blindIndex = j;
                    }

                    if (UIGame7Root.Instance.CurOneChips == UIGame7Root.Instance.CurAllBlind[j])
                    {
                        isUnknownChips = false;
                    }
                }

                blindIndex = (blindIndex == -1) ? UIGame7Root.Instance.CurAllBlind.Length - 2 : blindIndex;

                if (UIGame7Root.Instance.CurOneChips ==
                    UIGame7Root.Instance.CurAllBlind[UIGame7Root.Instance.CurAllBlind.Length - 2])
                {
                    isUnknownChips = false;
                }
            }

            // Last sprite for an unrecognised current chip value, as in GetChipsSprite.
            if (isUnknownChips) return mChipsSprite[mChipsSprite.Length - 1];

            return mChipsSprite[blindIndex];
        }

        /// <summary>
        /// Returns the same sprite as GetBlueBkgSprite.
        /// </summary>
        public Sprite GetBlueSprite()
        {
            return mBlueBkgSprite;
        }

        /// <summary>
        /// Chooses the active chip-layout item for tableType, shows it and attaches its click
        /// handlers. Any type other than T24 and T36 selects the 50 item. Handlers are assigned
        /// with =, not added, so running this again on the same item replaces them instead of
        /// stacking them.
        /// </summary>
        public void Init(enTableType tableType)
        {
            UIGame7TableChipsItem hiddenItemA = null;
            UIGame7TableChipsItem hiddenItemB = null;
            // Border sprites change only when both frame objects are assigned. T36 gets the torn
            // horizontal and vertical borders; every other type gets the full border on both
            // frames.
            if (mTableFrameGoH && mTableFrameGoV)
            {
                Image frameImageH = mTableFrameGoH.transform.GetComponent<Image>();
                Image frameImageV = mTableFrameGoV.transform.GetComponent<Image>();
                Sprite frameSpriteH = mBorderFullSprite;
                Sprite frameSpriteV = mBorderFullSprite;
                if (tableType == enTableType.T36)
                {
                    frameSpriteH = mBorderTornHSprite;
                    frameSpriteV = mBorderTornVSprite;
                }

                if (frameImageH)
                {
                    frameImageH.sprite = frameSpriteH;
                }

                if (frameImageV)
                {
                    frameImageV.sprite = frameSpriteV;
                }
            }

            if (tableType == enTableType.T24)
            {
                CurTableChipsItem = mTableChipsItem24;
                hiddenItemA = mTableChipsItem36;
                hiddenItemB = mTableChipsItem50;
            }
            else if (tableType == enTableType.T36)
            {
                CurTableChipsItem = mTableChipsItem36;
                hiddenItemA = mTableChipsItem24;
                hiddenItemB = mTableChipsItem50;
                // Only the T36 path disables the shadow Image, and no branch here turns it back
                // on.
                if (mTableShaodwGo)
                {
                    Image shadowImage = mTableShaodwGo.transform.GetComponent<Image>();
                    if (shadowImage)
                    {
                        shadowImage.enabled = false;
                    }
                }
            }
            else
            {
                CurTableChipsItem = mTableChipsItem50;
                hiddenItemA = mTableChipsItem36;
                hiddenItemB = mTableChipsItem24;
            }

            // The two unused items are deactivated so only one layout stays visible.
            if (hiddenItemA != null)
            {
                hiddenItemA.gameObject.SetActive(false);
            }

            if (hiddenItemB != null)
            {
                hiddenItemB.gameObject.SetActive(false);
            }

            if (CurTableChipsItem != null)
            {
                // Scale is reset to 1 before the item is activated and initialised, so a scale
                // left from earlier use does not carry over.
                CurTableChipsItem.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                CurTableChipsItem.gameObject.SetActive(true);
                CurTableChipsItem.Init();

                // Handlers are attached after the item's own Init has run.
                CurTableChipsItem.onNumberClickEvent = HandleNumberBetClick;
                CurTableChipsItem.onExternClickEvent = HanldeExternBetClick;
            }
        }


        /// <summary>
        /// Clear all bets on desk
        /// </summary>
        public void ClearAllBets()
        {
            CurTableChipsItem.ClearAllBet();
        }

        /// <summary>
        /// Starts the bet.
        /// </summary>
        public void BeginBet()
        {
            // BeginBet and StartBet pass true to the item; StopBet and EndBet pass false.
            CurTableChipsItem.SetBetStatus(true);
        }


        /// <summary>
        /// Setone the bet.
        /// </summary>
        /// <param name="index">Priority index</param>
        /// <param name="allBet">all bet num.</param>
        /// <param name="ownBet">own bet num.</param>
        /// <param name="displayBet">display bet num(on table).</param>
        /// <param name="needAdd">needAdd  (show  bet num).</param>
        public void SetOneBetCount(int index, long allBet, long ownBet, long displayBet, bool needAdd = false)
        {
            // All values go to the item unchanged; SetOneBet does the same.
            CurTableChipsItem.SetOneBetCount(index, allBet, ownBet, displayBet, needAdd);
        }

        /// <summary>
        /// Removes all highlight.
        /// </summary>
        public void RemoveAllHighLight()
        {
            // Same call as RemoveHighLight.
            CurTableChipsItem.RemoveAllHighLight();
        }

        private void SetTable3D()
        {
        }

        /// <summary>
        /// Stops the bet.
        /// </summary>
        public void StopBet()
        {
            CurTableChipsItem.SetBetStatus(false);
        }

        /// <summary>
        /// Inits the table.
        /// </summary>
        /// <param name="tableType">The table type.</param>
        public void InitTable(enTableType tableType)
        {
            // Same steps as Init: border sprites, item selection, the T36 shadow, hiding the other
            // items, then scale reset, activation, Init and handler wiring.
            UIGame7TableChipsItem hiddenItemA = null;
            UIGame7TableChipsItem hiddenItemB = null;
            if (mTableFrameGoH && mTableFrameGoV)
            {
                Image frameImageH = mTableFrameGoH.transform.GetComponent<Image>();
                Image frameImageV = mTableFrameGoV.transform.GetComponent<Image>();
                Sprite frameSpriteH = mBorderFullSprite;
                Sprite frameSpriteV = mBorderFullSprite;
                if (tableType == enTableType.T36)
                {
                    frameSpriteH = mBorderTornHSprite;
                    frameSpriteV = mBorderTornVSprite;
                }

                if (frameImageH)
                {
                    frameImageH.sprite = frameSpriteH;
                }

                if (frameImageV)
                {
                    frameImageV.sprite = frameSpriteV;
                }
            }

            if (tableType == enTableType.T24)
            {
                CurTableChipsItem = mTableChipsItem24;
                hiddenItemA = mTableChipsItem36;
                hiddenItemB = mTableChipsItem50;
            }
            else if (tableType == enTableType.T36)
            {
                CurTableChipsItem = mTableChipsItem36;
                hiddenItemA = mTableChipsItem24;
                hiddenItemB = mTableChipsItem50;
                if (mTableShaodwGo)
                {
                    Image shadowImage = mTableShaodwGo.transform.GetComponent<Image>();
                    if (shadowImage)
                    {
                        shadowImage.enabled = false;
                    }
                }
            }
            else
            {
                CurTableChipsItem = mTableChipsItem50;
                hiddenItemA = mTableChipsItem36;
                hiddenItemB = mTableChipsItem24;
            }

            if (hiddenItemA != null)
            {
                hiddenItemA.gameObject.SetActive(false);
            }

            if (hiddenItemB != null)
            {
                hiddenItemB.gameObject.SetActive(false);
            }

            if (CurTableChipsItem != null)
            {
                CurTableChipsItem.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);
                CurTableChipsItem.gameObject.SetActive(true);
                CurTableChipsItem.Init();

                CurTableChipsItem.onNumberClickEvent = HandleNumberBetClick;
                CurTableChipsItem.onExternClickEvent = HanldeExternBetClick;
            }
        }

        /// <summary>
        /// Same pass-through as SetOneBetCount.
        /// </summary>
        public void SetOneBet(int index, long allBet, long ownBet, long displayBet, bool needAdd = false)
        {
            CurTableChipsItem.SetOneBetCount(index, allBet, ownBet, displayBet, needAdd);
        }

        /// <summary>
        /// Attached to the active item's extern click. A negative index is logged and dropped;
        /// others go to the root as an extern bet.
        /// </summary>
        private void HanldeExternBetClick(int index)
        {
            if (index < 0)
            {
                Debug.LogError("bet index error : " + index);
                return;
            }

            UIGame7Root.Instance.SendExternClickBet(index);
        }

        /// <summary>
        /// Starts the bet.
        /// </summary>
        public void StartBet()
        {
            CurTableChipsItem.SetBetStatus(true);
        }

        /// <summary>
        /// Shows the table mask.
        /// </summary>
        public void ShowTableMask()
        {
            // Same effect as ShowMask.
            mTableMaskGo.SetActive(true);
        }

        /// <summary>
        /// Hides the table mask.
        /// </summary>
        public void HideTableMask()
        {
            mTableMaskGo.SetActive(false);
        }

        /// <summary>
        /// Removes all highlight.
        /// </summary>
        public void RemoveHighLight()
        {
            CurTableChipsItem.RemoveAllHighLight();
        }

        /// <summary>
        /// Removes all blue image.
        /// </summary>
        public void RemoveAllBlueImg()
        {
            // Same call as RemoveBlueImages.
            CurTableChipsItem.RemoveAllBlueImg();
        }

        /// <summary>
        /// Kills all twelve stored tweens without completing them. A switch still in progress stops
        /// where it is, and its OnComplete toggle of frames, shadow and mask does not run.
        /// </summary>
        private void StopTween()
        {
            TableTweenersH[0].Kill(false);
            TableTweenersH[1].Kill(false);
            TableTweenersH[2].Kill(false);

            TableTweenersV[0].Kill(false);
            TableTweenersV[1].Kill(false);
            TableTweenersV[2].Kill(false);

            TableChipsTweenersH[0].Kill(false);
            TableChipsTweenersH[1].Kill(false);
            TableChipsTweenersH[2].Kill(false);

            TableChipsTweenersV[0].Kill(false);
            TableChipsTweenersV[1].Kill(false);
            TableChipsTweenersV[2].Kill(false);
        }

        /// <summary>
        /// Same kills as StopTween.
        /// </summary>
        private void KillTweens()
        {
            TableTweenersH[0].Kill(false);
            TableTweenersH[1].Kill(false);
            TableTweenersH[2].Kill(false);

            TableTweenersV[0].Kill(false);
            TableTweenersV[1].Kill(false);
            TableTweenersV[2].Kill(false);

            TableChipsTweenersH[0].Kill(false);
            TableChipsTweenersH[1].Kill(false);
            TableChipsTweenersH[2].Kill(false);

            TableChipsTweenersV[0].Kill(false);
            TableChipsTweenersV[1].Kill(false);
            TableChipsTweenersV[2].Kill(false);
        }

        /// <summary>
        /// Shows the table.
        /// </summary>
        /// <param name="to3D">If set to <c>true</c> the table is shown in 3D.</param>
        /// <param name="animate">If set to <c>true</c> the change is tweened.</param>
        public void ShowTable(bool to3D, bool animate)
        {
            bool isTo3d = to3D;
            // Old tweens are stopped first so they cannot keep driving the same rects toward the
            // previous targets, and their pending completion toggle is dropped.
            StopTween();

            // The flat pose is zero position, zero rotation and unit scale; the 3D pose comes from
            // UIGame7Config, with separate position and scale for the horizontal and vertical
            // parts.
            Vector2 tableOpenPosH = isTo3d ? UIGame7Config.Table3DPositionH : Vector2.zero;
            Vector2 tableOpenPosV = isTo3d ? UIGame7Config.Table3DPositionV : Vector2.zero;
            // tableOpenRot is a Vector2, so when it is passed as the rotation its z becomes 0 and
            // only x and y tilt the horizontal pieces.
            Vector2 tableOpenRot = isTo3d ? UIGame7Config.Table3DRotationH : Vector2.zero;
            Vector3 tableOpenScaleH = isTo3d ? UIGame7Config.Table3DScaleH : Vector3.one;
            Vector3 tableOpenScaleV = isTo3d ? UIGame7Config.Table3DScaleV : Vector3.one;

            // The table image and the item's horizontal rect get the same targets, so the chips
            // stay lined up with the table art. The vertical pair below gets zero rotation.
            TableTo3DTween(mTableImgH, tableOpenPosH, tableOpenRot, tableOpenScaleH, TableTweenersH, animate);
            TableTo3DTween(CurTableChipsItem.GetHorizontalRect(), tableOpenPosH, tableOpenRot, tableOpenScaleH,
                TableChipsTweenersH, animate);

            TableTo3DTween(mTableImgV, tableOpenPosV, Vector3.zero, tableOpenScaleV, TableTweenersV, animate);
            TableTo3DTween(CurTableChipsItem.GetVerticalRect(), tableOpenPosV, Vector3.zero, tableOpenScaleV,
                TableChipsTweenersV, animate);

            // All the tweens share TweenTime, so the callback on the vertical chip scale tween
            // fires as the group ends. In 3D the frames and shadow are shown and the mask hidden;
            // in the flat pose the reverse.
            if (animate)
            {
                TableChipsTweenersV[2].OnComplete(delegate
                {
                    mTableFrameGoH.gameObject.SetActive(isTo3d);
                    mTableFrameGoV.gameObject.SetActive(isTo3d);
                    mTableShaodwGo.gameObject.SetActive(isTo3d);
                    mTableMaskGo.gameObject.SetActive(!isTo3d);
                });
            }
            else
            {
                mTableFrameGoH.gameObject.SetActive(isTo3d);
                mTableFrameGoV.gameObject.SetActive(isTo3d);
                mTableShaodwGo.gameObject.SetActive(isTo3d);
                mTableMaskGo.gameObject.SetActive(!isTo3d);
            }

            // Runs immediately, not after the tweens end.
            CurTableChipsItem.Set3DSpecialTransform(isTo3d);
        }

        public void SetValueHighLight(int index)
        {
            // Same call as SetHighLight.
            CurTableChipsItem.SetHighLightImage(mHighLightGo, index, true);
        }

        public void EndBet()
        {
            CurTableChipsItem.SetBetStatus(false);
        }

        public void ShowMask()
        {
            // Same effect as ShowTableMask.
            mTableMaskGo.SetActive(true);
        }

        /// <summary>
        /// Clears the same references as OnDestroy.
        /// </summary>
        private void ReleaseReferences()
        {
            mTableChipsItem24 = null;
            mTableChipsItem36 = null;
            mTableChipsItem50 = null;
            mTableImgH = null;
            mTableImgV = null;
            mChipsSprite = null;
            mErrorBetSprite = null;
            CurTableChipsItem = null;
            TableTweenersH = null;
            TableTweenersV = null;
            TableChipsTweenersH = null;
            TableChipsTweenersV = null;

            mHighLightGo = null;
            mTableMaskGo = null;
            mTableFrameGoH = null;
            mTableFrameGoV = null;
            mTableShaodwGo = null;
        }

        public void ClearAllChips()
        {
            // Same call as ClearAllBets.
            CurTableChipsItem.ClearAllBet();
        }

        /// <summary>
        /// Same checks and call as HanldeExternBetClick.
        /// </summary>
        private void OnExternBetClick(int index)
        {
            if (index < 0)
            {
                Debug.LogError("bet index error : " + index);
                return;
            }

            UIGame7Root.Instance.SendExternClickBet(index);
        }

        /// <summary>
        /// Clears the component's references when it is destroyed; any method that reaches a
        /// cleared field afterwards throws.
        /// </summary>
        private void OnDestroy()
        {
            mTableChipsItem24 = null;
            mTableChipsItem36 = null;
            mTableChipsItem50 = null;
            mTableImgH = null;
            mTableImgV = null;
            mChipsSprite = null;
            mErrorBetSprite = null;
            CurTableChipsItem = null;
            TableTweenersH = null;
            TableTweenersV = null;
            TableChipsTweenersH = null;
            TableChipsTweenersV = null;

            mHighLightGo = null;
            mTableMaskGo = null;
            mTableFrameGoH = null;
            mTableFrameGoV = null;
            mTableShaodwGo = null;
        }

        public void HideMask()
        {
            // Same effect as HideTableMask.
            mTableMaskGo.SetActive(false);
        }

        /// <summary>
        /// Switches the table between 2D and 3D.
        /// </summary>
        /// <param name="to3D">If set to <c>true</c> is to3d.</param>
        /// <param name="animate">If set to <c>true</c> the change is tweened.</param>
        public void TableTo3D(bool to3D, bool animate)
        {
            bool isTo3d = to3D;
            // Same steps as ShowTable: kill running tweens, pick the flat or 3D targets, pose the
            // four rects, toggle frames, shadow and mask, then update the item.
            StopTween();

            Vector2 tableOpenPosH = isTo3d ? UIGame7Config.Table3DPositionH : Vector2.zero;
            Vector2 tableOpenPosV = isTo3d ? UIGame7Config.Table3DPositionV : Vector2.zero;
            Vector2 tableOpenRot = isTo3d ? UIGame7Config.Table3DRotationH : Vector2.zero;
            Vector3 tableOpenScaleH = isTo3d ? UIGame7Config.Table3DScaleH : Vector3.one;
            Vector3 tableOpenScaleV = isTo3d ? UIGame7Config.Table3DScaleV : Vector3.one;

            // H Table
            TableTo3DTween(mTableImgH, tableOpenPosH, tableOpenRot, tableOpenScaleH, TableTweenersH, animate);
            TableTo3DTween(CurTableChipsItem.GetHorizontalRect(), tableOpenPosH, tableOpenRot, tableOpenScaleH,
                TableChipsTweenersH, animate);

            // V Table
            TableTo3DTween(mTableImgV, tableOpenPosV, Vector3.zero, tableOpenScaleV, TableTweenersV, animate);
            TableTo3DTween(CurTableChipsItem.GetVerticalRect(), tableOpenPosV, Vector3.zero, tableOpenScaleV,
                TableChipsTweenersV, animate);


            if (animate)
            {
                // The callback rides on the last vertical scale tween; it is lost if StopTween
                // runs before that tween finishes.
                TableChipsTweenersV[2].OnComplete(delegate
                {
                    mTableFrameGoH.gameObject.SetActive(isTo3d);
                    mTableFrameGoV.gameObject.SetActive(isTo3d);
                    mTableShaodwGo.gameObject.SetActive(isTo3d);
                    mTableMaskGo.gameObject.SetActive(!isTo3d);
                });
            }
            else
            {
                mTableFrameGoH.gameObject.SetActive(isTo3d);
                mTableFrameGoV.gameObject.SetActive(isTo3d);
                mTableShaodwGo.gameObject.SetActive(isTo3d);
                mTableMaskGo.gameObject.SetActive(!isTo3d);
            }

            // The item's own 3D adjustment is applied at once, ahead of any running tween.
            CurTableChipsItem.Set3DSpecialTransform(isTo3d);
        }

        /// <summary>
        /// Removes all blue image.
        /// </summary>
        public void RemoveBlueImages()
        {
            // Same call as RemoveAllBlueImg.
            CurTableChipsItem.RemoveAllBlueImg();
        }

        public Sprite GetBlueBkgSprite()
        {
            return mBlueBkgSprite;
        }

        /// <summary>
        /// Same checks and call as HandleNumberBetClick.
        /// </summary>
        private void OnNumberBetClick(int index)
        {
            if (index < 0)
            {
                Debug.LogError("bet index error : " + index);
                return;
            }

            UIGame7Root.Instance.SendNumberClickBet(index);
        }

        void Start()
        {
        }
    }
}
