/*
 * Keeps four child data pages so that at most one is visible at a time: payout, statistic,
 * history, and a second payout component switched into limit mode. MyStart or init must run first,
 * because they locate the pages in the hierarchy, initialize the statistic page and close all
 * four. CurShowingPage records the visible page, and ShowDataPage closes it before opening
 * another. The default and special openers act only while no page is showing. Incoming data is
 * routed by enDataPageType to the matching page's SetData.
 */
namespace Game7
{
    using UnityEngine;
    using UnityEngine.UI;

    public class UIGame7DataBase : MonoBehaviour
    {
        public UIGame7DataBase()
        {
        }

        /// <summary>
        /// These are filled by MyStart or init, and every method that uses them needs one of those
        /// to have run first.
        /// </summary>
        private UIGame7DataPayout mDataPayout;
        private UIGame7DataStatistic mDataStatistic;
        private UIGame7DataHistory mDataHistory;
        private UIGame7DataPayout mDataLimit;
        /// <summary>
        /// The page now visible, or null when none is; ShowDataPage, the default openers and
        /// SpecialOpen all branch on this value.
        /// </summary>
        private UIGame7DataBase CurShowingPage = null;

        public void MyStart()
        {
            // GetComponentInChildren searches this object and its descendants depth first and by
            // default skips inactive objects, so the pages must be active when this runs; they are
            // closed below.
            mDataPayout = GetComponentInChildren<UIGame7DataPayout>();
            mDataStatistic = GetComponentInChildren<UIGame7DataStatistic>();
            mDataHistory = GetComponentInChildren<UIGame7DataHistory>();
            // The second UIGame7DataPayout in the same depth-first order becomes the limit page,
            // while the first one, found above, stays the payout page; with fewer than two the
            // index throws IndexOutOfRangeException.
            mDataLimit = GetComponentsInChildren<UIGame7DataPayout>()[1];
            mDataLimit.CurType = UIGame7DataPayout.PayoutOrLimit.Limit;

            // Closing every page leaves CurShowingPage null, which lets OpenDefaultPage and
            // SpecialOpen open a page afterwards.
            mDataStatistic.Init();
            mDataPayout.Close();
            mDataStatistic.Close();
            mDataHistory.Close();
            mDataLimit.Close();
        }

        private void OnDestroy()
        {
            mDataPayout = null;
            mDataStatistic = null;
            mDataHistory = null;
            mDataLimit = null;
            CurShowingPage = null;
        }

        private void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// Hides every page and clears the current page, so the default and special openers can act
        /// again.
        /// </summary>
        public void CloseAllPage()
        {
            CurShowingPage = null;
            mDataHistory.Close();
            mDataStatistic.Close();
            mDataPayout.Close();
            mDataLimit.Close();
        }

        /// <summary>
        /// Picks one of the four page fields in ShowDataPage and in the data routers.
        /// </summary>
        public enum enDataPageType 
        {
            Payout,
            Statistic,
            History,
            Limit,
        }

        public bool CurIsHistoryPageOpen()
        {
            return CurShowingPage == mDataHistory;
        }

        public bool CurPageIsHistory
        {
            get { return CurShowingPage == mDataHistory; }
        }

        /// <summary>
        /// Show and Close switch this object's own GameObject; ShowDataPage calls them on the page
        /// instance held in CurShowingPage.
        /// </summary>
        private void Show()
        {
            gameObject.SetActive(true);
        }

        public void OpenDefaultPage()
        {
            // The payout page opens only when nothing is showing and the root reports the Idle
            // scene status; otherwise nothing changes, so a page already chosen is not replaced.
            if (CurShowingPage == null && UIGame7Root.Instance.GetCurScenceStatus() == enSceneStatus.Idle)
            {
                // Set Payout Page as default scene
                CurShowingPage = mDataPayout;
                CurShowingPage.Show();
            }
        }

        // Function used for hiding all pages
        public void ShowNoPageSelect()
        {
            CurShowingPage = null;
            mDataHistory.Close();
            mDataStatistic.Close();
            mDataPayout.Close();
            mDataLimit.Close();
        }

        // Function used for opening default page
        public void DefaultShowDetail()
        {
            if (CurShowingPage == null && UIGame7Root.Instance.GetCurScenceStatus() == enSceneStatus.Idle)
            {
                // Set Payout Page as default scene
                CurShowingPage = mDataPayout;
                CurShowingPage.Show();
            }
        }

        /// <summary>
        /// The current page is closed first, so at most one page is visible. With toggle set,
        /// asking for the page already shown leaves every page closed and returns false. For
        /// example, with History showing, (History, true) closes it and returns false, while
        /// (Payout, true) closes History, shows Payout and returns true. Without toggle, the
        /// requested page is shown even if it was already current. type must be one of the four
        /// declared values, or db stays null when Show is reached.
        /// </summary>
        public bool ShowDataPage(enDataPageType type, bool toggle)
        {
            UIGame7DataBase db = null;

            if (CurShowingPage != null) { CurShowingPage.Close(); }

            switch (type)
            {
                case enDataPageType.Payout:
                    db = mDataPayout;
                    break;
                case enDataPageType.Statistic:
                    db = mDataStatistic;
                    break;
                case enDataPageType.History:
                    db = mDataHistory;
                    break;
                case enDataPageType.Limit:
                    db = mDataLimit;
                    break;
            }

            if (toggle)
            {
                if (CurShowingPage != db) { CurShowingPage = db; }
                else { CurShowingPage = null; return false; }
            }
            else { CurShowingPage = db; }

            CurShowingPage.Show();

            return true;
        }

        /// <summary>
        /// Forwards to the history page, which destroys its generated rows.
        /// </summary>
        public void ClearData()
        {
            mDataHistory.ClearData();
        }

        private void HandleClickShowChart()
        {
            gameObject.SetActive(true);
        }

        /// <summary>
        /// Repeats MyStart's lookup and closing and needs the same two payout components.
        /// </summary>
        public void init()
        {
            mDataPayout = GetComponentInChildren<UIGame7DataPayout>();
            mDataStatistic = GetComponentInChildren<UIGame7DataStatistic>();
            mDataHistory = GetComponentInChildren<UIGame7DataHistory>();
            mDataLimit = GetComponentsInChildren<UIGame7DataPayout>()[1];
            mDataLimit.CurType = UIGame7DataPayout.PayoutOrLimit.Limit;

            mDataStatistic.Init();
            mDataPayout.Close();
            mDataStatistic.Close();
            mDataHistory.Close();
            mDataLimit.Close();
        }

        /// <summary>
        /// data is passed through unchanged, so its runtime type must match what the chosen page
        /// casts to; the history page casts it to HistoryData.
        /// </summary>
        public void SetPageData(enDataPageType type, object data)
        {
            switch (type)
            {
                case enDataPageType.Payout:
                    mDataPayout.SetData(data);
                    break;

                case enDataPageType.Statistic:
                    mDataStatistic.SetData(data);
                    break;

                case enDataPageType.History:
                    mDataHistory.SetData(data);
                    break;

                case enDataPageType.Limit:
                    mDataLimit.SetData(data);
                    break;
            }
        }

        /// <summary>
        /// Opens the page without toggling, and only when none is showing; the result reports
        /// whether it opened.
        /// </summary>
        public bool SpecialOpen(enDataPageType type)
        {
            if (CurShowingPage == null)
            {
                ShowDataPage(type, false);
                return true;
            }
            return false;
        }

        public bool IsHistoryPageShowing()
        {
            return CurShowingPage == mDataHistory;
        }

        private void ClearReferences()
        {
            mDataPayout = null;
            mDataStatistic = null;
            mDataHistory = null;
            mDataLimit = null;
            CurShowingPage = null;
        }

        public void SetData(enDataPageType type, object data)
        {
            switch (type)
            {
                case enDataPageType.Payout:
                    mDataPayout.SetData(data);
                    break;

                case enDataPageType.Statistic:
                    mDataStatistic.SetData(data);
                    break;

                case enDataPageType.History:
                    mDataHistory.SetData(data);
                    break;

                case enDataPageType.Limit:
                    mDataLimit.SetData(data);
                    break;
            }
        }

        /// <summary>
        /// Same steps and results as ShowDataPage.
        /// </summary>
        public bool ShowDataPage_1(enDataPageType type, bool toggle)
        {
            UIGame7DataBase db = null;

            if (CurShowingPage != null) { CurShowingPage.Close(); }

            switch (type)
            {
                case enDataPageType.Payout:
                    db = mDataPayout;
                    break;
                case enDataPageType.Statistic:
                    db = mDataStatistic;
                    break;
                case enDataPageType.History:
                    db = mDataHistory;
                    break;
                case enDataPageType.Limit:
                    db = mDataLimit;
                    break;
            }

            if (toggle)
            {
                if (CurShowingPage != db) { CurShowingPage = db; }
                else { CurShowingPage = null; return false; }
            }
            else { CurShowingPage = db; }

            CurShowingPage.Show();

            return true;
        }

        /// <summary>
        /// Opens through ShowDataPage under the same no-page-showing condition as SpecialOpen.
        /// </summary>
        public bool SpecialOpen_1(enDataPageType type)
        {
            if (CurShowingPage == null)
            {
                ShowDataPage(type, false);
                return true;
            }
            return false;
        }

        public void ClearData_1()
        {
            mDataHistory.ClearData();
        }

        public bool CurIsStatisticPageOpen()
        {
            return CurShowingPage == mDataStatistic;
        }

        public bool CurPageIsStatistic()
        {
            return CurShowingPage == mDataStatistic;
        }

        public bool CurPageIsHistory_1()
        {
            return CurShowingPage == mDataHistory;
        }

        private void Close()
        {
            gameObject.SetActive(false);
        }
    }
}
