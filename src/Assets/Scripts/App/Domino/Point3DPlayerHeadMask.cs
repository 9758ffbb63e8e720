/*
 * Draws a countdown ring over a player's head by driving the head-mask material's "_Angle" and
 * color. StartCountdown turns the server's remaining and total milliseconds into a start time on
 * the Time.realtimeSinceStartup clock and a length in seconds. Update then recomputes the elapsed
 * fraction every frame and hands it to RefreshMask. A timeout sound plays once when three seconds
 * or less remain. The object deactivates itself when time runs out or when StopCountdown is
 * called.
 */
using UnityEngine;

namespace IxlaRio
{
    public class Point3DPlayerHeadMask : MonoBehaviour
    {
        /// <summary>
        /// Elapsed fraction of the countdown: 0 at the start, growing toward 1 as time runs out.
        /// </summary>
        private float _curFillAmount = 1f;

        [SerializeField]
        private Material m_HeadMaskMaterial;

        /// <summary>
        /// The ring moves from blue at low fill to yellow at half fill and red from three quarters
        /// on.
        /// </summary>
        private static Color redColor = new Color(229f / 255f, 77f / 255f, 77f / 255f, 1f);
        private static Color yellowColor = new Color(234f / 255f, 222 / 255f, 62 / 255f, 1f);
        private static Color blueColor = new Color(97f / 255f, 236f / 255f, 110f / 255f, 1f);

        private float mStartChangeTime = 0f;    //开始倒计时的时间（包含秒数）
        private float mTotalTime = 0f;   				//倒计时的总时间
        private bool mIsStartFillAmount = false;   //是否开始倒计时
        private bool mIsPlayrLastThreeSound = false;   //是否已播放最后三秒音效
        private Coroutine mNoticCor = null;

        // Use this for initialization
        void Start()
        {

        }

        /// \brief 设置头像遮罩填充数值
        public void RefreshMask()
        {
            if (m_HeadMaskMaterial != null)
            {
                // The swept angle grows with elapsed time, so 0.25 gives 90 degrees.
                m_HeadMaskMaterial.SetFloat("_Angle", _curFillAmount * 360f);
            }

            if (_curFillAmount >= 0.75f)
            {
                m_HeadMaskMaterial.color = redColor;
            }
            else if (_curFillAmount >= 0.5f)
            {
                m_HeadMaskMaterial.color = yellowColor;
                // From 0.625 the color blends toward red, reaching full red at 0.75. For example,
                // fill 0.7 gives (0.7 - 0.625) * 8 = 0.6.
                m_HeadMaskMaterial.color = Color.Lerp(yellowColor, redColor, _curFillAmount < 0.625f ? 0f : (_curFillAmount - 0.625f) * 8f);
            }
            else
            {
                m_HeadMaskMaterial.color = blueColor;
                // Below 0.25 the ring stays pure blue, then blends to yellow by 0.5. For example,
                // fill 0.4 gives (0.4 - 0.25) * 4 = 0.6.
                m_HeadMaskMaterial.color = Color.Lerp(blueColor, yellowColor, _curFillAmount < 0.25f ? 0f : (_curFillAmount - 0.25f) * 4f);
            }
        }

        // Update is called once per frame
        void Update()
        {
            if (mIsStartFillAmount != false)
            {
                // Elapsed real seconds have passed the total, so the countdown is finished.
                if (Time.realtimeSinceStartup - mStartChangeTime > mTotalTime)
                {
                    mIsStartFillAmount = false;
                    gameObject.SetActive(false);

                    this.gameObject.SetActive(false);
                }
                else
                {
                    _curFillAmount = (Time.realtimeSinceStartup - mStartChangeTime) / mTotalTime;
                    this.RefreshMask();
                    if (mIsPlayrLastThreeSound == false)
                    {
                        // Remaining seconds are the total minus the elapsed time. The flag makes
                        // the sound fire only on the first frame at or under 3.
                        if (mTotalTime - (Time.realtimeSinceStartup - mStartChangeTime) <= 3)
                        {
                            LMMonoSingleton<SoundManager>.GetInstance().SetSEValue("domino_time_out");
                            mIsPlayrLastThreeSound = true;
                        }
                    }
                }
            }
        }

        public void StopCountdown()
        {
            mIsStartFillAmount = false;
            // Setting the sound flag stops a stale countdown from playing the timeout sound.
            mIsPlayrLastThreeSound = true;
            gameObject.SetActive(false);
            mStartChangeTime = -1;
        }

        private void OnDestroy()
        {
        }

        public void StartCountdown(int leftMs, int totalMs)
        {
            // The start time is backdated by the time already used. For example, leftMs 4000 and
            // totalMs 10000 put the start 6 s in the past, so the ring resumes at fill 0.6.
            mStartChangeTime = UnityEngine.Time.realtimeSinceStartup - (totalMs - leftMs) / 1000f; ;
            mTotalTime = totalMs / 1000f;
            gameObject.SetActive(true);
            gameObject.SetActive(true);
            _curFillAmount = 1.0f - (float)leftMs / (float)totalMs * 1.0f;
            this.RefreshMask();
            // Update only starts advancing after the initial mask has been drawn.
            mIsStartFillAmount = true;
            mIsPlayrLastThreeSound = false;
        }
    }
}
