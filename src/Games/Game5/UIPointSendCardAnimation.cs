using UnityEngine;

namespace IxlaRio
{
    /// <summary>The dominoes flying to a seat of the 2D table while they are dealt.</summary>
    public class UIPointSendCardAnimation : MonoBehaviour
    {
        [SerializeField] private GameObject mFlyCardObj;

        public void PlaySendCardAniamtion()
        {
            mFlyCardObj.SetActive(true);
        }

        public void StopSendCardAniamtion()
        {
            mFlyCardObj.SetActive(false);
        }
    }
}
