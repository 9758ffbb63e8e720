using UnityEngine;
using UnityEngine.UI;

namespace Game13
{
    /// <summary>The spots of the sic bo table (see UIGame13Config.SpotCount): a tap bets the chosen chip on the spot.
    /// Each spot shows the player's bet on it (OwnBet: unconfirmed and confirmed, red when outside the spot's limits),
    /// the bets all players confirmed (AllBet), and lights (Win) when it won.</summary>
    public class UIGame13TableChips : MonoBehaviour
    {
        [SerializeField]
        private Button[] mSpotButtons;
        [SerializeField]
        private GameObject mTableMask;

        /// <summary>
        /// These arrays are indexed like mSpotButtons and made in Init. Before Init, SetOneBet and
        /// ClearAll do nothing.
        /// </summary>
        long[] mTotal, mUnConfirmed, mConfirmed;
        bool mCanBet;
        bool mIs3D;

        public void Init()
        {
            mTotal = new long[mSpotButtons.Length];
            mUnConfirmed = new long[mSpotButtons.Length];
            mConfirmed = new long[mSpotButtons.Length];
            for (int i = 0; i < mSpotButtons.Length; i++)
            {
                int index = i;
                mSpotButtons[i].onClick.RemoveAllListeners();
                mSpotButtons[i].onClick.AddListener(() => OnSpotClick(index));
                // This runs after the arrays exist, so every spot starts blank and white.
                Refresh(index, false);
            }
            StopWinEffect();
        }

        void OnSpotClick(int index)
        {
            // Taps are ignored while betting is closed; the table mask is shown then as well.
            if (!mCanBet || UIGame13Root.GetInstance() == null)
            {
                return;
            }
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            UIGame13Root.GetInstance().SendExternClickBet(index);
        }

        /// <summary>Sets a spot's amounts; -1 leaves that amount as it is.</summary>
        public void SetOneBet(int index, long total, long unConfirmed, long confirmed, bool isRed)
        {
            if (mTotal == null || index < 0 || index >= mSpotButtons.Length)
            {
                return;
            }
            // Because -1 means "keep", an amount of -1 can never be stored. Use 0 to clear.
            if (total != -1) mTotal[index] = total;
            if (unConfirmed != -1) mUnConfirmed[index] = unConfirmed;
            if (confirmed != -1) mConfirmed[index] = confirmed;
            Refresh(index, isRed);
        }

        void Refresh(int index, bool isRed)
        {
            Transform spot = mSpotButtons[index].transform;
            // The own bet is unconfirmed plus confirmed: 100 unconfirmed and 200 confirmed shows
            // 300.
            long own = mUnConfirmed[index] + mConfirmed[index];
            Text ownText = spot.Find("OwnBet").GetComponent<Text>();
            // Zero or less shows an empty text.
            ownText.text = own > 0 ? NumberFormat.CoinFormat(own) : string.Empty;
            // The colour is not stored, so any later call with isRed false turns the text white
            // again.
            ownText.color = isRed ? Color.red : Color.white;
            spot.Find("AllBet").GetComponent<Text>().text = mTotal[index] > 0 ? NumberFormat.CoinFormat(mTotal[index]) : string.Empty;
        }

        /// <summary>Every spot back to no bet.</summary>
        public void ClearAll()
        {
            if (mTotal == null)
            {
                return;
            }
            for (int i = 0; i < mSpotButtons.Length; i++)
            {
                mTotal[i] = mUnConfirmed[i] = mConfirmed[i] = 0;
                Refresh(i, false);
            }
        }

        /// <summary>Lights a spot that won.</summary>
        public void ShowWin(int index)
        {
            // An index outside the spots is ignored.
            if (index >= 0 && index < mSpotButtons.Length)
            {
                mSpotButtons[index].transform.Find("Win").gameObject.SetActive(true);
            }
        }

        public void StopWinEffect()
        {
            foreach (Button spot in mSpotButtons)
            {
                spot.transform.Find("Win").gameObject.SetActive(false);
            }
        }

        /// <summary>The table tilts back while the dice are shaken and shown (is3D), and lies flat to bet.</summary>
        public void TableTo3D(bool is3D, bool animate)
        {
            // Only the flag that Is3D reads is stored; animate is not read.
            mIs3D = is3D;
        }

        public bool Is3D
        {
            get { return mIs3D; }
        }

        public void StartBet()
        {
            mCanBet = true;
            mTableMask.SetActive(false);
        }

        public void StopBet()
        {
            mCanBet = false;
            mTableMask.SetActive(true);
        }
    }
}
