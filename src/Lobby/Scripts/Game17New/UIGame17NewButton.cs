/*
 * Drives the slot game's bottom bar of buttons, which exists in two mirrored layouts, an H set and
 * a V set, kept in step by setting both from every method. MyStart must run once before use: it
 * hides the menus, builds the auto-spin choice list and wires every click handler, and OnDestroy
 * undoes most of that wiring. Clicks play a click sound and then forward to
 * UIGame17NewRoot.Instance, or to the callbacks that the owner assigns. The owner pushes game
 * state back through RefreshButtons, InitBetMenu, EnableBetButtons and DisableBetButtons and the
 * visibility setters. DOTween handles the slide-in menu and the spinning stop icon, and the tween
 * handles live in small arrays with slot 0 for H and slot 1 for V.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
namespace Game17New
{
    internal sealed partial class UIGame17NewButton : MonoBehaviour
    {
        /// <summary>
        /// Running menu scale tweens, slot 0 for the H menu root and slot 1 for the V one; a slot
        /// is cleared by its OnComplete callback so ShowMenu only kills tweens that are still
        /// running.
        /// </summary>
        private Tweener[] _menuTw = new Tweener[2];

        /// <summary>
        /// Target scale of an open menu; opening and closing change only Y, so the menu folds
        /// between zero and full height without changing width.
        /// </summary>
        private Vector3 _menuShow = new Vector3(1f, 1f, 1f);

        /// <summary>
        /// Target scale of a closed menu: Y is 0, so the root stays active but takes up no height.
        /// </summary>
        private Vector3 _menuHide = new Vector3(1f, 0f, 1f);

        [UnityEngine.SerializeField]
        private Button m_RefreshButton;

        [Header("Menu - H")]
        [UnityEngine.SerializeField]
        private GameObject m_MenuRootGoH;

        [UnityEngine.SerializeField]
        private GameObject m_MenuBtnMaskGoH;

        [UnityEngine.SerializeField]
        private Button m_MenuBtnH;

        [UnityEngine.SerializeField]
        private Button m_LeaveButtonH;

        [UnityEngine.SerializeField]
        private Button m_MusicButtonH;

        [UnityEngine.SerializeField]
        private Button m_BankButtonH;

        [UnityEngine.SerializeField]
        private Button m_RuleBtnH;

        [Header("Menu - V")]
        [UnityEngine.SerializeField]
        private GameObject m_MenuRootGoV;

        [UnityEngine.SerializeField]
        private GameObject m_MenuBtnMaskGoV;

        [UnityEngine.SerializeField]
        private Button m_MenuBtnV;

        [UnityEngine.SerializeField]
        private Button m_LeaveButtonV;

        [UnityEngine.SerializeField]
        private Button m_MusicButtonV;

        [UnityEngine.SerializeField]
        private Button m_BankButtonV;

        [UnityEngine.SerializeField]
        private Button m_RuleBtnV;

        [Header("Gamble")]
        [UnityEngine.SerializeField]
        private Button m_GambleButtonH;

        [UnityEngine.SerializeField]
        private Button m_GambleButtonV;

        [Header("Bet - H")]
        [UnityEngine.SerializeField]
        private Button m_BetAddButtonH;

        [UnityEngine.SerializeField]
        private Button m_BetCutButtonH;

        [UnityEngine.SerializeField]
        private Button m_BetMenuButtonH;

        [UnityEngine.SerializeField]
        private GameObject m_BetMenuRootH;

        [UnityEngine.SerializeField]
        private GameObject m_BetMenuButtonPrefabH;

        [Header("Bet - V")]
        [UnityEngine.SerializeField]
        private Button m_BetAddButtonV;

        [UnityEngine.SerializeField]
        private Button m_BetCutButtonV;

        /// <summary>
        /// Filled by InitBetMenu and indexed by bet position; ToggleBetMenu reads it, so the bet
        /// menu must not be opened before InitBetMenu has run with a non-empty list.
        /// </summary>
        private Button[] _BetMenuButtonsH;

        private Button[] _BetMenuButtonsV;

        [Header("Auto - H")]
        [UnityEngine.SerializeField]
        private Button m_AutoButtonH;

        [UnityEngine.SerializeField]
        private Text m_AutoTimesTxtH;

        [UnityEngine.SerializeField]
        private GameObject m_AutoSelectRootGoH;

        [UnityEngine.SerializeField]
        private GameObject m_AutoSelectItemPrefabH;

        /// <summary>
        /// Auto-spin choice items, one per entry in _spinCnt and in the same order;
        /// CreateAutoSelectItems only instantiates the items that are missing.
        /// </summary>
        private List<GameObject> _autoSelectItemCacheH = new List<GameObject>();

        [Header("Auto - V")]
        [UnityEngine.SerializeField]
        private Button m_AutoButtonV;

        [UnityEngine.SerializeField]
        private Text m_AutoTimesTxtV;

        [UnityEngine.SerializeField]
        private GameObject m_AutoSelectRootGoV;

        [UnityEngine.SerializeField]
        private GameObject m_AutoSelectItemPrefabV;

        private List<GameObject> _autoSelectItemCacheV = new List<GameObject>();

        [Header("Trubo")]
        [UnityEngine.SerializeField]
        private Button m_TurboH;

        [UnityEngine.SerializeField]
        private Button m_TurboV;

        [Header("Spin")]
        [UnityEngine.SerializeField]
        private Button m_SpinButtonH;

        [UnityEngine.SerializeField]
        private Button m_SpinButtonV;

        /// <summary>
        /// Spin button faces picked by SetSpinButton: 0 disabled, 1 ready, 2 turbo, 3 auto, 4 auto
        /// with turbo. The list must hold at least five entries, and each needs children named
        /// icon_spin and icon_stop.
        /// </summary>
        [UnityEngine.SerializeField]
        private List<GameObject> m_SpinImgGoLstH = new List<GameObject>();

        [UnityEngine.SerializeField]
        private List<GameObject> m_SpinImgGoLstV = new List<GameObject>();

        /// <summary>
        /// Looping stop-icon rotations, slot 0 for H and slot 1 for V, killed and rebuilt on every
        /// SetSpinButton call.
        /// </summary>
        private Tweener[] _spinTurnTW = new Tweener[2];

        [Header("Free")]
        [UnityEngine.SerializeField]
        private Button m_FreeGameButtonH;

        [UnityEngine.SerializeField]
        private Button m_FreeGameButtonV;

        /// <summary>
        /// Auto-spin counts offered to the player, shown top to bottom in this order; the chosen
        /// value goes to onAutoSelectClick unchanged.
        /// </summary>
        private int[] _spinCnt = new int[]
        {
            999,
            500,
            200,
            100,
            50
        };

        /// <summary>
        /// Label used for an auto-spin entry whose count is -1.
        /// </summary>
        private string _spinInfinity = "∞";

        [Header("Special")]
        [UnityEngine.SerializeField]
        private Button m_SpecialForSkipAniButtonH;

        [UnityEngine.SerializeField]
        private Button m_SpecialForSkipAniButtonV;

        /// <summary>
        /// Asked when the auto button is clicked: true makes the click stop auto play and reset the
        /// button, false toggles the count selection list. If it is unset, the click only plays the
        /// sound.
        /// </summary>
        internal Func<bool> onAutoClickCheck;

        internal Action onTurboClick;

        /// <summary>
        /// Receives the number of spins from the chosen auto-select item, after both selection
        /// lists have been hidden.
        /// </summary>
        internal Action<int> onAutoSelectClick;

        /// <summary>
        /// Clears the H slot once the close tween has finished, so the next ShowMenu does not try
        /// to kill a finished tween.
        /// </summary>
        private void OnMenuHideCompleteH()
        {
            _menuTw[0] = null;
        }

        private void OnBetAddClickH()
        {
            ChangeBet(1);
        }

        private void OnRefreshClick()
        {
            global::LMMonoSingleton<global::SoundManager>.GetInstance().PlaySE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_CLICK);
            UIGame17NewRoot.Instance.OnRequestRefreshBalance();
        }

        /// <summary>
        /// Bet plus and minus buttons in both sets share this path; step is +1 or -1, and the root
        /// decides how the bet actually moves.
        /// </summary>
        private void ChangeBet(int step)
        {
            global::LMMonoSingleton<global::SoundManager>.GetInstance().PlaySE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_CLICK);
            UIGame17NewRoot.Instance.OnClickChangeBet(step);
        }

        /// <summary>
        /// Clicks while IsMyPlayNow is false are dropped silently, with no sound.
        /// </summary>
        private void OnGambleClick()
        {
            if (UIGame17NewRoot.Instance.IsMyPlayNow)
            {
                global::LMMonoSingleton<global::SoundManager>.GetInstance().PlaySE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_CLICK);
                UIGame17NewRoot.Instance.OpenGamblePage();
            }
        }

        /// <summary>
        /// Outside the common game the click does nothing at all. Inside it, onAutoClickCheck
        /// decides between stopping auto play and showing the count list.
        /// </summary>
        private void OnAutoButtonClick()
        {
            if (!UIGame17NewRoot.Instance.IsInCommonGame())
            {
                return;
            }
            global::LMMonoSingleton<global::SoundManager>.GetInstance().PlaySE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_CLICK);
            if (onAutoClickCheck != null)
            {
                if (!onAutoClickCheck())
                {
                    // Passing false means toggle: an open list closes and a closed one opens.
                    ToggleAutoSelect(false);
                }
                else
                {
                    UIGame17NewRoot.Instance.StopAutoPlay();
                    // times is -1 here, but the count text is hidden because isAuto is false.
                    SetAutoButton(false, -1);
                }
            }
        }

        /// <summary>
        /// On is full white, off is a grey tint at half alpha; both turbo buttons always get the
        /// same colour.
        /// </summary>
        private void SetTurboImage(bool isTurbo)
        {
            Color color = isTurbo ? Color.white : new Color(0.78431374f, 0.78431374f, 0.78431374f, 0.5f);
            m_TurboH.GetComponent<Image>().color = color;
            m_TurboV.GetComponent<Image>().color = color;
        }

        private void InitAutoSelectItems()
        {
            CreateAutoSelectItems(m_AutoSelectItemPrefabH, m_AutoSelectRootGoH, _autoSelectItemCacheH);
            CreateAutoSelectItems(m_AutoSelectItemPrefabV, m_AutoSelectRootGoV, _autoSelectItemCacheV);
        }

        internal void DisableBetButtons()
        {
            SetBetButtonsInteractable(false);
        }

        /// <summary>
        /// Flips background music and keeps the icon in sync: a playing track is paused and the
        /// muted icon shown, otherwise the track resumes.
        /// </summary>
        private void OnMusicClick()
        {
            if (global::LMMonoSingleton<global::SoundManager>.GetInstance().IsBGMPlaying())
            {
                global::LMMonoSingleton<global::SoundManager>.GetInstance().PauseBGM();
                SetMuteImage(true);
                return;
            }
            global::LMMonoSingleton<global::SoundManager>.GetInstance().UnPauseBGM();
            SetMuteImage(false);
        }

        /// <summary>
        /// Shows or hides the button that opens the bet list; only the H set has this button.
        /// </summary>
        internal void SetBetMenuButtonVisible(bool visible)
        {
            m_BetMenuButtonH.gameObject.SetActive(visible);
        }

        private void OnSpinClick()
        {
            UIGame17NewRoot.Instance.OnClickStart();
        }

        private void SetTurboInteractable(bool interactable)
        {
            m_TurboH.interactable = interactable;
            m_TurboV.interactable = interactable;
        }

        /// <summary>
        /// The full-area skip button reuses the start action, so a click during play goes to
        /// OnClickStart like the spin button does, but only while IsMyPlayNow is true.
        /// </summary>
        private void OnSkipAnimationClick()
        {
            if (UIGame17NewRoot.Instance.IsMyPlayNow)
            {
                global::LMMonoSingleton<global::SoundManager>.GetInstance().PlaySE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_CLICK);
                UIGame17NewRoot.Instance.OnClickStart();
            }
        }

        /// <summary>
        /// Single entry point for redrawing the play controls from game state. Auto stays clickable
        /// while spinning only if auto play is on, so a running auto session can be stopped
        /// mid-spin; turbo is locked during any spin. For example, canSpin true, isSpinning true,
        /// isTurbo false, isAuto false gives face 1 showing the stop icon, with auto and turbo both
        /// disabled.
        /// </summary>
        internal void RefreshButtons(bool canSpin, bool isSpinning, bool isTurbo, bool isAuto, int autoTimes, bool animateStop)
        {
            SetSpinButton(canSpin, isSpinning, isTurbo, isAuto, autoTimes, animateStop);
            SetAutoButton(isAuto, autoTimes);
            SetAutoInteractable(isAuto || !isSpinning);
            SetTurboImage(isTurbo);
            SetTurboInteractable(!isSpinning);
        }

        /// <summary>
        /// Always closes the bet list; forceHide skips the idle check that opening would need.
        /// </summary>
        internal void HideBetMenu()
        {
            ToggleBetMenu(true);
        }

        /// <summary>
        /// Both selection lists are closed before the callback runs, so the callback sees them
        /// hidden whatever it does next.
        /// </summary>
        private void OnAutoSelectItemClick(int times)
        {
            global::LMMonoSingleton<global::SoundManager>.GetInstance().PlaySE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_CLICK);
            m_AutoSelectRootGoH.SetActive(false);
            m_AutoSelectRootGoV.SetActive(false);
            if (onAutoSelectClick != null)
            {
                onAutoSelectClick(times);
            }
        }

        /// <summary>
        /// Visibility of the bank buttons follows the login manager's cashier flag, which is read
        /// once for each set.
        /// </summary>
        private void RefreshBankButton()
        {
            m_BankButtonH.gameObject.SetActive(global::LMMonoSingleton<global::LoginManager>.GetInstance().getIsShowCashier());
            m_BankButtonV.gameObject.SetActive(global::LMMonoSingleton<global::LoginManager>.GetInstance().getIsShowCashier());
        }

        /// <summary>
        /// Closes the list if it is open or forceHide is set. Otherwise it opens only when the root
        /// reports idle in the common game. The current bet is marked by matching each button's
        /// GameObject name, set in CreateBetMenuButton, against FormatBet of BetCount, and the
        /// button with the equal name gets its img_on child shown.
        /// </summary>
        private void ToggleBetMenu(bool forceHide = false)
        {
            if (m_BetMenuRootH.activeSelf || forceHide)
            {
                m_BetMenuRootH.SetActive(false);
                return;
            }
            if (!UIGame17NewRoot.Instance.IsIdleInCommonGame())
            {
                return;
            }
            m_BetMenuRootH.SetActive(true);
            string b = FormatBet(UIGame17NewRoot.Instance.BetCount);
            for (int i = 0; i < _BetMenuButtonsH.Length; i++)
            {
                _BetMenuButtonsH[i].transform.Find("img_on").gameObject.SetActive(_BetMenuButtonsH[i].gameObject.name == b);
            }
        }

        private void OnBetAddClickV()
        {
            ChangeBet(1);
        }

        private void OnMenuShowCompleteH()
        {
            _menuTw[0] = null;
        }

        /// <summary>
        /// Ignored, with no sound, unless IsMyPlayNow is true. The turbo state change itself
        /// happens in onTurboClick, and the image changes only when the owner calls RefreshButtons.
        /// </summary>
        private void OnTurboButtonClick()
        {
            if (!UIGame17NewRoot.Instance.IsMyPlayNow)
            {
                return;
            }
            global::LMMonoSingleton<global::SoundManager>.GetInstance().PlaySE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_CLICK);
            if (onTurboClick != null)
            {
                onTurboClick();
            }
        }

        /// <summary>
        /// Rebuilds the spin button from scratch on each call: it kills the old rotations, hides
        /// every face, then shows exactly one face in each set. The checks run in priority order,
        /// so auto with turbo beats turbo alone, which beats auto alone, and canSpin is only looked
        /// at when neither mode is on. Any exception, such as a face list shorter than five or a
        /// missing child, is logged and leaves the button partly updated.
        /// </summary>
        private void SetSpinButton(bool canSpin, bool isSpinning, bool isTurbo, bool isAuto, int autoTimes, bool animateStop)
        {
            try
            {
                for (int i = 0; i < _spinTurnTW.Length; i++)
                {
                    if (_spinTurnTW[i] != null)
                    {
                        // Kill with complete set to true jumps the tween to its end values before
                        // removing it, so the icon is not left part way through a turn.
                        TweenExtensions.Kill(_spinTurnTW[i], true);
                        _spinTurnTW[i] = null;
                    }
                }
                m_SpinImgGoLstH.ForEach(delegate (GameObject go)
                {
                    go.SetActive(false);
                });
                m_SpinImgGoLstV.ForEach(delegate (GameObject go)
                {
                    go.SetActive(false);
                });
                int index = 0;
                if (isAuto && isTurbo)
                {
                    index = 4;
                }
                else if (isTurbo)
                {
                    index = 2;
                }
                else if (isAuto)
                {
                    index = 3;
                }
                else if (!canSpin)
                {
                    index = 0;
                }
                else
                {
                    index = 1;
                }
                m_SpinImgGoLstH[index].SetActive(true);
                m_SpinImgGoLstH[index].transform.Find("icon_spin").gameObject.SetActive(!isSpinning);
                m_SpinImgGoLstH[index].transform.Find("icon_stop").gameObject.SetActive(isSpinning);
                m_SpinImgGoLstV[index].SetActive(true);
                m_SpinImgGoLstV[index].transform.Find("icon_spin").gameObject.SetActive(!isSpinning);
                m_SpinImgGoLstV[index].transform.Find("icon_stop").gameObject.SetActive(isSpinning);
                // Turning off the Button component, rather than interactable, blocks clicks
                // without switching the button to its disabled colour; the skip buttons follow the
                // same canSpin gate.
                m_SpinButtonH.enabled = canSpin;
                m_SpinButtonV.enabled = canSpin;
                m_SpecialForSkipAniButtonH.enabled = canSpin;
                m_SpecialForSkipAniButtonV.enabled = canSpin;
                // The stop icon turns only while auto play is on and the caller asks for it: one
                // full -360 degree Z turn per second, looping forever until the next SetSpinButton
                // call kills it.
                if (animateStop && isAuto)
                {
                    _spinTurnTW[0] = m_SpinImgGoLstH[index].transform.Find("icon_stop").DOLocalRotate(new Vector3(0f, 0f, -360f), 1f, RotateMode.FastBeyond360).SetLoops(-1);
                    _spinTurnTW[1] = m_SpinImgGoLstV[index].transform.Find("icon_stop").DOLocalRotate(new Vector3(0f, 0f, -360f), 1f, RotateMode.FastBeyond360).SetLoops(-1);
                }
            }
            catch (Exception ex)
            {
                Debug.LogError("set spain button error! " + ex.Message);
            }
        }

        /// <summary>
        /// Covers the bet list button, which exists only in the H set, plus the plus and minus
        /// buttons of both sets.
        /// </summary>
        private void SetBetButtonsInteractable(bool interactable)
        {
            m_BetMenuButtonH.interactable = interactable;
            m_BetCutButtonH.interactable = interactable;
            m_BetCutButtonV.interactable = interactable;
            m_BetAddButtonH.interactable = interactable;
            m_BetAddButtonV.interactable = interactable;
        }

        /// <summary>
        /// Each music button must have children named ic_on and ic_off; exactly one of them is
        /// shown. A missing child is logged, not thrown.
        /// </summary>
        internal void SetMuteImage(bool muted)
        {
            try
            {
                m_MusicButtonH.transform.Find("ic_on").gameObject.SetActive(!muted);
                m_MusicButtonH.transform.Find("ic_off").gameObject.SetActive(muted);
                m_MusicButtonV.transform.Find("ic_on").gameObject.SetActive(!muted);
                m_MusicButtonV.transform.Find("ic_off").gameObject.SetActive(muted);
            }
            catch (Exception ex)
            {
                Debug.LogError("change mute button image error ." + ex.Message);
            }
        }

        /// <summary>
        /// Instantiates one bet list entry under root and names it with its label text, because
        /// ToggleBetMenu later finds the selected entry by that name. The index is captured in the
        /// click handler, so a click sends that bet position to RequestChangeBet. If any step
        /// fails, the half-built object is destroyed and null is returned.
        /// </summary>
        private Button CreateBetMenuButton(GameObject prefab, GameObject root, int siblingIndex, int index, string text)
        {
            GameObject gameObject = null;
            try
            {
                gameObject = UnityEngine.Object.Instantiate<GameObject>(prefab, root.transform);
                gameObject.name = text;
                gameObject.SetActive(true);
                gameObject.transform.localScale = Vector3.one;
                // InitBetMenu passes bets.Length - i, so with three bets index 2 goes to sibling
                // 1, index 1 to sibling 2 and index 0 to sibling 3, which lists the highest index
                // first.
                gameObject.transform.SetSiblingIndex(siblingIndex);
                Button component = gameObject.GetComponent<Button>();
                component.onClick.AddListener(delegate
                {
                    OnBetMenuItemClick(index);
                });
                component.GetComponentInChildren<Text>().text = text;
                return component;
            }
            catch (Exception ex)
            {
                Debug.LogError("error : " + ex.Message);
                if (gameObject != null)
                {
                    UnityEngine.Object.Destroy(gameObject);
                }
            }
            return null;
        }

        private void OnMenuHideCompleteV()
        {
            _menuTw[1] = null;
        }

        /// <summary>
        /// The H mask's active state is the open flag for both menus, so a click opens a closed
        /// menu and closes an open one.
        /// </summary>
        private void OnMenuClick()
        {
            global::LMMonoSingleton<global::SoundManager>.GetInstance().PlaySE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_CLICK);
            ShowMenu(!m_MenuBtnMaskGoH.activeSelf);
        }

        private void OnBetCutClickH()
        {
            ChangeBet(-1);
        }

        /// <summary>
        /// The refresh button is optional in the scene, so it is null-checked; the bank buttons are
        /// not.
        /// </summary>
        internal void SetBankButtonVisible(bool visible)
        {
            m_BankButtonH.gameObject.SetActive(visible);
            m_BankButtonV.gameObject.SetActive(visible);
            if (m_RefreshButton != null)
            {
                m_RefreshButton.gameObject.SetActive(visible);
            }
        }

        /// <summary>
        /// The menu is closed first so it does not stay open behind the bank page.
        /// </summary>
        private void OnBankClick()
        {
            global::LMMonoSingleton<global::SoundManager>.GetInstance().PlaySE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_CLICK);
            ShowMenu(false);
            MathExtension.OpenBankPage(true);
        }

        /// <summary>
        /// The H root's active state decides the toggle for both sets; forceHide always closes.
        /// </summary>
        internal void ToggleAutoSelect(bool forceHide = false)
        {
            if (m_AutoSelectRootGoH.activeSelf || forceHide)
            {
                m_AutoSelectRootGoH.SetActive(false);
                m_AutoSelectRootGoV.SetActive(false);
                return;
            }
            m_AutoSelectRootGoH.SetActive(true);
            m_AutoSelectRootGoV.SetActive(true);
        }

        /// <summary>
        /// A live root whose IsOpenGamble is false forces the buttons hidden whatever the caller
        /// asked for. With no root instance, the caller's value is used as is.
        /// </summary>
        internal void SetGambleButtonVisible(bool visible)
        {
            if (UIGame17NewRoot.Instance != null && !UIGame17NewRoot.Instance.IsOpenGamble)
            {
                visible = false;
            }
            m_GambleButtonH.gameObject.SetActive(visible);
            m_GambleButtonV.gameObject.SetActive(visible);
        }

        /// <summary>
        /// A fresh UnityAction built from the same method compares equal to the one added in
        /// MyStart, so RemoveListener finds it; for the remaining buttons RemoveAllListeners is
        /// used instead.
        /// </summary>
        private void OnDestroy()
        {
            m_MenuBtnH.onClick.RemoveListener(new UnityAction(OnMenuClick));
            m_MenuBtnV.onClick.RemoveListener(new UnityAction(OnMenuClick));
            m_LeaveButtonH.onClick.RemoveListener(new UnityAction(OnLeaveClick));
            m_LeaveButtonV.onClick.RemoveListener(new UnityAction(OnLeaveClick));
            m_MusicButtonH.onClick.RemoveListener(new UnityAction(OnMusicClick));
            m_MusicButtonV.onClick.RemoveListener(new UnityAction(OnMusicClick));
            m_BankButtonH.onClick.RemoveListener(new UnityAction(OnBankClick));
            m_BankButtonV.onClick.RemoveListener(new UnityAction(OnBankClick));
            m_RuleBtnH.onClick.RemoveListener(new UnityAction(OnRuleClick));
            m_RuleBtnV.onClick.RemoveListener(new UnityAction(OnRuleClick));
            m_GambleButtonH.onClick.RemoveListener(new UnityAction(OnGambleClick));
            m_GambleButtonV.onClick.RemoveListener(new UnityAction(OnGambleClick));
            m_BetAddButtonH.onClick.RemoveAllListeners();
            m_BetAddButtonV.onClick.RemoveAllListeners();
            m_BetCutButtonH.onClick.RemoveAllListeners();
            m_BetCutButtonV.onClick.RemoveAllListeners();
            m_BetMenuButtonH.onClick.RemoveAllListeners();
            m_TurboH.onClick.RemoveAllListeners();
            m_TurboV.onClick.RemoveAllListeners();
            m_SpinButtonH.onClick.RemoveAllListeners();
            m_SpinButtonV.onClick.RemoveAllListeners();
            m_SpecialForSkipAniButtonH.onClick.RemoveAllListeners();
            m_SpecialForSkipAniButtonV.onClick.RemoveAllListeners();
            m_FreeGameButtonH.onClick.RemoveAllListeners();
            m_FreeGameButtonV.onClick.RemoveAllListeners();
        }

        /// <summary>
        /// Free game start needs IsMyPlayNow; without it the click is silent.
        /// </summary>
        private void OnFreeGameClick()
        {
            if (UIGame17NewRoot.Instance.IsMyPlayNow)
            {
                global::LMMonoSingleton<global::SoundManager>.GetInstance().PlaySE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_CLICK);
                UIGame17NewRoot.Instance.StartFreeGame();
            }
        }

        /// <summary>
        /// Null or empty lists and a missing prefab or root are ignored. The arrays are sized by
        /// the first call that gets this far and are reused afterwards. Existing entries only get
        /// new labels, missing ones are created, and entries past the new count are hidden. Each
        /// label is the bet divided by 10 and cut to an integer: 250 shows "25" and 125 shows "12".
        /// </summary>
        internal void InitBetMenu(int[] bets)
        {
            if (bets == null || bets.Length == 0)
            {
                return;
            }
            if (m_BetMenuButtonPrefabH == null || m_BetMenuRootH == null)
            {
                return;
            }
            if (_BetMenuButtonsH == null)
            {
                _BetMenuButtonsH = new Button[bets.Length];
            }
            if (_BetMenuButtonsV == null)
            {
                _BetMenuButtonsV = new Button[bets.Length];
            }
            // Runs from the last bet down to the first so the sibling indices given to
            // CreateBetMenuButton come out in the order traced there.
            for (int i = bets.Length - 1; i >= 0; i--)
            {
                string text = FormatBet(bets[i] / 10f);
                if (_BetMenuButtonsH[i] != null)
                {
                    _BetMenuButtonsH[i].GetComponentInChildren<Text>().text = text;
                }
                else
                {
                    _BetMenuButtonsH[i] = CreateBetMenuButton(m_BetMenuButtonPrefabH, m_BetMenuRootH, bets.Length - i, i, text);
                }
            }
            for (int j = bets.Length; j < _BetMenuButtonsH.Length; j++)
            {
                _BetMenuButtonsH[j].gameObject.SetActive(false);
                if (_BetMenuButtonsV[j] != null)
                {
                    _BetMenuButtonsV[j].gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Truncates toward zero rather than rounding, so 12.9 becomes "12". Button names and the
        /// selection check both go through it, so they always match in format.
        /// </summary>
        private string FormatBet(float bet)
        {
            return ((int)bet).ToString();
        }

        /// <summary>
        /// Must be called once by the owner before the bar is used. The menus start closed, and the
        /// mute icon is synced with whether music is already playing before the music listener is
        /// added. InitAutoSelectItems builds the count lists and leaves their roots hidden. The
        /// refresh button is wired only if it is assigned.
        /// </summary>
        internal void MyStart()
        {
            m_MenuRootGoH.SetActive(false);
            m_MenuRootGoV.SetActive(false);
            m_MenuBtnMaskGoH.SetActive(false);
            m_MenuBtnMaskGoV.SetActive(false);
            m_MenuBtnH.onClick.AddListener(new UnityAction(OnMenuClick));
            m_MenuBtnV.onClick.AddListener(new UnityAction(OnMenuClick));
            m_LeaveButtonH.onClick.AddListener(new UnityAction(OnLeaveClick));
            m_LeaveButtonV.onClick.AddListener(new UnityAction(OnLeaveClick));
            SetMuteImage(!global::LMMonoSingleton<global::SoundManager>.GetInstance().IsBGMPlaying());
            m_MusicButtonH.onClick.AddListener(new UnityAction(OnMusicClick));
            m_MusicButtonV.onClick.AddListener(new UnityAction(OnMusicClick));
            RefreshBankButton();
            m_BankButtonH.onClick.AddListener(new UnityAction(OnBankClick));
            m_BankButtonV.onClick.AddListener(new UnityAction(OnBankClick));
            m_RuleBtnH.onClick.AddListener(new UnityAction(OnRuleClick));
            m_RuleBtnV.onClick.AddListener(new UnityAction(OnRuleClick));
            m_GambleButtonH.onClick.AddListener(new UnityAction(OnGambleClick));
            m_GambleButtonV.onClick.AddListener(new UnityAction(OnGambleClick));
            m_BetAddButtonH.onClick.AddListener(new UnityAction(OnBetAddClickH));
            m_BetAddButtonV.onClick.AddListener(new UnityAction(OnBetAddClickV));
            m_BetCutButtonH.onClick.AddListener(new UnityAction(OnBetCutClickH));
            m_BetCutButtonV.onClick.AddListener(new UnityAction(OnBetCutClickV));
            m_BetMenuButtonH.onClick.AddListener(new UnityAction(OnBetMenuClick));
            InitAutoSelectItems();
            m_AutoButtonH.onClick.AddListener(new UnityAction(OnAutoButtonClick));
            m_AutoButtonV.onClick.AddListener(new UnityAction(OnAutoButtonClick));
            m_TurboH.onClick.AddListener(new UnityAction(OnTurboButtonClick));
            m_TurboV.onClick.AddListener(new UnityAction(OnTurboButtonClick));
            m_SpinButtonH.onClick.AddListener(new UnityAction(OnSpinClick));
            m_SpinButtonV.onClick.AddListener(new UnityAction(OnSpinClick));
            m_FreeGameButtonH.onClick.AddListener(new UnityAction(OnFreeGameClick));
            m_FreeGameButtonV.onClick.AddListener(new UnityAction(OnFreeGameClick));
            m_SpecialForSkipAniButtonH.onClick.AddListener(new UnityAction(OnSkipAnimationClick));
            m_SpecialForSkipAniButtonV.onClick.AddListener(new UnityAction(OnSkipAnimationClick));
            if (m_RefreshButton != null)
            {
                m_RefreshButton.onClick.AddListener(new UnityAction(OnRefreshClick));
            }
        }

        /// <summary>
        /// Each auto button needs an img_auto_on child. The count text is written even when hidden,
        /// so with the default -1 it holds "-1" until auto play starts again.
        /// </summary>
        private void SetAutoButton(bool isAuto, int times = -1)
        {
            try
            {
                m_AutoButtonH.transform.Find("img_auto_on").gameObject.SetActive(isAuto);
                m_AutoButtonV.transform.Find("img_auto_on").gameObject.SetActive(isAuto);
                m_AutoTimesTxtH.gameObject.SetActive(isAuto);
                m_AutoTimesTxtH.text = times.ToString();
                m_AutoTimesTxtV.gameObject.SetActive(isAuto);
                m_AutoTimesTxtV.text = times.ToString();
            }
            catch (Exception ex)
            {
                Debug.LogError("set auto button error! " + ex.Message);
            }
        }

        /// <summary>
        /// Opening still depends on ToggleBetMenu's idle check, so this click can play its sound
        /// and change nothing.
        /// </summary>
        private void OnBetMenuClick()
        {
            global::LMMonoSingleton<global::SoundManager>.GetInstance().PlaySE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_CLICK);
            ToggleBetMenu(false);
        }

        private void OnBetCutClickV()
        {
            ChangeBet(-1);
        }

        internal void EnableBetButtons()
        {
            SetBetButtonsInteractable(true);
        }

        /// <summary>
        /// Closes the menu before handing the back action to the root.
        /// </summary>
        private void OnLeaveClick()
        {
            global::LMMonoSingleton<global::SoundManager>.GetInstance().PlaySE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_CLICK);
            ShowMenu(false);
            UIGame17NewRoot.Instance.OnBackButton();
        }

        /// <summary>
        /// Does nothing if the menu is already in the asked state, judged by the H mask. Opening
        /// activates the roots and masks, then scales both roots to full height over 0.1 seconds.
        /// Closing hides only the masks and scales the roots down to zero height, so the roots stay
        /// active. A running tween is killed without completing, so a reversed animation starts
        /// from the current scale.
        /// </summary>
        private void ShowMenu(bool show)
        {
            if (show)
            {
                if (m_MenuBtnMaskGoH.activeSelf)
                {
                    return;
                }
                m_MenuBtnMaskGoH.SetActive(true);
                m_MenuBtnMaskGoV.SetActive(true);
                m_MenuRootGoH.SetActive(true);
                m_MenuRootGoV.SetActive(true);
                if (_menuTw[0] != null)
                {
                    TweenExtensions.Kill(_menuTw[0], false);
                }
                RectTransform rt = m_MenuRootGoH.transform as RectTransform;
                _menuTw[0] = TweenSettingsExtensions.OnComplete<Tweener>(rt.DOScale(_menuShow, 0.1f), new TweenCallback(OnMenuShowCompleteH));
                if (_menuTw[1] != null)
                {
                    TweenExtensions.Kill(_menuTw[1], false);
                }
                RectTransform rt2 = m_MenuRootGoV.transform as RectTransform;
                _menuTw[1] = TweenSettingsExtensions.OnComplete<Tweener>(rt2.DOScale(_menuShow, 0.1f), new TweenCallback(OnMenuShowCompleteV));
                return;
            }
            else
            {
                if (!m_MenuBtnMaskGoH.activeSelf)
                {
                    return;
                }
                m_MenuBtnMaskGoH.SetActive(false);
                m_MenuBtnMaskGoV.SetActive(false);
                if (_menuTw[0] != null)
                {
                    TweenExtensions.Kill(_menuTw[0], false);
                }
                RectTransform rt3 = m_MenuRootGoH.transform as RectTransform;
                _menuTw[0] = TweenSettingsExtensions.OnComplete<Tweener>(rt3.DOScale(_menuHide, 0.1f), new TweenCallback(OnMenuHideCompleteH));
                if (_menuTw[1] != null)
                {
                    TweenExtensions.Kill(_menuTw[1], false);
                }
                RectTransform rt4 = m_MenuRootGoV.transform as RectTransform;
                _menuTw[1] = TweenSettingsExtensions.OnComplete<Tweener>(rt4.DOScale(_menuHide, 0.1f), new TweenCallback(OnMenuHideCompleteV));
                return;
            }
        }

        private void OnMenuShowCompleteV()
        {
            _menuTw[1] = null;
        }

        /// <summary>
        /// Both auto buttons always share one interactable state, set from RefreshButtons.
        /// </summary>
        private void SetAutoInteractable(bool interactable)
        {
            m_AutoButtonH.interactable = interactable;
            m_AutoButtonV.interactable = interactable;
        }

        /// <summary>
        /// The list position goes straight to the root; a list click has no sound of its own and
        /// does not close the list.
        /// </summary>
        private void OnBetMenuItemClick(int index)
        {
            UIGame17NewRoot.Instance.RequestChangeBet(index);
        }

        /// <summary>
        /// The root is hidden first, even when nothing needs building. Missing items are
        /// instantiated at the end until the cache matches _spinCnt, then each item gets its label
        /// and a handler. The times local is declared inside the loop, so every handler captures
        /// its own count rather than the last one. A null prefab with too few cached items stops
        /// the build, and the items are left without labels or handlers.
        /// </summary>
        private void CreateAutoSelectItems(GameObject prefab, GameObject root, List<GameObject> cache)
        {
            if (root == null)
            {
                return;
            }
            root.SetActive(false);
            if (_spinCnt.Length == cache.Count)
            {
                return;
            }
            if (_spinCnt.Length > cache.Count)
            {
                if (prefab == null)
                {
                    return;
                }
                int count = _spinCnt.Length - cache.Count;
                GameObject item = null;
                for (int i = 0; i < count; i++)
                {
                    item = UnityEngine.Object.Instantiate<GameObject>(prefab, root.transform);
                    item.transform.localScale = Vector3.one;
                    item.transform.SetAsLastSibling();
                    cache.Add(item);
                }
            }
            for (int j = 0; j < _spinCnt.Length; j++)
            {
                int times = _spinCnt[j];
                cache[j].transform.GetComponentInChildren<Text>().text = times == -1 ? _spinInfinity : times.ToString();
                cache[j].transform.GetComponent<Button>().onClick.AddListener(delegate
                {
                    OnAutoSelectItemClick(times);
                });
                cache[j].SetActive(true);
            }
        }

        /// <summary>
        /// Closes the menu before the root opens the rules.
        /// </summary>
        private void OnRuleClick()
        {
            global::LMMonoSingleton<global::SoundManager>.GetInstance().PlaySE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_CLICK);
            ShowMenu(false);
            UIGame17NewRoot.Instance.OnClickRule();
        }
    }
}
