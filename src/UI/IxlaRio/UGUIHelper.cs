/*
 * Keeps the prefab references for the IxlaRio pages (main, chat, confirm, history, jackpot,
 * profile, top tip and rules) as Inspector-set fields and exposes each through two read-only
 * getters whose names differ only in the case of the first letter. Other code reaches these
 * getters through the single instance that the LMMonoSingleton<UGUIHelper> base provides. Four
 * static helpers need no instance: two open a page under a parent through WindowUIMgr.OpenPage,
 * and two close a window through WindowUIMgr.Close by its name.
 */
using UnityEngine;

namespace IxlaRio
{
    public class UGUIHelper : LMMonoSingleton<UGUIHelper>
    {
        /// <summary>
        /// The eight prefab fields are filled only in the Inspector through SerializeField. No code
        /// here assigns them, so an empty slot makes both of its getters return null.
        /// </summary>
        [SerializeField]
        private GameObject m_IxlaRioPagePrefab;

        [SerializeField]
        private GameObject m_IxlaRioChatPagePrefab;

        [SerializeField]
        private GameObject m_IxlaRioConfirmPagePrefab;

        [SerializeField]
        private GameObject m_IxlaRioHistoryPagePrefab;

        [SerializeField]
        private GameObject m_IxlaRioJackpotPagePrefab;

        [SerializeField]
        private GameObject m_IxlaRioProfilePagePrefab;

        [SerializeField]
        private GameObject m_IxlaRioTopTipPagePrefab;

        [SerializeField]
        private GameObject m_IxlaRioRulesPagePrefab;
        /// <summary>
        /// Each prefab has a getter in this spelling and another, starting lower case, that returns
        /// the same field. Either can be used, and both change together if the field changes.
        /// </summary>
        public GameObject IxlaRioPagePrefab
        {
            get
            {
                return m_IxlaRioPagePrefab;
            }
        }

        public GameObject IxlaRioHistoryPagePrefab
        {
            get
            {
                return m_IxlaRioHistoryPagePrefab;
            }
        }

        public GameObject IxlaRioChatPagePrefab
        {
            get
            {
                return m_IxlaRioChatPagePrefab;
            }
        }

        public GameObject IxlaRioRulesPagePrefab
        {
            get
            {
                return m_IxlaRioRulesPagePrefab;
            }
        }

        /// <summary>
        /// This field is public, static and not readonly, so any code can reassign it at run time
        /// and every reader then sees the new value.
        /// </summary>
        public static string S_ROOMPAGE_IXLARIO = "IxlaRioRoomPage";

        public GameObject ixlaRioChatPagePrefab
        {
            get
            {
                return m_IxlaRioChatPagePrefab;
            }
        }

        public GameObject ixlaRioTopTipPagePrefab
        {
            get
            {
                return m_IxlaRioTopTipPagePrefab;
            }
        }

        public GameObject IxlaRioTopTipPagePrefab
        {
            get
            {
                return m_IxlaRioTopTipPagePrefab;
            }
        }

        public GameObject IxlaRioJackpotPagePrefab
        {
            get
            {
                return m_IxlaRioJackpotPagePrefab;
            }
        }

        /// <summary>
        /// Returns exactly what WindowUIMgr.OpenPage returns for parent. AttachTo makes the same
        /// call, so the two can be used interchangeably.
        /// </summary>
        public static GameObject AttachWindow(GameObject parent)
        {
            return WindowUIMgr.OpenPage(parent);
        }

        /// <summary>
        /// Gets the ixlario profile page prefab.
        /// </summary>
        /// <value>The ixlario profile page prefab.</value>
        public GameObject IxlaRioProfilePagePrefab
        {
            get
            {
                return m_IxlaRioProfilePagePrefab;
            }
        }

        public GameObject ixlaRioProfilePagePrefab
        {
            get
            {
                return m_IxlaRioProfilePagePrefab;
            }
        }

        public GameObject IxlaRioConfirmPagePrefab
        {
            get
            {
                return m_IxlaRioConfirmPagePrefab;
            }
        }

        public GameObject ixlaRioRulesPagePrefab
        {
            get
            {
                return m_IxlaRioRulesPagePrefab;
            }
        }

        public GameObject ixlaRioPagePrefab
        {
            get
            {
                return m_IxlaRioPagePrefab;
            }
        }
      
        public GameObject ixlaRioJackpotPagePrefab
        {
            get
            {
                return m_IxlaRioJackpotPagePrefab;
            }
        }

        /// <summary>
        /// Closes by window.name rather than by reference, so WindowUIMgr has to find the window
        /// under that name. A null window throws NullReferenceException before the call. Close does
        /// exactly the same.
        /// </summary>
        public static void CloseWindow(GameObject window)
        {
            WindowUIMgr.Close(window.name);
        }

        public static GameObject AttachTo(GameObject parent)
        {
            return WindowUIMgr.OpenPage(parent);
        }

        public GameObject ixlaRioConfirmPagePrefab
        {
            get
            {
                return m_IxlaRioConfirmPagePrefab;
            }
        }

        public static void Close(GameObject window)
        {
            WindowUIMgr.Close(window.name);
        }

        public GameObject ixlaRioHistoryPagePrefab
        {
            get
            {
                return m_IxlaRioHistoryPagePrefab;
            }
        }
    }
}
