/*
 * Asks whether the player really leaves the domino table: SendBackPage fills the question text,
 * and both answers play the click sound and close the confirm page, but only OK then tells
 * GameManager to leave the game whose ID the running table root holds.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
    /// <summary>The domino table's leave confirmation: OK leaves for the lobby, Cancel stays.</summary>
    public class UIPointBackPage : MonoBehaviour
    {
        [SerializeField] private Text mContentText;
        [SerializeField] private Button mOkButton;
        [SerializeField] private Button mCancelButton;

        public void SendBackPage()
        {
            mContentText.text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_BACKPAGE_BACK_MAKESURE);
        }

        /// <summary>
        /// Listeners are added on every enable and removed on every disable, so a page shown again
        /// still calls OnOk or OnCancel once per tap.
        /// </summary>
        private void OnEnable()
        {
            mOkButton.onClick.AddListener(OnOk);
            mCancelButton.onClick.AddListener(OnCancel);
        }

        private void OnDisable()
        {
            mOkButton.onClick.RemoveListener(OnOk);
            mCancelButton.onClick.RemoveListener(OnCancel);
        }

        private void OnOk()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            UGUIHelper.Close(LMMonoSingleton<UGUIHelper>.GetInstance().IxlaRioConfirmPagePrefab);
            GameManager.GetInstance().LeaveGame(RootForIxlaRio.GetInstance().mGameID);
        }

        private void OnCancel()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            UGUIHelper.Close(LMMonoSingleton<UGUIHelper>.GetInstance().IxlaRioConfirmPagePrefab);
        }
    }
}
