/*
 * A jackpot popup that counts the shown amount up from zero to the won sum, measured in real time
 * so it does not depend on Time.timeScale. ShowJackpot sets the counting window, plays the ribbon
 * particles and starts a delayed close. Update then refreshes the text every frame. A tap on the
 * mask during the count skips to the final amount; a later tap closes the page.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

namespace Game5
{
    public class UIGame5WinJackpotPage : MonoBehaviour
    {
        [SerializeField]
        private Text mContentText;
        [SerializeField]
        private GameObject mAnimatorGameObject;

        [SerializeField]
        private Button mCloseMask;
        [SerializeField]
        private ParticleSystem mPiaodaiPS;
        private float mShowNumberEndTime;
        private float mShowNumberStartTime;
        private int mShowMoney;
        private int mClosetTouchTime;

        private void UpdateShowMoneyText()
        {
            // Mathf.Lerp clamps the fraction to 0..1. With money 5000 and a 3-second window, 1.5 s
            // in gives 2500.
            int money = (int)Mathf.Lerp(0.0f, mShowMoney, (Time.realtimeSinceStartup - mShowNumberStartTime) / (mShowNumberEndTime - mShowNumberStartTime));
            // Once the end time is reached, the exact sum is shown. This also covers a window of
            // zero or negative length, where the division above is not usable.
            if (Time.realtimeSinceStartup >= mShowNumberEndTime)
            {
                money = mShowMoney;
            }
            // Pads to the digit count of the final sum, so with 5000 the value 25 shows as "0025".
            int moneyLen   = (mShowMoney + "").Length;       
            mContentText.text = (money + "").PadLeft(moneyLen, '0');
        }

        void Start()
        {
            mCloseMask.onClick.AddListener(UIAnimetorAnimationDoneCloseButtonOnClick);
        }

        void Update()
        {
            UpdateShowMoneyText();
        }

        /// <summary>
        /// WaitForSeconds uses scaled time, unlike the counting, which uses real time.
        /// </summary>
        IEnumerator StarCloseGame(float animatoreTime)
        {
            yield return new WaitForSeconds(animatoreTime);
            UIManager.CloseUI(UIManager.UIGame5WinJackpotAutoClosePage);
        }

        void UIAnimetorAnimationDoneCloseButtonOnClick()
        {
            if(mClosetTouchTime == 0 && Time.realtimeSinceStartup < mShowNumberEndTime + 0.2f)
            {
                // Moving the end time one second into the past makes this and every later update
                // show the full sum. It also makes the next tap take the close branch.
                mShowNumberEndTime = Time.realtimeSinceStartup - 1.0f;
                UpdateShowMoneyText();
                mAnimatorGameObject.SetActive(false);
            }
            else
            {
                UIManager.CloseUI(UIManager.UIGame5WinJackpotPage);
            }
        }

        void OnDestroy()
        {
            mContentText = null;
            mAnimatorGameObject = null;
            mPiaodaiPS = null;
        }

        void OnDisable()
        {

        }

        void OnEnable()
        {

        }

        public void ShowJackpot(int money, float animatorTime)//animatorTime 总时长使用animatorTime
        {
            // Counting ends 2 s before animatorTime, so the final sum stays on screen for those
            // last 2 s before the coroutine closes the page.
            mShowNumberEndTime = animatorTime - 2.0f + Time.realtimeSinceStartup;//然后开始数钱
            mShowNumberStartTime = Time.realtimeSinceStartup;
            mShowMoney = money;
            UpdateShowMoneyText();
            if (mPiaodaiPS != null)
            {
                mPiaodaiPS.Play();

            }
            StartCoroutine(StarCloseGame(animatorTime));
        }

    }
}
