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
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().Unregister(5, SetTextByLanguage);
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
    private void OnExitLogin(MessageBoxEvent evt)
    {
        if (evt == MessageBoxEvent.enEvent_OK)
        {
            
            LobbyManager.GetInstance().Logout();
            ClientManager.ChangeState("CStateLogin", false);
        }
        //关闭弹窗
        UIManager.RemoveUIInfo(UIManager.GetMessageBoxPageName());
    }
    
    /// <summary>
    /// 注册事件
    /// </summary>
    public void RegisterEvent()
    {
        GlobalEventNotify.GetInstance().Unregister(5, SetTextByLanguage);
        GlobalEventNotify.GetInstance().Register(5, SetTextByLanguage);
        InitDropDownItem();
        //声音
        int SoundState = PlayerPrefs.GetInt(SettingKeys.sound_key, 0);
        if (SoundState > 0)
        {
            mSoundImage.sprite = mCloseSprite;
        }
        else
        {
            mSoundImage.sprite = mOpenSprite;
        }
        //音乐
        int musicState = PlayerPrefs.GetInt(SettingKeys.music_key, 0);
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
        int musicState = PlayerPrefs.GetInt(SettingKeys.music_key, 0);
        if (musicState > 0)
        {
            PlayerPrefs.SetInt(SettingKeys.music_key, 0);
            mMusicImage.sprite = mOpenSprite;
            SoundManager.GetInstance().PlayMusic(AudioDefine.BGM_01, false);
        }
        else
        {
            PlayerPrefs.SetInt(SettingKeys.music_key, 1);
            mMusicImage.sprite = mCloseSprite;
            SoundManager.GetInstance().StopMusic();
        }
        SoundManager.GetInstance().PlayEffectAudio(AudioDefine.TBC_BUTTON);
    }

    /// <summary>
    /// 初始化 DropDownItem
    /// </summary>
    public void InitDropDownItem()
    {
        string languageKey = UIDropDown.GetCurLanguage();
        List<LocalizationItem> localizationItems = LocManager.GetInstance().GetLocalizationItems();
        mSettingDropdown.onItemEvent = SelectCurLanguage;
        for(int i = 0;i<localizationItems.Count;i++)
        {
            mSettingDropdown.AddItem(localizationItems[i].mLanguageDes);
            if (languageKey.Equals(localizationItems[i].mLanguage))
            {
                mSettingDropdown.mCurText.text = localizationItems[i].mLanguageDes;
            }
        }
    }
    private void SetTextByLanguage(int eventid, object param)
    {
        mTitleText.text = LocManager.GetInstance().GetUItext(Appearance.KEY_SETTING_TITLE);
        mMusicText.text = LocManager.GetInstance().GetUItext(Appearance.KEY_SETTING_MUSIC);
        mSoundText.text = LocManager.GetInstance().GetUItext(Appearance.KEY_SETTING_SOUND);
        mLanguageText.text = LocManager.GetInstance().GetUItext(Appearance.KEY_SETTING_LANGUAGE);
        mLogOutText.text = LocManager.GetInstance().GetUItext(Appearance.KEY_SETTING_LOG_OUT);
    }

    /// <summary>
    /// 注销登录
    /// </summary>
    private void OnClickLogout()
    {
        UnityEngine.Debug.Log("退出登录");
        SoundManager.GetInstance().PlayEffectAudio(AudioDefine.TBC_BUTTON);
        GameObject tips = UIManager.ShowUIForms(UIManager.GetMessageBoxPageName(), false);
        if (tips != null)
        {
            UIMessageBoxPage messageBoxPage = tips.GetComponent<UIMessageBoxPage>();
            if (messageBoxPage != null)
            {
                messageBoxPage.ShowMessageBoxSelect(MessageBoxType.enMessageBoxType_OK_CACNEL, LocManager.GetInstance().GetUItext(Appearance.KEY_NOTICE_TITLE),LocManager.GetInstance().GetUItext(Appearance.KEY_REGISTER_LOCAL_TIPS_9), OnExitLogin);
            }
        }
    }
    /// <summary>
    /// 设置声音
    /// </summary>
    void DoSoundSense()
    {
        UnityEngine.Debug.Log("音效设置");
        int soundState = PlayerPrefs.GetInt(SettingKeys.sound_key, 0);
        if (soundState > 0)
        {
            PlayerPrefs.SetInt(SettingKeys.sound_key, 0);
            mSoundImage.sprite = mOpenSprite;
        }
        else
        {
            PlayerPrefs.SetInt(SettingKeys.sound_key, 1);
            mSoundImage.sprite = mCloseSprite;
        }
        SoundManager.GetInstance().PlayEffectAudio(AudioDefine.TBC_BUTTON);
    }
    private void OnClickCloseSettingPageButton()
    {
        UnityEngine.Debug.Log("关闭设置页面");
        SoundManager.GetInstance().PlayEffectAudio(AudioDefine.CLP_BUTTON);
        if (GlobalEventNotify.GetInstanceWithoutCreate() != null)
        {
            GlobalEventNotify.GetInstanceWithoutCreate().Unregister(5, SetTextByLanguage);
        }
        UIManager.RemoveUIInfo(UIManager.GetSettingPageName());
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
        string languageKey = LocManager.GetInstance().GetLocalizationItems()[curSelect].mLanguage;
        PlayerPrefs.SetString(SettingKeys.language_key, languageKey);
        //设置当前主面板的语言
        GlobalEventNotify.GetInstance().DoActionEvent(5, null);
        //文本特殊替换
        UGUILocText[] texts = GameObject.FindObjectsOfType<UGUILocText>();
        for(int i = 0;i<texts.Length;i++){
            texts[i].RefreshText();
        }
        //弹窗内容特殊替换
        LoginManager.GetInstance().UpdateLocalizationTexts();
    }
}
