using UnityEngine;

namespace Game7
{
    /// <summary>Turns the table between landscape and portrait: each has its own layout, one shown at a time.</summary>
    public class UIGame7WhirlManager : MonoBehaviour
    {
        [SerializeField]
        private GameObject mHorizontalRoot;
        [SerializeField]
        private GameObject mVerticalRoot;

        enSceneStatus mCurStatus = enSceneStatus.HorizontalScreen;
        enTableType mTableType = enTableType.T50;

        public void InitWhirl(enTableType tableType, enSceneStatus status)
        {
            mTableType = tableType;
            Apply(status);
        }

        /// <summary>Turns the table to that way; false when it is already held so.</summary>
        public bool ChangeWhirl(enSceneStatus status)
        {
            if (status == mCurStatus)
            {
                return false;
            }
            Apply(status);
            return true;
        }

        public enSceneStatus GetCurScenceStatus()
        {
            return mCurStatus;
        }

        public enTableType GetTableType()
        {
            return mTableType;
        }

        void Apply(enSceneStatus status)
        {
            mCurStatus = status;
            bool vertical = status == enSceneStatus.VerticalScreen;
            mHorizontalRoot.SetActive(!vertical);
            mVerticalRoot.SetActive(vertical);
            Screen.orientation = vertical ? ScreenOrientation.Portrait : ScreenOrientation.LandscapeLeft;
        }
    }
}
