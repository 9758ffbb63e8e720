using System;
using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>
    /// A page of the slot room's upper scroll (ViewForDragons): a touch asks the scroll to move to it (or, when it is
    /// the current page, to open its game); it grows as it comes to the middle.
    /// </summary>
    internal sealed class ViewForDragonsItem : MonoBehaviour
    {
        [SerializeField]
        private Button m_TouchButton;
        [SerializeField]
        private float m_SmallScale = 0.8f;

        private int _index;
        private Action<int> _onTouch;

        internal void Init(int index, Action<int> onTouch)
        {
            _index = index;
            _onTouch = onTouch;
            if (m_TouchButton != null)
            {
                m_TouchButton.onClick.RemoveAllListeners();
                m_TouchButton.onClick.AddListener(() => _onTouch(_index));
            }
        }

        /// <summary>The scroll stands at page curIndex, dragged offset (0 to 1) of the way to the next.</summary>
        internal void UpdatePos(int curIndex, float offset)
        {
            float distance = Mathf.Clamp01(Mathf.Abs(_index - curIndex - offset));
            float scale = Mathf.Lerp(1f, m_SmallScale, distance);
            transform.localScale = new Vector3(scale, scale, 1f);
        }
    }
}
