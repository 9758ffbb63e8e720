using UnityEngine;
using UnityEngine.UI;

namespace IxlaRio
{
    /// <summary>The domino table's past rounds, asked for each time the page opens: each round's number and its
    /// seats' dominoes, hand types and money after, newest first.</summary>
    public class UIPointHistoryPage : MonoBehaviour
    {
        [SerializeField] private Text mHistoryText;
        [SerializeField] private Button mCloseButton;

        public void SendHistoryPage()
        {
            mHistoryText.text = string.Empty;
            GlobalEventNotify.GetInstance().RemoveEvent(EventType.DominoHistory, OnHistory);
            GlobalEventNotify.GetInstance().AddEvent(EventType.DominoHistory, OnHistory);
            JokerPokerHandle.Send(RootForIxlaRio.GetInstance().mGameID, (int)DominoProto.CMDDomino.HISTORY, JsonUtility.ToJson(new DominoProto.CS_SUBS_HISTORY()));
        }

        private void OnHistory(int id, object data)
        {
            DominoProto.SC_SUBS_HISTORY history = data as DominoProto.SC_SUBS_HISTORY;
            if (history == null || history.rounds == null)
            {
                return;
            }
            string text = string.Empty;
            foreach (DominoProto.HistoryRound round in history.rounds)
            {
                text += LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME5_MOVEHISTORY_GAME_START).Replace(RootForIxlaRio.MOVEHIS_KEY_GAMENUM, round.gameNum.ToString()) + "\n";
                foreach (DominoProto.CmpPlayer player in round.players)
                {
                    text += player.name + " : " + string.Join(" ", player.handCards) + "  " + NumberFormat.CoinFormat(player.totalJetton) + "\n";
                }
            }
            mHistoryText.text = text;
        }

        private void OnEnable()
        {
            mCloseButton.onClick.AddListener(OnClose);
        }

        private void OnDisable()
        {
            mCloseButton.onClick.RemoveListener(OnClose);
        }

        private void OnDestroy()
        {
            GlobalEventNotify.GetInstance().RemoveEvent(EventType.DominoHistory, OnHistory);
        }

        private void OnClose()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            UGUIHelper.Close(LMMonoSingleton<UGUIHelper>.GetInstance().IxlaRioHistoryPagePrefab);
        }
    }
}
