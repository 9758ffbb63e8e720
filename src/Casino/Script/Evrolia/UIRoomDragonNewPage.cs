namespace Game17New {
    using System;
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>The new Five Dragon's (1017, game 17) room list, opened by the slot room: each room with its number,
    /// its player (an empty room shows PLAY, a room in play VIEW) and its jackpots; the back button returns to the
    /// slot room's games. The list is asked for each time the page shows.</summary>
    internal sealed class UIRoomDragonNewPage : MonoBehaviour {
        /// <summary>A room of the list.</summary>
        [Serializable]
        internal class Setting {
            public int roomId;
            public string nick;
            public long minor;
            public long mini;
        }

        [SerializeField]
        private UIRoomDragonNewPageItem[] m_RoomItems;
        [SerializeField]
        private Button m_BackButton;

        /// <summary>
        /// Every row is hidden before the list is asked for, so rows from an earlier showing stay
        /// hidden until the new reply arrives.
        /// </summary>
        void OnEnable() {
            foreach (UIRoomDragonNewPageItem item in m_RoomItems) {
                item.gameObject.SetActive(false);
            }
            m_BackButton.onClick.AddListener(OnClickBack);
            GlobalEventNotify.GetInstance().AddEvent(EventType.DragonRoomList, OnRoomList);
            // The listener is added before the query goes out, so the reply always reaches
            // OnRoomList.
            JokerPokerHandle.Send(UIRoomSlotMachine.GameDragonId, (int)Dragons5Proto.RoomListCmd.QUERY_ROOMLIST, "{}");
        }

        void OnDisable() {
            m_BackButton.onClick.RemoveListener(OnClickBack);
            if (GlobalEventNotify.GetInstanceWithoutCreate() != null) {
                GlobalEventNotify.GetInstanceWithoutCreate().RemoveEvent(EventType.DragonRoomList, OnRoomList);
            }
        }

        private void OnRoomList(int id, object data) {
            Dragons5Proto.SC_SUBS_QUERY_ROOMLIST list = data as Dragons5Proto.SC_SUBS_QUERY_ROOMLIST;
            // A missing reply or list leaves the rows hidden, as OnEnable left them.
            if (list == null || list.roomList == null) {
                return;
            }
            for (int i = 0; i < m_RoomItems.Length; i++) {
                if (i < list.roomList.Length) {
                    // Clearing the name forces SetProperties to redraw. Otherwise a row already
                    // named with its index would return early and keep the previous room's data.
                    m_RoomItems[i].name = string.Empty;
                    m_RoomItems[i].SetProperties(i, list.roomList[i]);
                }
                else {
                    // Rows past the end of the list are hidden. Rooms past the last row are not
                    // shown.
                    m_RoomItems[i].gameObject.SetActive(false);
                }
            }
        }

        private void OnClickBack() {
            LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
            // Without a slot room to return to, the page just closes.
            if (UIRoomSlotMachine.GetInstance() != null) {
                UIRoomSlotMachine.GetInstance().RefreshSlotMachineEnter();
            }
            else {
                UIManager.CloseUI(UIManager.RoomDragonNewUI);
            }
        }
    }
}
