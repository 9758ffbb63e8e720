/*
 * Lists history records as rows and writes every record into two parallel lists, a horizontal and
 * a vertical content, each built from its own prefab. SetData casts the incoming object to
 * HistoryData, clears both lists unless the record is marked as an addition, and then adds one row
 * to each list. Each row keeps the room id as its GameObject name. Each row also gets a click
 * listener that reads the period and type back from the row and asks the root to request that
 * record's detail. Enabling the page moves both contents back to the origin.
 */
namespace Game7
{
    using System;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.UI;

    public class UIGame7DataHistory : UIGame7DataBase
    {
        public UIGame7DataHistory()
        {
        }

        /// <summary>
        /// Parents of the generated rows; WriteData expects a ScrollRect component two levels above
        /// each.
        /// </summary>
        [SerializeField] private GameObject mContentH;

        [SerializeField] private GameObject mContentV;
        [SerializeField] private GameObject mItemPrefabH;
        [SerializeField] private GameObject mItemPrefabV;
        private readonly string STR_FORMAT_WIN = "{WIN}";
        private readonly string STR_FORMAT_NUM = "{NUM}";


        public void SetData(object data)
        {
            // The cast throws InvalidCastException when data is not a HistoryData.
            var tHistoryData = (HistoryData) data;

            // When isAdd is false the old rows are cleared and replaced by this record; when isAdd
            // is true the record is appended after the existing rows.
            if (!tHistoryData.isAdd) { ClearAllChild(); }

            WriteData(mContentH, mItemPrefabH, tHistoryData);
            WriteData(mContentV, mItemPrefabV, tHistoryData);
        }

        /// <summary>
        /// Same steps as SetData.
        /// </summary>
        public void SetHistoryData(object data)
        {
            var tHistoryData = (HistoryData) data;

            if (!tHistoryData.isAdd) { ClearAllChild(); }

            WriteData(mContentH, mItemPrefabH, tHistoryData);
            WriteData(mContentV, mItemPrefabV, tHistoryData);
        }

        public void ClearAllData()
        {
            ClearAllChild();
        }

        private void Start()
        {
        }

        private void Refresh()
        {
        }

        private void ClearAllChild()
        {
            // Destroy takes effect at the end of the frame, so childCount does not shrink during
            // the loop and index i reaches every child.
            for (int i = 0; i < mContentH.transform.childCount; i++)
                Destroy(mContentH.transform.GetChild(i).gameObject);

            for (int i = 0; i < mContentV.transform.childCount; i++)
                Destroy(mContentV.transform.GetChild(i).gameObject);
        }

        public void ClearData()
        {
            ClearAllChild();
        }

        private void OnDestroy()
        {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }

        /// <summary>
        /// Same reference clearing as OnDestroy.
        /// </summary>
        private void ReleaseContent()
        {
            mContentH = null;
            mContentV = null;
            mItemPrefabH = null;
            mItemPrefabV = null;
        }

        /// <summary>
        /// Same reset as OnEnable.
        /// </summary>
        private void ResetContentPosition()
        {
            mContentH.transform.localPosition = Vector2.zero;
            mContentV.transform.localPosition = Vector2.zero;
        }

        /// <summary>
        /// Runs each time the page is activated, including through Show, so both lists start at the
        /// origin position.
        /// </summary>
        private void OnEnable()
        {
            mContentH.transform.localPosition = Vector2.zero;
            mContentV.transform.localPosition = Vector2.zero;
        }

        // Function used for clearing ContentH and ContentV's children before genertating again
        private void HandleClearAllChild()
        {
            // Same deferred-destroy loops as ClearAllChild.
            for (int i = 0; i < mContentH.transform.childCount; i++)
                Destroy(mContentH.transform.GetChild(i).gameObject);

            for (int i = 0; i < mContentV.transform.childCount; i++)
                Destroy(mContentV.transform.GetChild(i).gameObject);
        }

        private void WriteData(GameObject content, GameObject prefab, HistoryData data)
        {
            // A record with a null or empty periode adds no row.
            if (!string.IsNullOrEmpty(data.periode))
            {
                try
                {
                    GameObject item = Instantiate(prefab, content.transform);
                    // The row is activated before its texts are looked up, because
                    // GetComponentsInChildren without includeInactive skips inactive objects. The
                    // prefab needs at least five Text components in hierarchy order: game,
                    // periode, type, amount, balance.
                    item.SetActive(true);
                    item.GetComponentsInChildren<Text>()[0].text = data.game;
                    item.GetComponentsInChildren<Text>()[1].text = data.periode;
                    item.GetComponentsInChildren<Text>()[2].text = data.type;
                    item.GetComponentsInChildren<Text>()[3].text = NumberFormat.CoinFormat(data.amount);
                    item.GetComponentsInChildren<Text>()[4].text = NumberFormat.CoinFormat(data.balance);
                    // Amount and balance are formatted by NumberFormat.CoinFormat and then passed
                    // to AutoFixTextSize with 18.
                    UIGame7Config.AutoFixTextSize(item.GetComponentsInChildren<Text>()[3], 18);
                    UIGame7Config.AutoFixTextSize(item.GetComponentsInChildren<Text>()[4], 18);
                    // The room id is stored as the name because the click handler parses it back
                    // with int.TryParse.
                    item.name = data.roomId.ToString();
                    // A verticalNormalizedPosition of 1 scrolls the list to its top after each
                    // added row.
                    content.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;

                    // The lambda captures this row, so each button reports its own item.
                    item.GetComponent<Button>().onClick.AddListener(() => { HandleWinLoseClick(item.gameObject); });
                    UIGame7Root.Instance.AddXiahuaxian(item.GetComponentsInChildren<Text>()[2]);
                }
                catch (Exception exception)
                {
                    // Any failure is logged and not rethrown, and a row instantiated before the
                    // failure stays in the list.
                    Debug.LogError("history write data error" + exception.Message);
                }
            }
        }

        /// <summary>
        /// Same steps as WriteData.
        /// </summary>
        private void WriteItem(GameObject content, GameObject prefab, HistoryData data)
        {
            if (!string.IsNullOrEmpty(data.periode))
            {
                try
                {
                    GameObject item = Instantiate(prefab, content.transform);
                    item.SetActive(true);
                    item.GetComponentsInChildren<Text>()[0].text = data.game;
                    item.GetComponentsInChildren<Text>()[1].text = data.periode;
                    item.GetComponentsInChildren<Text>()[2].text = data.type;
                    item.GetComponentsInChildren<Text>()[3].text = NumberFormat.CoinFormat(data.amount);
                    item.GetComponentsInChildren<Text>()[4].text = NumberFormat.CoinFormat(data.balance);
                    UIGame7Config.AutoFixTextSize(item.GetComponentsInChildren<Text>()[3], 18);
                    UIGame7Config.AutoFixTextSize(item.GetComponentsInChildren<Text>()[4], 18);
                    item.name = data.roomId.ToString();
                    content.transform.parent.parent.GetComponent<ScrollRect>().verticalNormalizedPosition = 1f;

                    item.GetComponent<Button>().onClick.AddListener(() => { HandleWinLoseClick(item.gameObject); });
                    UIGame7Root.Instance.AddXiahuaxian(item.GetComponentsInChildren<Text>()[2]);
                }
                catch (Exception exception)
                {
                    Debug.LogError("history write data error" + exception.Message);
                }
            }
        }

        /// <summary>
        /// Transform.Find looks up the direct children named text_periode and text_type, and the
        /// room id is read from the row's name. Both int parses must succeed before
        /// SendHistoryDetail is called. For example, a periode text of 1024 and a name of 3 send
        /// (1024, type, 3), while a non-numeric periode sends nothing. A missing child raises an
        /// exception, which is caught and logged.
        /// </summary>
        private void HandleWinLoseClick(GameObject item)
        {
            try
            {
                int periode = 0;
                if (int.TryParse(item.transform.Find("text_periode").GetComponent<Text>().text, out periode))
                {
                    string type = item.transform.Find("text_type").GetComponent<Text>().text;
                    int roomId = 0;
                    if (int.TryParse(item.transform.name, out roomId))
                    {
                        UIGame7Root.Instance.SendHistoryDetail(periode, type, roomId);
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.LogError("win lose click error " + exception.Message);
            }
        }

        /// <summary>
        /// Same steps and results as HandleWinLoseClick.
        /// </summary>
        private void HandleItemClick(GameObject item)
        {
            try
            {
                int periode = 0;
                if (int.TryParse(item.transform.Find("text_periode").GetComponent<Text>().text, out periode))
                {
                    string type = item.transform.Find("text_type").GetComponent<Text>().text;
                    int roomId = 0;
                    if (int.TryParse(item.transform.name, out roomId))
                    {
                        UIGame7Root.Instance.SendHistoryDetail(periode, type, roomId);
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.LogError("win lose click error " + exception.Message);
            }
        }
    }
}
