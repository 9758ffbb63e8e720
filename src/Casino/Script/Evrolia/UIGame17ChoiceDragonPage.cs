/*
 * Runs the dragon-selection screen, which has parallel horizontal and vertical sets of buttons,
 * sprite animations, fire particles and canvases that are driven together. A button click reports
 * a dragon key to the game root. A later call to PlayDragonFire runs one coroutine per
 * orientation: the dragon animation plays, then its fire particles, then both canvases are hidden
 * and onFinish runs. StopAllDragonAni and ResetPage cancel that sequence. Particle sorting orders
 * are re-derived from the canvases when the object is enabled and when the whirl reports a
 * direction change, so the fire draws above the canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using Game17New;

namespace Evrolia
{
    public sealed class UIGame17ChoiceDragonPage : MonoBehaviour
    {
        /// <summary>
        /// Source of the orientation-change callback registered in Start, which triggers a
        /// recalculation of the particle sorting orders.
        /// </summary>
        [SerializeField]
        private UIWhirlScp m_whirlScp;
        [Header("Horizontal")]
        [SerializeField] private Button[] m_ChoiceDragonButton;
        [SerializeField] private UISpriteAnimation m_DragonWhiteAni;
        [SerializeField] private UISpriteAnimation m_DragonRedAni;
        [SerializeField] private UISpriteAnimation m_DragonBlackAni;
        [SerializeField] private UISpriteAnimation m_DragonYellowAni;
        [SerializeField] private UISpriteAnimation m_DragonBlueAni;
        [SerializeField] private ParticleSystem m_DragonFireWhitePS;
        [SerializeField] private ParticleSystem m_DragonFireRedPS;
        [SerializeField] private ParticleSystem m_DragonFireBlackPS;
        [SerializeField] private ParticleSystem m_DragonFireBluePS;
        [SerializeField] private ParticleSystem m_DragonFireYellowPS;
        [SerializeField] private Canvas m_DragonCanvas;
        [SerializeField] private UIGame17ImageNumberText m_FreeGameAllowTimeAtSelectText;

        /// <summary>
        /// Mirror of the horizontal set. Every operation below drives both sets, so each horizontal
        /// field needs its vertical twin to stay in step.
        /// </summary>
        [Header("Vertical")]
        [Space(10)]
        [SerializeField] private Button[] m_ChoiceDragonButtonV;
        [SerializeField] private UISpriteAnimation m_DragonWhiteAniV;
        [SerializeField] private UISpriteAnimation m_DragonRedAniV;
        [SerializeField] private UISpriteAnimation m_DragonBlackAniV;
        [SerializeField] private UISpriteAnimation m_DragonYellowAniV;
        [SerializeField] private UISpriteAnimation m_DragonBlueAniV;
        [SerializeField] private ParticleSystem m_DragonFireWhitePSV;
        [SerializeField] private ParticleSystem m_DragonFireRedPSV;
        [SerializeField] private ParticleSystem m_DragonFireBlackPSV;
        [SerializeField] private ParticleSystem m_DragonFireBluePSV;
        [SerializeField] private ParticleSystem m_DragonFireYellowPSV;
        [SerializeField] private Canvas m_DragonCanvasV;
        [SerializeField] private UIGame17ImageNumberText m_FreeGameAllowTimeAtSelectTextV;

        /// <summary>
        /// Handles kept only so StopAllDragonAni can cancel the running sequences, which also
        /// suppresses the pending onFinish callback.
        /// </summary>
        private Coroutine _curAniCor;
        private Coroutine _curAniCorV;

        /// <summary>
        /// Picks the four objects for the dragon whose key equals dragonName: key 0 is white, 1
        /// red, 2 black, 3 blue and 4 yellow. An unmatched name leaves all four null, so no
        /// animation plays and onFinish runs at once. A null name throws on CompareTo.
        /// </summary>
        internal void PlayDragonFire(string dragonName, System.Action onFinish)
        {
            UISpriteAnimation ani = null;
            ParticleSystem ps = null;
            UISpriteAnimation aniV = null;
            ParticleSystem psV = null;

            if (dragonName.CompareTo(DcfManager.UIKeys[0]) == 0)
            {
                ani = m_DragonWhiteAni;
                ps = m_DragonFireWhitePS;
                aniV = m_DragonWhiteAniV;
                psV = m_DragonFireWhitePSV;
            }
            else if (dragonName.CompareTo(DcfManager.UIKeys[1]) == 0)
            {
                ani = m_DragonRedAni;
                ps = m_DragonFireRedPS;
                aniV = m_DragonRedAniV;
                psV = m_DragonFireRedPSV;
            }
            else if (dragonName.CompareTo(DcfManager.UIKeys[2]) == 0)
            {
                ani = m_DragonBlackAni;
                ps = m_DragonFireBlackPS;
                aniV = m_DragonBlackAniV;
                psV = m_DragonFireBlackPSV;
            }
            else if (dragonName.CompareTo(DcfManager.UIKeys[4]) == 0)
            {
                ani = m_DragonYellowAni;
                ps = m_DragonFireYellowPS;
                aniV = m_DragonYellowAniV;
                psV = m_DragonFireYellowPSV;
            }
            else if (dragonName.CompareTo(DcfManager.UIKeys[3]) == 0)
            {
                ani = m_DragonBlueAni;
                ps = m_DragonFireBluePS;
                aniV = m_DragonBlueAniV;
                psV = m_DragonFireBluePSV;
            }

            // Only the horizontal coroutine receives onFinish and playSound. The fire sound and
            // the callback therefore happen once, not once per orientation.
            _curAniCor = StartCoroutine(DelayTurnOffAni(ani, ps, onFinish, true));

            // Asynchronously take care of vertical DragonAni and DragonPS
            _curAniCorV = StartCoroutine(DelayTurnOffAni(aniV, psV));
        }

        /// <summary>
        /// Cancels both coroutines before stopping each visual, so a half-finished sequence cannot
        /// later switch particles back on or call onFinish. The canvases hidden by DelayTurnOffAni
        /// are not re-shown here.
        /// </summary>
        internal void StopAllDragonAni()
        {
            if (_curAniCor != null)
            {
                StopCoroutine(_curAniCor);
            }
            if (_curAniCorV != null)
            {
                StopCoroutine(_curAniCorV);
            }
            if (m_DragonWhiteAni != null)
            {
                m_DragonWhiteAni.Stop();
            }
            if (m_DragonWhiteAniV != null)
            {
                m_DragonWhiteAniV.Stop();
            }
            if (m_DragonFireWhitePS != null)
            {
                m_DragonFireWhitePS.Stop();
                m_DragonFireWhitePS.gameObject.SetActive(false);
            }
            if (m_DragonFireWhitePSV != null)
            {
                m_DragonFireWhitePSV.Stop();
                m_DragonFireWhitePSV.gameObject.SetActive(false);
            }


            if (m_DragonRedAni != null)
            {
                m_DragonRedAni.Stop();
            }
            if (m_DragonRedAniV != null)
            {
                m_DragonRedAniV.Stop();
            }
            if (m_DragonFireRedPS != null)
            {
                m_DragonFireRedPS.Stop();
                m_DragonFireRedPS.gameObject.SetActive(false);
            }
            if (m_DragonFireRedPSV != null)
            {
                m_DragonFireRedPSV.Stop();
                m_DragonFireRedPSV.gameObject.SetActive(false);
            }


            if (m_DragonBlackAni != null)
            {
                m_DragonBlackAni.Stop();
            }
            if (m_DragonBlackAniV != null)
            {
                m_DragonBlackAniV.Stop();
            }
            if (m_DragonFireBlackPS != null)
            {
                m_DragonFireBlackPS.Stop();
                m_DragonFireBlackPS.gameObject.SetActive(false);
            }
            if (m_DragonFireBlackPSV != null)
            {
                m_DragonFireBlackPSV.Stop();
                m_DragonFireBlackPSV.gameObject.SetActive(false);
            }


            if (m_DragonYellowAni != null)
            {
                m_DragonYellowAni.Stop();
            }
            if (m_DragonYellowAniV != null)
            {
                m_DragonYellowAniV.Stop();
            }
            if (m_DragonFireBluePS != null)
            {
                m_DragonFireBluePS.Stop();
                m_DragonFireBluePS.gameObject.SetActive(false);
            }
            if (m_DragonFireBluePSV != null)
            {
                m_DragonFireBluePSV.Stop();
                m_DragonFireBluePSV.gameObject.SetActive(false);
            }


            if (m_DragonBlueAni != null)
            {
                m_DragonBlueAni.Stop();
            }
            if (m_DragonBlueAniV != null)
            {
                m_DragonBlueAniV.Stop();
            }
            if (m_DragonFireYellowPS != null)
            {
                m_DragonFireYellowPS.Stop();
                m_DragonFireYellowPS.gameObject.SetActive(false);
            }
            if (m_DragonFireYellowPSV != null)
            {
                m_DragonFireYellowPSV.Stop();
                m_DragonFireYellowPSV.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Ignores indices outside UIKeys. For example, a sixth button (index 5) with five keys
        /// does nothing.
        /// </summary>
        private void OnChoiceDragonClick(int index)
        {
            if (index < 0 || index >= DcfManager.UIKeys.Length)
            {
                return;
            }
            Game17New.UIGame17NewRoot.Instance.SelectDragon(DcfManager.UIKeys[index]);
        }

        /// <summary>
        /// Clears any running dragon sequence first, then refreshes the displayed allowance.
        /// </summary>
        internal void ResetPage(int allowTime)
        {
            StopAllDragonAni();
            SetFreeGameAllowTime(allowTime);
        }

        /// <summary>
        /// The state value is not used. Any direction change simply reapplies the sorting orders
        /// for whichever canvas is now in use.
        /// </summary>
        private void OnWhirlCallback(UIWhirlScp.WhirlDispState state)
        {
            ChangeParticleSystemOrderLayer();
        }

        /// <summary>
        /// Total time before cb is DragonAniTime plus twice DragonFireTime when both ani and ps are
        /// set. With ps null it is only DragonAniTime, and with ani null cb runs immediately
        /// without yielding.
        /// </summary>
        private IEnumerator DelayTurnOffAni(UISpriteAnimation ani, 
                                            ParticleSystem ps, 
                                            System.Action cb = null, 
                                            bool playSound = false)
        {
            if (ani != null)
            {
                ani.StartPlaying(true);
                yield return new WaitForSeconds(Game17NewConfig.DragonAniTime);
                
                if (ps != null)
                {
                    if (playSound == true)
                    {
                        SoundManager.GetInstance().PlaySE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_FREEGAME_FIRE);
                    }
                    // The particle object is activated before Play because StopAllDragonAni leaves
                    // it inactive.
                    ps.gameObject.SetActive(true);
                    ps.Play();
                    yield return new WaitForSeconds(Game17NewConfig.DragonFireTime);
                    // Both coroutines hide both canvases, so whichever reaches this point first
                    // hides the dragon UI for both orientations.
                    if (m_DragonCanvas != null)
                    {
                        m_DragonCanvas.gameObject.SetActive(false);
                    }
                    if (m_DragonCanvasV != null)
                    {
                        m_DragonCanvasV.gameObject.SetActive(false);
                    }
                    yield return new WaitForSeconds(Game17NewConfig.DragonFireTime);
                    ps.gameObject.SetActive(false);
                }
            }
            if (cb != null)
            {
                cb();
            }
        }

        /// <summary>
        /// A non-positive allowance hides the text, but the text is still updated. For example,
        /// allowTime 0 hides the label while setting it to "0".
        /// </summary>
        internal void SetFreeGameAllowTime(int allowTime)
        {
            if (m_FreeGameAllowTimeAtSelectText)
            {
                // Horizontal
                m_FreeGameAllowTimeAtSelectText.gameObject.SetActive(allowTime > 0);
                m_FreeGameAllowTimeAtSelectText.text = allowTime.ToString();
            }
            if (m_FreeGameAllowTimeAtSelectTextV)
            {
                // Vertical
                m_FreeGameAllowTimeAtSelectTextV.gameObject.SetActive(allowTime > 0);
                m_FreeGameAllowTimeAtSelectTextV.text = allowTime.ToString();
            }
        }

        /// <summary>
        /// Sets each particle renderer one above its canvas's sorting order so the fire draws over
        /// that canvas. For example, a canvas order of 5 gives the particles 6. Only m_DragonCanvas
        /// is checked for null before the vertical set is read from m_DragonCanvasV.
        /// </summary>
        private void ChangeParticleSystemOrderLayer()
        {
            if (m_DragonCanvas == null)
            {
                return;
            }

            /**
             * 將所有ParticleSystem移到同一個Canvas群組裡
             */
            // WhiteDragon
            if (m_DragonFireWhitePS != null)
            {
                m_DragonFireWhitePS.GetComponent<ParticleSystemRenderer>().sortingOrder = m_DragonCanvas.sortingOrder + 1;
            }
            if (m_DragonFireWhitePSV != null)
            {
                m_DragonFireWhitePSV.GetComponent<ParticleSystemRenderer>().sortingOrder = m_DragonCanvasV.sortingOrder + 1;
            }

            // RedDragon
            if (m_DragonFireRedPS != null)
            {
                m_DragonFireRedPS.GetComponent<ParticleSystemRenderer>().sortingOrder = m_DragonCanvas.sortingOrder + 1;
            }
            if (m_DragonFireRedPSV != null)
            {
                m_DragonFireRedPSV.GetComponent<ParticleSystemRenderer>().sortingOrder = m_DragonCanvasV.sortingOrder + 1;
            }

            // BlackDragon
            if (m_DragonFireBlackPS != null)
            {
                m_DragonFireBlackPS.GetComponent<ParticleSystemRenderer>().sortingOrder = m_DragonCanvas.sortingOrder + 1;
            }
            if (m_DragonFireBlackPSV != null)
            {
                m_DragonFireBlackPSV.GetComponent<ParticleSystemRenderer>().sortingOrder = m_DragonCanvasV.sortingOrder + 1;
            }


            // BlueDragon
            if (m_DragonFireBluePS != null)
            {
                m_DragonFireBluePS.GetComponent<ParticleSystemRenderer>().sortingOrder = m_DragonCanvas.sortingOrder + 1;
            }
            if (m_DragonFireBluePSV != null)
            {
                m_DragonFireBluePSV.GetComponent<ParticleSystemRenderer>().sortingOrder = m_DragonCanvasV.sortingOrder + 1;
            }


            // YellowDragon
            if (m_DragonFireYellowPS != null)
            {
                m_DragonFireYellowPS.GetComponent<ParticleSystemRenderer>().sortingOrder = m_DragonCanvas.sortingOrder + 1;
            }
            if (m_DragonFireYellowPSV != null)
            {
                m_DragonFireYellowPSV.GetComponent<ParticleSystemRenderer>().sortingOrder = m_DragonCanvasV.sortingOrder + 1;
            }
        }

        #region MonoBehaviour本身提供的functions.
        private void OnEnable()
        {
            // Invoked by method name after 0.01 seconds, so renaming
            // ChangeParticleSystemOrderLayer silently stops this call.
            Invoke("ChangeParticleSystemOrderLayer", 0.01f);
        }

        /// <summary>
        /// 初始化.
        /// </summary>
        private void Start()
        {
            // Horizontal
            if (m_ChoiceDragonButton != null)
            {
                for (int i = 0; i < m_ChoiceDragonButton.Length; i++)
                {
                    // The copy gives each lambda its own value. Capturing i directly would share
                    // one loop variable, and every button would pass the array length, which
                    // OnChoiceDragonClick then rejects.
                    int index = i;
                    m_ChoiceDragonButton[i].onClick.AddListener(() => OnChoiceDragonClick(index));
                }
            }
            // Vertical
            if (m_ChoiceDragonButtonV != null)
            {
                for (int i = 0; i < m_ChoiceDragonButtonV.Length; i++)
                {
                    int index = i;
                    // The vertical buttons use the same index-to-key mapping as the horizontal
                    // ones, so both orientations select the same dragon for the same position.
                    m_ChoiceDragonButtonV[i].onClick.AddListener(() => OnChoiceDragonClick(index));
                }
            }
            if (m_whirlScp)
            {
                // 設定陀螺轉盤回呼函式.
                m_whirlScp.SetChangeDirectionMethod(OnWhirlCallback);
            }
        }
        #endregion
    }
}
