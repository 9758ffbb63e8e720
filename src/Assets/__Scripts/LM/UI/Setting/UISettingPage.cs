/*
 * Runs the settings panel for the background-music and sound-effect toggles, language choice and
 * logout. Music and sound states are stored in PlayerPrefs integers, where a value above zero
 * means off. Each toggle flips the stored value and swaps its image between the open and close
 * sprites; the music toggle also starts or stops BGM. The lifecycle methods do not call
 * RegisterEvent, so the images, the language dropdown and the ResetUGUILoc subscription are only
 * set up when it is called from outside. Choosing a language saves its key, raises ResetUGUILoc so
 * subscribers relabel, refreshes UGUILocText components and notifies LoginManager. Logout first
 * asks for confirmation in a message box.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 设置页面
/// </summary>
public class UISettingPage : MonoBehaviour
{
    #region inspector
    [SerializeField]
    private Sprite mOpenSprite;
    [SerializeField]
    private Sprite mCloseSprite;
    [SerializeField]
    private Image mMusicImage;
    [SerializeField]
    private Image mSoundImage;
    [SerializeField]
    private Button mBackButton;
    [SerializeField]
    private Button mMusicButton;
    [SerializeField]
    private Button mSoundButton;
    [SerializeField]
    private Button mLogoutButton;
    [SerializeField]
    private GameObject mSettingItemObj;
    [SerializeField]
    private GameObject mSettingRootObj;
    [SerializeField]
    private UIDropDown mSettingDropdown;
    [SerializeField]
    private Text mTitleText;
    [SerializeField]
    private Text mMusicText;
    [SerializeField]
    private Text mSoundText;
    [SerializeField]
    private Text mLanguageText;
    [SerializeField]
    private Text mLogOutText;
    #endregion

    private void Start()
    {
    }

    private void OnDestroy()
    {
        // The null check lets teardown skip unsubscribing when no notifier instance exists,
        // instead of creating one just to remove a handler.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEvent(EventType.ResetUGUILoc, SetTextByLanguage);
        }
        mOpenSprite = null;
        mCloseSprite = null;
        mMusicImage = null;
        mSoundImage = null;
        mBackButton = null;
        mMusicButton = null;
        mSoundButton = null;
        mLogoutButton = null;
        mSettingItemObj = null;
        mSettingRootObj = null;
        mTitleText = null;
        mMusicText = null;
        mSoundText = null;
        mLanguageText = null;
        mLogOutText = null;
    }

    /// <summary>
    /// 推出登录
    /// </summary>
    private void OnExitLogin(MessageButtonType evt)
    {
        // Any other button only falls through to closing the message box, which happens in every
        // case.
        if (evt == MessageButtonType.OK)
        {
            
            LobbyManager.GetInstance().Logout();
            // The session is logged out before the switch to the login state.
            __StateStack.SwitchState("CStateLogin", false);
        }
        //关闭弹窗
        UIManager.CloseUI(UIManager.GetMessageBoxUI());
    }
    
    /// <summary>
    /// 注册事件
    /// </summary>
    public void RegisterEvent()
    {
        // Removing first and then adding keeps repeated calls from subscribing the handler more
        // than once.
        GlobalEventNotify.GetInstance().RemoveEvent(EventType.ResetUGUILoc, SetTextByLanguage);
        GlobalEventNotify.GetInstance().AddEvent(EventType.ResetUGUILoc, SetTextByLanguage);
        InitDropDownItem();
        //声音
        int SoundState = PlayerPrefs.GetInt(SoundDefine.SE, 0);
        // A missing key reads as 0, which shows the open sprite; any stored value above zero shows
        // the close sprite.
        if (SoundState > 0)
        {
            mSoundImage.sprite = mCloseSprite;
        }
        else
        {
            mSoundImage.sprite = mOpenSprite;
        }
        //音乐
        int musicState = PlayerPrefs.GetInt(SoundDefine.BGM, 0);
        if (musicState > 0)
        {   
            mMusicImage.sprite = mCloseSprite;
        }
        else
        {
            mMusicImage.sprite = mOpenSprite;
        }
    }
    
    /// <summary>
    /// 音乐
    /// </summary>
    void DoMusicSense()
    {
        UnityEngine.Debug.Log("音乐设置");
        int musicState = PlayerPrefs.GetInt(SoundDefine.BGM, 0);
        // Flips the stored state. If it was off (above zero), it writes 0, shows the open sprite
        // and plays the login BGM; otherwise it writes 1, shows the close sprite and stops BGM.
        if (musicState > 0)
        {
            PlayerPrefs.SetInt(SoundDefine.BGM, 0);
            mMusicImage.sprite = mOpenSprite;
            SoundManager.GetInstance().PlayBGM(SoundDefine.BGM_LOGIN);
        }
        else
        {
            PlayerPrefs.SetInt(SoundDefine.BGM, 1);
            mMusicImage.sprite = mCloseSprite;
            SoundManager.GetInstance().BGMStop();
        }
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
    }

    /// <summary>
    /// 初始化 DropDownItem
    /// </summary>
    public void InitDropDownItem()
    {
        // If no list entry's mLanguage matches the current key, the dropdown's current text is
        // left unchanged.
        string languageKey = UIDropDown.getNowLanguageStr();
        List<LocalizationItem> localizationItems = LocManager.GetInstance().GetLanguageList();
        // This is plain assignment, so the dropdown keeps a single item handler however many times
        // this runs.
        mSettingDropdown.onItemEvent = SelectCurLanguage;
        for(int i = 0;i<localizationItems.Count;i++)
        {
            mSettingDropdown.addValue(localizationItems[i].mLanguageDes);
            if (languageKey.Equals(localizationItems[i].mLanguage))
            {
                mSettingDropdown.mCurText.text = localizationItems[i].mLanguageDes;
            }
        }
    }
    private void SetTextByLanguage(int eventid, object param)
    {
        // The event id and the parameter are ignored; all five labels are re-read from LocManager
        // for the active language.
        mTitleText.text = LocManager.GetInstance().GetText(LocKey.KEY_SETTING_TITLE);
        mMusicText.text = LocManager.GetInstance().GetText(LocKey.KEY_SETTING_MUSIC);
        mSoundText.text = LocManager.GetInstance().GetText(LocKey.KEY_SETTING_SOUND);
        mLanguageText.text = LocManager.GetInstance().GetText(LocKey.KEY_SETTING_LANGUAGE);
        mLogOutText.text = LocManager.GetInstance().GetText(LocKey.KEY_SETTING_LOG_OUT);
    }

    /// <summary>
    /// 注销登录
    /// </summary>
    private void OnClickLogout()
    {
        UnityEngine.Debug.Log("退出登录");
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // If OpenUI returns null or the object has no UIMessageBoxPage, the click does nothing
        // more; otherwise OnExitLogin receives the button the user pressed.
        GameObject tips = UIManager.OpenUI(UIManager.GetMessageBoxUI(), false);
        if (tips != null)
        {
            UIMessageBoxPage messageBoxPage = tips.GetComponent<UIMessageBoxPage>();
            if (messageBoxPage != null)
            {
                messageBoxPage.ShowBoxContent(MessageBoxType.enMessageBoxType_OK_CACNEL, LocManager.GetInstance().GetText(LocKey.KEY_NOTICE_TITLE),LocManager.GetInstance().GetText(LocKey.KEY_REGISTER_LOCAL_TIPS_9), OnExitLogin);
            }
        }
    }
    /// <summary>
    /// 设置声音
    /// </summary>
    void DoSoundSense()
    {
        UnityEngine.Debug.Log("音效设置");
        int soundState = PlayerPrefs.GetInt(SoundDefine.SE, 0);
        if (soundState > 0)
        {
            PlayerPrefs.SetInt(SoundDefine.SE, 0);
            mSoundImage.sprite = mOpenSprite;
        }
        else
        {
            PlayerPrefs.SetInt(SoundDefine.SE, 1);
            mSoundImage.sprite = mCloseSprite;
        }
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
    }
    private void OnClickCloseSettingPageButton()
    {
        UnityEngine.Debug.Log("关闭设置页面");
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // Unsubscribing here, as well as in OnDestroy, means a closed page no longer relabels;
        // RegisterEvent subscribes again when it is next called.
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().RemoveEvent(EventType.ResetUGUILoc, SetTextByLanguage);
        }
        // Closes this page by its UIManager name rather than by taking the top of the stack.
        UIManager.CloseUI(UIManager.SettingUI);
    }

    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnClickCloseSettingPageButton);
        mLogoutButton.onClick.RemoveListener(OnClickLogout);
        mMusicButton.onClick.RemoveListener(DoMusicSense);
        mSoundButton.onClick.RemoveListener(DoSoundSense);
    }

    private void OnEnable()
    {
        // Each listener added here is removed in OnDisable, keeping one handler per button across
        // enable cycles.
        mBackButton.onClick.AddListener(OnClickCloseSettingPageButton);
        mLogoutButton.onClick.AddListener(OnClickLogout);
        mMusicButton.onClick.AddListener(DoMusicSense);
        mSoundButton.onClick.AddListener(DoSoundSense);
    }
    
    /// <summary>
    /// 选择当前语言
    /// </summary>
    /// <param name="curSelect"></param>
    private void SelectCurLanguage(int curSelect)
    {
        // curSelect indexes the same GetLanguageList order that InitDropDownItem used to fill the
        // dropdown, so entry n maps to language n; an index outside the list throws.
        string languageKey = LocManager.GetInstance().GetLanguageList()[curSelect].mLanguage;
        PlayerPrefs.SetString(PrefsTag.StringPrefs.Language, languageKey);
        //设置当前主面板的语言
        GlobalEventNotify.GetInstance().NotifyEvent(EventType.ResetUGUILoc, null);
        //文本特殊替换
        UGUILocText[] texts = GameObject.FindObjectsOfType<UGUILocText>();
        // FindObjectsOfType returns only active objects by default, so inactive UGUILocText
        // components are not refreshed here.
        for(int i = 0;i<texts.Length;i++){
            texts[i].UpdateText();
        }
        //弹窗内容特殊替换
        LoginManager.GetInstance().LanguageChoose();
    }
}
