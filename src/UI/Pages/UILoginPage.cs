/*
 * Drives the login screen, where the player enters a user name and password, picks a language,
 * opens registration and, on Escape, can quit the app. Unity calls Awake, OnEnable and Start in
 * that order. Awake picks which logos and register button to show, sets the version label and
 * records the static instance. OnEnable wires the buttons, and Start loads any saved credentials,
 * shows a pending notice, fills the language dropdown and may start a logo coroutine. Both login
 * paths end in LoginManager.GetAccount, and the user name is forced to lower case by the
 * value-change callback and by Update.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public partial class UILoginPage : MonoBehaviour
{
    [SerializeField]
    private InputField mUserNameInputField = null;
    [SerializeField]
    private InputField mPasswordInputField = null;
    [SerializeField]
    private Toggle mRemembermeToggle = null;
    [SerializeField]
    private Button mRegisterButton = null;
    [SerializeField]
    private Button mLoginButton = null;
    [SerializeField]
    private UIDropDown mSettingDropdown = null;
    [SerializeField]
    private Text mVersionText = null;
    [SerializeField]
    private GameObject mGLXLogoImg = null;
    [SerializeField]
    private GameObject mOldLogoImg = null;
    [SerializeField]
    private GameObject m_URLLogo = null;
    [SerializeField]
    private UIRegisterPage mRegisterPage = null;
    [SerializeField]
    private UIRegisterPage mRegisterPageOtherFace = null;

    /// <summary>
    /// Frame in which UpdateInputField last rewrote the name itself. OnUserNameValueChanged skips
    /// the callback raised by that same assignment. It starts at -1 so no real frame matches.
    /// </summary>
    private int mValueChangeFrameCount = -1;

    Coroutine m_GetLogoCor = null;

    /// <summary>
    /// Set when the Escape prompt opens; while it is non-null, a further Escape press calls
    /// OnExitMessageBoxButton with OK and the app quits.
    /// </summary>
    GameObject mEscapeMessageBox = null;

    /// <summary>
    /// Assigned in Awake, so it refers to the most recently awakened page; GetSingletonLogin
    /// returns it.
    /// </summary>
    private static UILoginPage _install;


    /// <summary>
    /// Adds one row per language, using its description, and shows the description whose language
    /// code equals the current language string. Because rows are added in list order, a row index
    /// maps back to the same GetLanguageList entry.
    /// </summary>
    public void UpdateLocalizitonDropDown()
    {
        string curLanguage = UIDropDown.getNowLanguageStr();
        List<LocalizationItem> items = LMMonoSingleton<LocManager>.GetInstance().GetLanguageList();
        mSettingDropdown.onItemEvent = OnSelectLanguageItem;
        for (int i = 0; i < items.Count; i++)
        {
            mSettingDropdown.addValue(items[i].mLanguageDes);
            if (curLanguage.Equals(items[i].mLanguage))
            {
                mSettingDropdown.mCurText.text = items[i].mLanguageDes;
            }
        }
    }

    /// <summary>
    /// vIndex is a dropdown row index and relies on the row order set by UpdateLocalizitonDropDown.
    /// The choice is saved to PlayerPrefs and broadcast as ResetUGUILoc. Each active UGUILocText
    /// found is then refreshed before LoginManager is re-initialised for the new language.
    /// </summary>
    void OnSelectLanguageItem(int vIndex)
    {
        string language = LMMonoSingleton<LocManager>.GetInstance().GetLanguageList()[vIndex].mLanguage;
        PlayerPrefs.SetString(PrefsTag.StringPrefs.Language, language);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().NotifyEvent(EventType.ResetUGUILoc, null);
        // 刷新当前界面的语言
        UGUILocText[] vTextArr = FindObjectsOfType<UGUILocText>();
        foreach (UGUILocText vText in vTextArr)
        {
            vText.UpdateText();
        }
        LMMonoSingleton<LoginManager>.GetInstance().Init();
        LMMonoSingleton<LoginManager>.GetInstance().LanguageChoose();
    }
    /// <summary>
    /// A frame match means this change came from UpdateInputField's own assignment, so it is not
    /// processed a second time.
    /// </summary>
    void OnUserNameValueChanged(string s)
    {
        if (Time.frameCount != mValueChangeFrameCount)
        {
            UpdateInputField();
        }
    }
    /// <summary>
    /// Example: "Alice" becomes "alice" and the frame is recorded first, so the onValueChanged
    /// raised by the assignment is ignored. Text that is already lower case is left untouched and
    /// raises nothing.
    /// </summary>
    void UpdateInputField()
    {
        string s = mUserNameInputField.text;
        if (s.ToLower() != s)
        {
            mValueChangeFrameCount = Time.frameCount;
            mUserNameInputField.text = s.ToLower();
        }
    }
    /// <summary>
    /// With no live connection it shows the loading UI, starts a reconnect and opens nothing.
    /// Without an embedded page it opens RegisterUI with no exit callback. Otherwise it shows the
    /// embedded page and the optional second face, restarts each one's BoxShow animation at time 0
    /// and gives both the same exit callback.
    /// </summary>
    void OpenRegisterClick()
    {
        if (__GameNetManager.State != myConnectStatus.enConnectStatus_Connected)
        {
            UIManager.OpenUI(UIManager.UI_LOADING, false);
            __GameNetManager.StartReconnect(true);
            return;
        }
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        if (mRegisterPage == null)
        {
            GameObject registerPageObj = UIManager.OpenUI(UIManager.RegisterUI, false);
            if (registerPageObj != null)
            {
                UIRegisterPage registerPage = registerPageObj.GetComponent<UIRegisterPage>();
                if (registerPage != null)
                {
                    registerPage.Init(null);
                }
            }
        }

        else
        {
            mRegisterPage.gameObject.SetActive(true);
            mRegisterPage.GetComponentInChildren<Animator>().Play("BoxShow", 0, 0);
            mRegisterPage.Init(OnExitRegisterPageOfTheOtherFace);
            if (mRegisterPageOtherFace != null)
            {
                mRegisterPageOtherFace.gameObject.SetActive(true);
                mRegisterPageOtherFace.GetComponentInChildren<Animator>().Play("BoxShow", 0, 0);
                mRegisterPageOtherFace.Init(OnExitRegisterPageOfTheOtherFace);
            }
        }
    }

    /// <summary>
    /// Closes both register views together, whichever one triggered the exit.
    /// </summary>
    public void OnExitRegisterPageOfTheOtherFace()
    {
        if (mRegisterPage != null)
        {
            mRegisterPage.Close();
        }
        if (mRegisterPageOtherFace != null)
        {
            mRegisterPageOtherFace.Close();
        }
    }

    /// <summary>
    /// The name is lowered first, so the lower-case form is what gets validated, saved and sent.
    /// </summary>
    public void LoginButtonClick()
    {
        UpdateInputField();
        if (__GameNetManager.State != myConnectStatus.enConnectStatus_Connected)
        {
            UIManager.OpenUI(UIManager.UI_LOADING, false);
            __GameNetManager.StartReconnect(true);
            return;
        }

        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        string caption = "NOTICE";
        string text = string.Empty;
        if (mUserNameInputField == null || mPasswordInputField == null)
        {
            text = "App is Error !!!";
        }
        if (mUserNameInputField.text.Length <= 0 || mPasswordInputField.text.Length <= 0)
        {
            text = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_LOGIN_USENAMENULL);//"Username or password is null!!!";
        }
        // An empty text means validation passed; any message longer than one character is shown in
        // an OK box instead of logging in.
        if (text != null && text.Length > 1)
        {
            ShowMessageBox(MessageBoxType.enMessageBoxType_OK, caption, text, delegate (MessageButtonType vBtnType)
            {
                UIManager.CloseUI(UIManager.GetMessageBoxUI());
            });
            return;
        }
        // Credentials are written only while the toggle is on. Turning it off does not delete
        // values stored earlier.
        if (mRemembermeToggle.isOn)
        {
            PlayerPrefs.SetString(PrefsTag.StringPrefs.Username, mUserNameInputField.text);
            PlayerPrefs.SetString(PrefsTag.StringPrefs.Password, mPasswordInputField.text);
        }
        // The false flag marks a manual login; QuickLoginCor passes true for the same call.
        LMMonoSingleton<LoginManager>.GetInstance().GetAccount(mUserNameInputField.text, mPasswordInputField.text, false);
    }



    /// <summary>
    /// Fills the fields directly and shows the loading UI; the account request itself happens in
    /// QuickLoginCor.
    /// </summary>
    public void QuickLogin(string userName, string password)
    {

        mUserNameInputField.text = userName;
        mPasswordInputField.text = password;
        UIManager.OpenUI(UIManager.UI_LOADING, false);
        StartCoroutine(QuickLoginCor(0));
    }

    /// <summary>
    /// Even with a zero delay, WaitForSeconds resumes no earlier than the next frame. It then
    /// closes the loading UI and requests the account with the quick-login flag.
    /// </summary>
    IEnumerator QuickLoginCor(float vTime)
    {
        yield return new WaitForSeconds(vTime);
        UIManager.CloseUI(UIManager.UI_LOADING);
        LMMonoSingleton<LoginManager>.GetInstance().GetAccount(mUserNameInputField.text, mPasswordInputField.text, true);
    }
    /// <summary>
    /// Stores the opened box in mEscapeMessageBox before filling it, so the next Escape press can
    /// tell the prompt is already up.
    /// </summary>
    void ShowExitMessageBox()
    {
        mEscapeMessageBox = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
        UIMessageBoxPage messageBoxPage = mEscapeMessageBox.GetComponent<UIMessageBoxPage>();
        if (messageBoxPage != null)
        {
            messageBoxPage.ShowBoxContent(MessageBoxType.enMessageBoxType_OK_CACNEL, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE),
            LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_ESCAPE_GAME), OnExitMessageBoxButton);
        }
    }

    /// <summary>
    /// Stops the logo coroutine started in Start so it does not keep running after the page is
    /// gone.
    /// </summary>
    void OnDestroy()
    {
        mUserNameInputField = null;
        mPasswordInputField = null;
        mRemembermeToggle = null;
        mRegisterButton = null;
        mLoginButton = null;

        if (m_GetLogoCor != null)
        {
            StopCoroutine(m_GetLogoCor);
            m_GetLogoCor = null;
        }
    }
    /// <summary>
    /// Removes the handlers OnEnable adds, so disabling and re-enabling the page does not stack
    /// duplicate click listeners.
    /// </summary>
    void OnDisable()
    {
        if (mRegisterButton != null)
        {
            mRegisterButton.onClick.RemoveListener(OpenRegisterClick);
        }
        if (mLoginButton != null)
        { mLoginButton.onClick.RemoveListener(LoginButtonClick); }

    }
    void ShowMessageBox(MessageBoxType type, string title, string content, MessageBoxEvent vCallback)
    {
        GameObject vNotice = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
        if (vNotice != null)
        {
            UIMessageBoxPage messageBoxPage = vNotice.GetComponent<UIMessageBoxPage>();
            if (messageBoxPage != null)
            {
                messageBoxPage.ShowBoxContent(type, title, content, vCallback);
            }
        }
    }

    // 获取单例实例
    public static UILoginPage GetSingletonLogin()
    {
        return _install;
    }

    /// <summary>
    /// OK quits the application, and CANCEL only closes the box. mEscapeMessageBox keeps its value
    /// either way.
    /// </summary>
    void OnExitMessageBoxButton(MessageButtonType vBtnType)
    {
        if (vBtnType == MessageButtonType.OK)
        {
            Application.Quit();
        }
        if (vBtnType == MessageButtonType.CANCEL) UIManager.CloseUI(UIManager.GetMessageBoxUI());
    }
    /// <summary>
    /// The value-change listener is added here, once, unlike the button listeners, which are
    /// re-added on every enable.
    /// </summary>
    void Start()
    {

        mUserNameInputField.onValueChanged.AddListener(OnUserNameValueChanged);
        if (mRemembermeToggle.isOn)
        {
            mUserNameInputField.text = PlayerPrefs.GetString(PrefsTag.StringPrefs.Username, string.Empty);
            mPasswordInputField.text = PlayerPrefs.GetString(PrefsTag.StringPrefs.Password, string.Empty);
        }
        //if the need Show notice,after first boot enter Login page and not login.
        if ((LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason != string.Empty) && (LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason != null))
        {
            GameObject vNotice = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
            if (vNotice != null)
            {
                UIMessageBoxPage messageBoxPage = vNotice.GetComponent<UIMessageBoxPage>();
                if (messageBoxPage != null)
                {
                    messageBoxPage.ShowBoxContent(MessageBoxType.enMessageBoxType_OK, LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE), LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason, delegate (MessageButtonType vBtnType)
                    {
                        UIManager.CloseUI(UIManager.GetMessageBoxUI());
                    });
                }
                LMMonoSingleton<LoginManager>.GetInstance().mBackLoginReason = string.Empty;
            }
        }

        UpdateLocalizitonDropDown();

        // The coroutine handle is kept so OnDestroy can stop it.
        if (m_URLLogo != null)
        {
            m_GetLogoCor = StartCoroutine(LogoDownload());
        }
    }
    /// <summary>
    /// Shows the getNowLanguageStr value in the dropdown. On first activation, Start runs
    /// afterwards and replaces it with the matching description.
    /// </summary>
    void OnEnable()
    {
        string curLanguage = UIDropDown.getNowLanguageStr();
        mSettingDropdown.mCurText.text = curLanguage;
        if (mRegisterButton != null)
        {
            mRegisterButton.onClick.AddListener(OpenRegisterClick);
        }
        if (mLoginButton != null)
        { mLoginButton.onClick.AddListener(LoginButtonClick); }

    }
    /// <summary>
    /// For the live app id on any platform other than the Windows player, the register button is
    /// hidden and the old logo replaces the GLX logo. Missing logo objects are skipped.
    /// </summary>
    void Awake()
    {
        if (Application.identifier == LoginManager.NORMAL_APP_LIVE_ID && Application.platform != RuntimePlatform.WindowsPlayer)
        {
            mRegisterButton.gameObject.SetActive(false);
            if (mGLXLogoImg)
            {
                mGLXLogoImg.SetActive(false);
            }
            if (mOldLogoImg)
            {
                mOldLogoImg.SetActive(true);
            }
        }
        else
        {
            if (mGLXLogoImg)
            {
                mGLXLogoImg.SetActive(true);
            }
            if (mOldLogoImg)
            {
                mOldLogoImg.SetActive(false);
            }
        }
        _install = this;

        // Example: version 42 downloaded from the website shows "1.0.42p"; otherwise it shows
        // "1.0.42".
        mVersionText.text = "1.0." + LoginManager.version + (LoginManager.isDownLoadFromWebSite ? "p" : string.Empty);
        if (LoginManager.IsSkin11 || LoginManager.IsSkin12 || LMMonoSingleton<LoginManager>.GetInstance().IsRegisterDisabled())
        {
            mRegisterButton.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Escape either opens the quit prompt or, if one is already open, quits. Whenever the name
    /// field is not focused, its text is lowered, which covers text set in code such as QuickLogin.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (mEscapeMessageBox != null)
            {
                OnExitMessageBoxButton(MessageButtonType.OK);
            }
            else
            {
                ShowExitMessageBox();
            }
        }
        if (!mUserNameInputField.isFocused)
        {
            UpdateInputField();
        }
    }

}
