/*
 * Shows one round's cards. setData writes each card's text through Game5Helper, replays an
 * optional particle effect and sets an optional sprite by index. It then activates the item.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace Game5
{
    /// <summary>
    /// 每局的牌
    /// </summary>
    public class UIGame5ResultItem : MonoBehaviour
    {
        [SerializeField] private Text[] mPokerArray = null;
        [SerializeField] private Image mFlushImage = null;
        [SerializeField] private GameObject mPaticObj = null;


        private void Start()
        {

        }

        //UI的数据初始化
        public void setData(int[] intArray,int flashImageName)
        {
            // Loops over the UI slots rather than the data. A slot with no matching value only
            // logs an error and keeps its old text, and extra data values are ignored.
            for (int i = 0; i < mPokerArray.Length; i++)
            {
                if (i < intArray.Length)
                {
                    mPokerArray[i].text = Game5Helper.GetStrFromPoken(intArray[i]);
                }
                else
                {
                    Debug.LogError("数据不一致 ！！！");
                }
            }

            // The effect object and its ParticleSystem may each be absent. The object is activated
            // first so Play can run.
            if (mPaticObj != null)
            {
                mPaticObj.SetActive(true);
                ParticleSystem mPartic = mPaticObj.GetComponent<ParticleSystem>();
                if (mPartic != null)
                {
                    mPartic.Play();
                }
            }

            if (mFlushImage != null)
            {
                mFlushImage.sprite = Game5Helper.GetFlashSpriteByIdx(flashImageName);
            }
            // Activation comes last, so the item is fully filled before it appears.
            gameObject.SetActive(true);
        }

        private void OnEnable()
        {
           
        }

        private void OnDisable()
        {

        }

        private void OnDestroy()
        {
            mPokerArray = null;
            mFlushImage = null;
            mPaticObj = null;
        }

    }

}
