using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    /// <summary>The bar of the room's player: name, head, coins, the spin's bet and win; whether the player at the
    /// table is this one (play) or someone else (view).</summary>
    internal sealed class UIGame17NewPlayerInfo : MonoBehaviour
    {
        [SerializeField] private Text m_NameText;
        [SerializeField] private Image m_HeadImage;
        [SerializeField] private Text m_CoinText;
        [SerializeField] private Text m_BetText;
        [SerializeField] private Text m_WinText;
        [SerializeField] private Text m_StatusText;

        private long _coin;
        private bool _lockCoin;

        internal void SetPlayerInfo(string icon, long coin, string name)
        {
            m_NameText.text = name;
            m_HeadImage.sprite = Resources.Load<Sprite>("HeadIcon/" + icon);
            SetCoin(coin);
        }

        /// <summary>The coins shown (held while a win is still being shown: SetLockCoin).</summary>
        internal void SetCoin(long coin)
        {
            _coin = coin;
            if (!_lockCoin)
            {
                m_CoinText.text = NumberFormat.CoinFormat(coin);
            }
        }

        internal void SetLockCoin(bool locked)
        {
            _lockCoin = locked;
            if (!locked)
            {
                m_CoinText.text = NumberFormat.CoinFormat(_coin);
            }
        }

        internal bool HasEnoughCoin(long amount)
        {
            return _coin >= amount;
        }

        internal void SetBetAmount(long bet)
        {
            m_BetText.text = NumberFormat.CoinFormat(bet);
        }

        internal void SetWin(long win)
        {
            m_WinText.text = NumberFormat.CoinFormat(win);
        }

        internal void SetIsPlaying(bool isMine)
        {
            m_StatusText.text = isMine ? "PLAY" : "VIEW";
        }

        internal void SetPlayerLeaveStatus()
        {
            m_NameText.text = string.Empty;
            m_StatusText.text = string.Empty;
        }

        internal void SetPlayerReadyStatus(bool ready)
        {
            m_StatusText.gameObject.SetActive(!ready);
        }
    }
}
