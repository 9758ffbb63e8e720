/*
 * Switches Five Dragon's animation objects on and off. A cell's animation is chosen by its index;
 * the full-screen line, lotus, red packets and rate panel each have one object of their own.
 * Showing one never hides another. StopAll hides the cells, the line and the red packets, and
 * ClearAni also hides the rate panel.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    /// <summary>Five Dragon's frame animations over the reels: a symbol's win (by cell), the lines across the screen,
    /// the free games' lotus (lianhua) frame and red packets, and the rate panel of a free game's win.</summary>
    internal sealed class UIGame17NewFrameAnimation : MonoBehaviour
    {
        internal enum AnimationType
        {
            Symbol,
            Wild,
            Scatter,
        }

        [SerializeField] private GameObject[] m_CellAnis;
        [SerializeField] private GameObject m_FullScreenLineGo;
        [SerializeField] private GameObject m_LianhuaGo;
        [SerializeField] private GameObject m_RedBagGo;
        [SerializeField] private GameObject m_RatePanelGo;
        [SerializeField] private Text m_RateText;

        /// <summary>
        /// An index outside the cell array returns false and shows nothing. The type is not read,
        /// so every type activates the same cell object.
        /// </summary>
        internal bool PlayAnimation(int index, AnimationType type)
        {
            if (index < 0 || index >= m_CellAnis.Length)
            {
                return false;
            }
            m_CellAnis[index].SetActive(true);
            return true;
        }

        internal void PlayAni(int index)
        {
            PlayAnimation(index, AnimationType.Symbol);
        }

        /// <summary>Two cells' animations at once.</summary>
        internal void SetAnimation(int first, int second)
        {
            // Each index is checked on its own, so one out of range still lets the other play.
            PlayAni(first);
            PlayAni(second);
        }

        internal void AniStart_connectFullScreen()
        {
            m_FullScreenLineGo.SetActive(true);
        }

        internal void ShowLianhua(bool show)
        {
            m_LianhuaGo.SetActive(show);
        }

        /// <summary>
        /// The positions are not read; the single red-packet object is shown whole.
        /// </summary>
        internal void PlayRedBag(int[][] positions)
        {
            m_RedBagGo.SetActive(true);
        }

        internal void ShowRateResultPanel(int rate, int result)
        {
            m_RatePanelGo.SetActive(true);
            // For example, rate 3 and result 50 show "3 x 50".
            m_RateText.text = rate + " x " + result;
        }

        internal void HideRateResultPanel()
        {
            m_RatePanelGo.SetActive(false);
        }

        internal void StopAll()
        {
            // The lotus stays as it is; only ShowLianhua(false) hides it.
            foreach (GameObject ani in m_CellAnis)
            {
                ani.SetActive(false);
            }
            m_FullScreenLineGo.SetActive(false);
            m_RedBagGo.SetActive(false);
        }

        internal void ClearAni()
        {
            StopAll();
            HideRateResultPanel();
        }
    }
}
