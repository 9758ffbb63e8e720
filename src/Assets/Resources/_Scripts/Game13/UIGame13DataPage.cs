using UnityEngine;

namespace Game13
{
    /// <summary>A data page beside the sic bo table (history, record, payment, rule): the table's buttons open and
    /// close it; the page keeps the last data the server sent it.</summary>
    public class UIGame13DataPage : MonoBehaviour
    {
        /// <summary>Opens the page, or closes it when it is open; true when it is now open.</summary>
        public bool Open(bool vertical)
        {
            bool open = !gameObject.activeSelf;
            gameObject.SetActive(open);
            if (open)
            {
                OnOpen();
            }
            return open;
        }

        public void Close()
        {
            gameObject.SetActive(false);
        }

        protected virtual void OnOpen()
        {
        }

        protected static string Text(LocKey key, params object[] args)
        {
            return string.Format(LMMonoSingleton<LocManager>.GetInstance().GetText(key), args);
        }
    }
}
