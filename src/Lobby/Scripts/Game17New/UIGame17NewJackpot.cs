using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    /// <summary>Five Dragon's jackpot game: dragons face down; the player turns them over one by one until three of one
    /// kind show, which wins that jackpot (grand, major, minor, mini).</summary>
    internal sealed class UIGame17NewJackpot : MonoBehaviour
    {
        [SerializeField] private Button[] m_DragonButtons;
        [SerializeField] private Image[] m_DragonImages;
        [SerializeField] private Text m_AwardText;

        private int _turned;

        internal void MyStart()
        {
            for (int i = 0; i < m_DragonButtons.Length; i++)
            {
                int pos = i;
                m_DragonButtons[i].onClick.AddListener(() => UIGame17NewRoot.Instance.TurnOverDragon(_turned, pos));
            }
            ResetJackpot();
        }

        internal void ResetJackpot()
        {
            _turned = 0;
            foreach (Image image in m_DragonImages)
            {
                image.sprite = Resources.Load<Sprite>("Game17New/Jackpot/back");
            }
            m_AwardText.text = string.Empty;
        }

        internal void Show()
        {
            gameObject.SetActive(true);
        }

        /// <summary>Fills the back of the jackpot game's images again (after a page's reload).</summary>
        internal void SetBakGamePlusData()
        {
            ResetJackpot();
        }

        /// <summary>A dragon turned over before (coming back to the game): at posX, count turned so far.</summary>
        internal void SetTurnOverDragon(int posX, int count, int dragon)
        {
            _turned = count;
            TurnOverDragon(posX, count, dragon);
        }

        internal void TurnOverDragon(int posX, int seqIndex, int dragon)
        {
            _turned = seqIndex + 1;
            if (posX >= 0 && posX < m_DragonImages.Length)
            {
                m_DragonImages[posX].sprite = Resources.Load<Sprite>("Game17New/Jackpot/" + dragon);
            }
        }

        internal void ShowJackpotDragon(int jackpot)
        {
            m_AwardText.text = jackpot.ToString();
        }
    }
}
