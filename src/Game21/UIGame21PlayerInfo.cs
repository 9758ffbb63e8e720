using UnityEngine;
using UnityEngine.UI;

namespace Game21
{
    /// <summary>The player's bar at the Birds Party table: avatar, name, money, the last spin's bet and the win; the
    /// turn's mark while a spin's money is settled, and the mark shown while someone else plays this table.</summary>
    class UIGame21PlayerInfo : MonoBehaviour
    {
        [SerializeField]
        private Image mHeadImage;
        [SerializeField]
        private Text mNameText;
        [SerializeField]
        private Text mCoinText;
        [SerializeField]
        private Text mPerWinText;
        [SerializeField]
        private Text mTotalWinText;
        [SerializeField]
        private GameObject mTurnFlag;
        [SerializeField]
        private GameObject mWatchFlag;

        internal void UpdateMyPlayerInfo(string icon, long jetton, string name)
        {
            mHeadImage.sprite = Resources.Load<Sprite>("HeadIcon/" + icon);
            mNameText.text = name;
            UpdatePlayerCoin(jetton);
        }

        internal void UpdatePlayerCoin(long coin)
        {
            mCoinText.text = NumberFormat.CoinFormat(coin);
        }

        internal void UpdatePerWin(long bet)
        {
            mPerWinText.text = NumberFormat.CoinFormat(bet);
        }

        internal void UpdateTotalWin(long win)
        {
            mTotalWinText.text = NumberFormat.CoinFormat(win);
        }

        /// <summary>The player plays this table (else watches someone else's play).</summary>
        internal void EnableOperate(bool operate)
        {
            mWatchFlag.SetActive(!operate);
        }

        internal void UpdateTurnState(bool settled)
        {
            mTurnFlag.SetActive(settled);
        }

        /// <summary>Back to idle at the table: no turn under way.</summary>
        internal void UpdateJoyState()
        {
            mTurnFlag.SetActive(false);
        }
    }
}
