/*
 * Puts a localized string from the LocManager_FIVEDRAGONNEW table into the Text on the same
 * GameObject. The text is refreshed in OnEnable, and whenever SetLoc or mUpdateLocType changes
 * locID.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game17New

{
    public class UGUIGame17NewLocText : MonoBehaviour
    {

        public int locID = 0;
        public FenbeNex.GameLocType locType = 0;
        public void DoUpdateText()
        {
            string strVal = string.Empty;
            // A locID of zero or less produces an empty string, which clears the Text.
            if (locID > 0)
            {
                if (locID > 0)
                    strVal = LMMonoSingleton<LocManager>.GetInstance().GetText<LocManager_FIVEDRAGONNEW>(locID);
                else
                    strVal = LMMonoSingleton<LocManager>.GetInstance().GetText<LocManager_FIVEDRAGONNEW>((int)locType);
            }
            if (strVal != null && strVal.Length > 0)
            {
                // Turns table markers into display characters: "<br>" becomes a newline and "<cm>"
                // becomes a comma.
                strVal = strVal.Replace("<br>", "\n");
                strVal = strVal.Replace("<cm>", ",");

                if (GetComponent<Text>() != null)
                    GetComponent<Text>().text = strVal;
                else
                    Debug.Log("-------------loc error---------" + gameObject.name);
            }
            else
                GetComponent<Text>().text = string.Empty;
        }

        public void SetLoc(int val)
        {
            locID = val;
            DoUpdateText();
        }
        void Start()
        {

        }
        void OnEnable()
        {
            DoUpdateText();
        }

        /// <summary>
        /// Uses the enum's integer value as the table id.
        /// </summary>
        public void mUpdateLocType(FenbeNex.GameLocType val)
        {
            locID = (int)val;
            DoUpdateText();
        }
    }
}
