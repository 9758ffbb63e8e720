/*
 * Reports presses on one table spot. Pointer down calls onTableChipsPress with the spot's index
 * and opens the root's floating box at the spot. Pointer up or leaving the spot calls
 * onTableChipsExit and closes the box. Until the setters run, the index is 0 and both flags are
 * false.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game7
{
    /// <summary>A spot of the table held down: it lights up and the floating box tells its limits and odds; let go, both go.</summary>
    public class UIGame7TableChipsPress : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
    {
        public delegate void OnPressDelegate(int index);

        public OnPressDelegate onTableChipsPress;
        public OnPressDelegate onTableChipsExit;

        int mIndex;
        bool mIsExternal;
        bool mIsVertical;

        /// <summary>
        /// Only the index is stored here.
        /// </summary>
        public void SetIndexAndType(int index)
        {
            mIndex = index;
        }

        public void SetIsExternal(bool isExternal)
        {
            mIsExternal = isExternal;
        }

        public void SetIsVertical(bool isVertical)
        {
            mIsVertical = isVertical;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if (onTableChipsPress != null)
            {
                onTableChipsPress(mIndex);
            }
            if (UIGame7Root.Instance != null)
            {
                // The box gets the spot's index, whether the spot is external, a horizontal flag
                // (the opposite of mIsVertical) and the spot's world position.
                UIGame7Root.Instance.OpenFLoatBoxWillChipsPressDown(mIndex, mIsExternal, !mIsVertical, transform.position);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            Release();
        }

        /// <summary>
        /// Up and exit both release, so dragging off a held spot closes the box; one press that
        /// leaves and then lifts can run Release for both events.
        /// </summary>
        public void OnPointerExit(PointerEventData eventData)
        {
            Release();
        }

        void Release()
        {
            if (onTableChipsExit != null)
            {
                onTableChipsExit(mIndex);
            }
            if (UIGame7Root.Instance != null)
            {
                // The box is closed only through the root instance; with no root, only the exit
                // callback runs.
                UIGame7Root.Instance.CloseFLoatBoxWillChipsPressUp();
            }
        }
    }
}
