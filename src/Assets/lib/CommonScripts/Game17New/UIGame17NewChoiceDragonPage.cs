/*
 * Drives a dragon-selection screen that exists as a horizontal and a vertical layout and keeps
 * both in step. A click on either layout maps the button index to a key in DcfManager.UIKeys and
 * passes that key to UIGame17NewRoot.Instance.SelectDragon. SetDragonSelectOpening resets the
 * screen: it hides the middle dragon, restarts a looping DOTween color flicker on the buttons and
 * shows the free game count. SetDragonSelectProduce then runs a timed coroutine that highlights
 * the chosen button, plays a full-screen particle effect in both layouts, hides both UI roots and
 * then invokes the supplied callback. LateUpdate samples the playing effect's time so that an
 * orientation change reported by UIWhirlScp can resume the effect in the other layout at the same
 * point.
 */
using DG.Tweening;
using Evrolia;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    public sealed class UIGame17NewChoiceDragonPage : MonoBehaviour
    {
        /// <summary>
        /// Optional; Start registers the orientation callback only when this is assigned.
        /// </summary>
        [SerializeField] private UIWhirlScp m_whirlScp;

        /// <summary>
        /// Indexed with the same button index as DcfManager.UIKeys, so sprite i must show the
        /// dragon for key i.
        /// </summary>
        [SerializeField] private Sprite[] m_DragonSpt;
        #region Horizontal
        [Header("Horizontal")]
        [SerializeField] private Image m_MidDragonSptH;
        /// <summary>
        /// The selection coroutine uses the same index i for this array, m_ChoiceDragonButtonV and
        /// both off-image arrays, so those must be at least as long as this one.
        /// </summary>
        [SerializeField] private Button[] m_ChoiceDragonButton;
        /// <summary>
        /// Shown over every button that was not chosen and hidden for the chosen one.
        /// </summary>
        [SerializeField] private GameObject[] m_DragonOffImgGoH;

        [SerializeField] private UIGame17ImageNumberText m_FreeGameAllowTimeAtSelectText;

        [SerializeField] private GameObject m_UIRootH;
        [SerializeField] private ParticleSystem m_FullScreenPSH;
        #endregion Horizontal

        #region Vertical
        [Header("Vertical")]
        [Space(10.0f)]
        [SerializeField] private Image m_MidDragonSptV;
        [SerializeField] private Button[] m_ChoiceDragonButtonV;
        [SerializeField] private GameObject[] m_DragonOffImgGoV;

        [SerializeField] private UIGame17ImageNumberText m_FreeGameAllowTimeAtSelectTextV;

        [SerializeField] private GameObject m_UIRootV;
        [SerializeField] private ParticleSystem m_FullScreenPSV;
        #endregion Vertical

        // ボタン点滅用色
        private Color _btnDefaultCol = Color.white;
        /// <summary>
        /// Mid grey at full alpha; unchosen buttons are left at this color after a selection.
        /// </summary>
        private Color _btnFlickCol = new Color(0.5f, 0.5f, 0.5f, 1.0f);
        // ボタン点滅用シーケンスリスト
        private List<Tweener> _btnFlickTwLst = new List<Tweener>();

        // アニメコルーチン
        private Coroutine _curAniCor;
        private Coroutine _curAniCorV;

        /// <summary>
        /// Last sampled time of whichever full-screen effect was playing, used to fast-forward the
        /// other layout's effect on an orientation change.
        /// </summary>
        public float psPlaybackTime;

        void Start()
        {
            if (this.m_ChoiceDragonButton != null)
            {
                for (int i = 0; i < this.m_ChoiceDragonButton.Length; i++)
                {
                    int index = i;              // ローカル変数で固定することで参照先を毎フレーム更新しても取得を可能にする
                    this.m_ChoiceDragonButton[i].onClick.AddListener(
                        () =>
                        {
                            // Both layouts call the same handler, so button i in either layout
                            // selects the same key.
                            UseParamDataSettingAsset(index);
                        }
                    );
                }
            }

            if (this.m_ChoiceDragonButtonV != null)
            {
                for (int i = 0; i < this.m_ChoiceDragonButtonV.Length; i++)
                {
                    int index = i;              // ローカル変数で固定することで参照先を毎フレーム更新しても取得を可能にする
                    this.m_ChoiceDragonButtonV[i].onClick.AddListener(
                        () =>
                        {
                            UseParamDataSettingAsset(index);
                        }
                    );
                }
            }

            if (m_whirlScp != null)
            {
                m_whirlScp.SetChangeDirectionMethod(ChangeDirectionCallback);
            }

            // Effects start stopped and inactive; ChangeDirectionCallback treats an active effect
            // object as an effect in progress.
            this.m_FullScreenPSH.Stop();
            this.m_FullScreenPSH.gameObject.SetActive(false);
            this.m_FullScreenPSV.Stop();
            this.m_FullScreenPSV.gameObject.SetActive(false);

            psPlaybackTime = 0.0f;
        }

        void LateUpdate()
        {
            // Horizontal is checked first, so while the coroutine has both effects playing, the
            // horizontal time is the one stored.
            if (this.m_FullScreenPSH.gameObject.activeSelf
                && this.m_FullScreenPSH.isPlaying)
            {
                psPlaybackTime = m_FullScreenPSH.time;
            }
            else if (this.m_FullScreenPSV.gameObject.activeSelf
                     && this.m_FullScreenPSV.isPlaying)
            {
                psPlaybackTime = m_FullScreenPSV.time;
            }
        }

        #region 縦横反転
        /// <summary>
        /// Acts only while the outgoing layout's effect object is active. Simulate with restart
        /// true runs the incoming system from its start up to psPlaybackTime, then Play continues
        /// it; for example, after 0.8 s of horizontal playback the vertical effect resumes at 0.8
        /// s.
        /// </summary>
        private void ChangeDirectionCallback(UIWhirlScp.WhirlDispState state)
        {
            if (state == UIWhirlScp.WhirlDispState.Vertical)
            {
                if (this.m_FullScreenPSH.gameObject.activeSelf)
                {
                    this.m_FullScreenPSH.Stop();
                    this.m_FullScreenPSV.Simulate(psPlaybackTime, false, true);
                    this.m_FullScreenPSV.Play();
                }
            }
            else
            {
                if (this.m_FullScreenPSV.gameObject.activeSelf)
                {
                    this.m_FullScreenPSV.Stop();
                    this.m_FullScreenPSH.Simulate(psPlaybackTime, false, true);
                    this.m_FullScreenPSH.Play();
                }
            }
        }
        #endregion

        #region ボタン押下時の挙動
        /// <summary>
        /// <para> ボタンが押された時の処理 </para>
        /// </summary>
        /// <param name="index"></param>
        private void UseParamDataSettingAsset(int index)
        {
            // 範囲チェック
            if ((index < 0) || (index >= DcfManager.UIKeys.Length))
            {
                // An index outside UIKeys is ignored, e.g. a fourth button when UIKeys has three
                // entries.
                return;
            }

            UIGame17NewRoot.Instance.SelectDragon(DcfManager.UIKeys[index]);
        }
        #endregion ボタン押下時の挙動

        #region ドラゴン種類選択演出
        public void SetDragonSelectProduce(string btnName, Action buy)
        {
            // The loop stops at the first match, so duplicate keys resolve to the lowest index;
            // btnName equal to UIKeys[1] gives btnNum 1.
            int btnNum = -1;

            for (int i = 0; i < DcfManager.UIKeys.Length && btnNum == -1; i++)
            {
                if (btnName == DcfManager.UIKeys[i])
                {
                    btnNum = i;
                }
            }

            // The handle is kept so StopCoroutine can cancel the sequence; starting another
            // overwrites it.
            _curAniCor = StartCoroutine(DragonSelectProduceCoroutine(btnNum, buy));
        }

        /// <summary>
        /// Cancelling mid-sequence skips the buy callback and leaves effects and UI roots in
        /// whatever state they had reached.
        /// </summary>
        public void StopCoroutine()
        {
            if (_curAniCor != null)
            {
                StopCoroutine(_curAniCor);
            }

            if (_curAniCorV != null)
            {
                StopCoroutine(_curAniCorV);
            }
        }

        /// <summary>
        /// <para> ドラゴンの種類選択をした時の演出 </para>
        /// </summary>
        /// <param name="btnIndex"></param>
        /// <returns></returns>
        private IEnumerator DragonSelectProduceCoroutine(int btnIndex, Action buy)
        {
            // ボタン点滅のシーケンスが登録されていればKill
            if (_btnFlickTwLst.Count > 0)
            {
                // Killing the flicker loops stops them from overwriting the fixed colors set
                // below.
                _btnFlickTwLst.ForEach(tw => { tw.Kill(); });

                _btnFlickTwLst.Clear();
            }

            //ボタンの点滅処理
            bool isOn = false;

            for (int i = 0; i < this.m_ChoiceDragonButton.Length; ++i)
            {
                // The chosen button stays white; all others are set to the grey flicker color.
                isOn = (i == btnIndex) ? true : false;

                //ボタンの色などの変更
                this.m_ChoiceDragonButton[i].transform.Find("image_bg").GetComponent<Image>().color = isOn ? _btnDefaultCol : _btnFlickCol;
                this.m_ChoiceDragonButton[i].transform.Find("image_text").GetComponent<Image>().color = isOn ? _btnDefaultCol : _btnFlickCol;

                this.m_ChoiceDragonButtonV[i].transform.Find("image_bg").GetComponent<Image>().color = isOn ? _btnDefaultCol : _btnFlickCol;
                this.m_ChoiceDragonButtonV[i].transform.Find("image_text").GetComponent<Image>().color = isOn ? _btnDefaultCol : _btnFlickCol;

                //箱をOnOffする
                this.m_DragonOffImgGoH[i].SetActive(!isOn);
                this.m_DragonOffImgGoV[i].SetActive(!isOn);
            }

            //真ん中のドラゴンのスプライトを変更する
            this.m_MidDragonSptH.sprite = m_DragonSpt[btnIndex];
            this.m_MidDragonSptH.gameObject.SetActive(true);
            //真ん中のドラゴンのスプライトを変更する
            this.m_MidDragonSptV.sprite = m_DragonSpt[btnIndex];
            this.m_MidDragonSptV.gameObject.SetActive(true);

            // 1秒待機
            yield return new WaitForSeconds(1.0f);

            // ここから彗星
            {
                // 演出を可視化する
                this.m_FullScreenPSH.gameObject.SetActive(true);
                // Both layouts' effects play regardless of orientation, so a switch mid-sequence
                // only needs the stop and resync in ChangeDirectionCallback.
                this.m_FullScreenPSH.Play();

                // 演出を可視化する
                this.m_FullScreenPSV.gameObject.SetActive(true);
                this.m_FullScreenPSV.Play();
            }

            // 2秒待機
            yield return new WaitForSeconds(2.0f);

            // Timeline: 1 s showing the choice, 2 s of effect, then both roots hide, 1 s more,
            // then effects stop and the callback runs, about 4 s in total.
            this.m_UIRootH.SetActive(false);

            this.m_UIRootV.SetActive(false);

            // 1秒待機
            yield return new WaitForSeconds(1.0f);

            // ここから彗星停止
            {
                this.m_FullScreenPSH.Stop();
                this.m_FullScreenPSH.gameObject.SetActive(false);

                this.m_FullScreenPSV.Stop();
                this.m_FullScreenPSV.gameObject.SetActive(false);
            }

            // ドラゴン選択イベント発行
            if (buy != null)
            {
                // Runs only when the whole sequence completes.
                buy();
            }
        }
        #endregion ドラゴン種類選択演出

        #region サプライズ演出からゲームへの遷移でおなじみ演出
        public void SetDragonSelectOpening(int num)
        {
            // The reset runs before any pending selection coroutine is stopped and before the
            // count is shown.
            ResetDragonSelectProduce();
            StopCoroutine();
            FreeGameAllowTimeAtSelect(num);
        }

        private void ResetDragonSelectProduce()
        {
            // The middle dragon stays hidden until the next selection sets its sprite.
            this.m_MidDragonSptH.gameObject.SetActive(false);

            this.m_MidDragonSptV.gameObject.SetActive(false);

            // ボタン点滅のシーケンスが登録されていればKill
            if (_btnFlickTwLst.Count > 0)
            {
                _btnFlickTwLst.ForEach(tw => { tw.Kill(); });

                _btnFlickTwLst.Clear();
            }

            // Each button adds two tweens, so with N horizontal and M vertical buttons the list
            // holds 2N + 2M tweens for later killing.
            foreach (Button button in m_ChoiceDragonButton)
            {
                // Each button needs children named image_bg and image_text carrying Image
                // components.
                _btnFlickTwLst.Add(FlickImageColor(button.transform.Find("image_bg").GetComponent<Image>()));
                _btnFlickTwLst.Add(FlickImageColor(button.transform.Find("image_text").GetComponent<Image>()));
            }

            foreach (Button button in m_ChoiceDragonButtonV)
            {
                _btnFlickTwLst.Add(FlickImageColor(button.transform.Find("image_bg").GetComponent<Image>()));
                _btnFlickTwLst.Add(FlickImageColor(button.transform.Find("image_text").GetComponent<Image>()));
            }
        }

        /// <summary>
        /// <para> 画像の色を点滅させる </para>
        /// </summary>
        /// <param name="image"></param>
        /// <returns></returns>
        private Tweener FlickImageColor(Image image)
        {
            // Resetting to white first makes each flicker start the same way: wait 0.5 s, fade to
            // grey over 1.5 s, fade back over 1.5 s, and repeat forever through the -1 Yoyo loop.
            image.color = _btnDefaultCol;
            return image.DOColor(_btnFlickCol, 1.5f)
                .SetEase(Ease.Linear)
                .SetLoops(-1, LoopType.Yoyo)
                .SetDelay(0.5f);
        }
        #endregion サプライズ演出からゲームへの遷移でおなじみ演出

        #region フリーゲーム回数表示
        /// <summary>
        /// <para> フリーゲームの残り回数表示 </para>
        /// </summary>
        public void FreeGameAllowTimeAtSelect(int num)
        {
            // Unity's object truth test skips a layout whose text reference is unassigned.
            if (this.m_FreeGameAllowTimeAtSelectText)
            {
                // Zero or a negative count hides the text while still writing the value; a count
                // of 3 shows "3".
                this.m_FreeGameAllowTimeAtSelectText.gameObject.SetActive((num > 0));
                this.m_FreeGameAllowTimeAtSelectText.text = num.ToString();
            }

            if (this.m_FreeGameAllowTimeAtSelectTextV)
            {
                this.m_FreeGameAllowTimeAtSelectTextV.gameObject.SetActive((num > 0));
                this.m_FreeGameAllowTimeAtSelectTextV.text = num.ToString();
            }
        }
        #endregion フリーゲーム回数表示
    }
}
