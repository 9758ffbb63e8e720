/*
 * Runs the mail-composing page. When send is clicked it checks that the title and the body are not
 * blank after trimming. If both pass, it hands the trimmed text to LobbyManager.SendMail; if not,
 * it opens the tips UI with a localized message for the first field that failed. Button listeners
 * are added in OnEnable and removed in OnDisable, so enabling the page again does not stack
 * handlers. SetMessageTitle lets outside code fill in the title field.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 发送邮件页面
/// </summary>
public class UISendMailPage : MonoBehaviour
{
    #region inspector
    [SerializeField]
    private Button mBackButton;
    [SerializeField]
    private Button mSendButton;
    [SerializeField]
    private InputField mTitleInputField;
    [SerializeField]
    private InputField mContentField;

    #endregion
    /// <summary>
    /// 启动
    /// </summary>
    private void Start()
    {
        
    }

    private void OnDestroy()
    {
        mBackButton = null;
        mSendButton = null;
        mTitleInputField = null;
        mContentField = null;
    }

    /// <summary>
    /// Overwrites whatever the user typed in the title field; the send check still applies to the
    /// value set here.
    /// </summary>
    public void SetMessageTitle(string title)
    {
        mTitleInputField.text = title;
    }
    
    private void OnEnable()
    {
        // Each listener added here is matched by a RemoveListener in OnDisable.
        mBackButton.onClick.AddListener(OnClickCloseUISendMailPage);
        mSendButton.onClick.AddListener(OnClickSendMail);
    }

    /// <summary>
    /// 关闭发送页面
    /// </summary>
    private void OnClickCloseUISendMailPage()
    {
        Debug.Log("关闭发送邮件");
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // Closes whichever UI is on top of the UIManager stack, not this page by name, so it
        // relies on this page being topmost when back is pressed.
        UIManager.CloseUI(UIManager.GetStackTopUiName()); 
    }
    
    /// <summary>
    /// 发送邮件
    /// </summary>
    private void OnClickSendMail()
    {
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        String tipString = null;
        // The title is checked first, and the else-if means only the title message appears when
        // both fields are blank.
        if (!CheckStringLengthFit(mTitleInputField.text))
        {
            tipString = LocManager.GetInstance().GetText(LocKey.KEY_MAIL_INSERT_MESSAGE_TITLE_NOT_NULL);
        }
        else if (!CheckStringLengthFit(mContentField.text))
        {
            tipString = LocManager.GetInstance().GetText(LocKey.KEY_MAIL_INSERT_MESSAGE_MESSAGE_NOT_NULL);
        }
        // A null tipString means both checks passed.
        if (tipString == null)
        {
           // Trimming is done again here, so leading and trailing whitespace is never sent.
           LobbyManager.GetInstance().SendMail(mTitleInputField.text.Trim(), mContentField.text.Trim());
        }
        else
        {
            GameObject tips = UIManager.OpenUI(UIManager.GetTipsUI(), false);
            if (tips != null)
            {
                UITipsPage tipsPage = tips.GetComponent<UITipsPage>();
                if (tipsPage != null)
                {
                    tipsPage.OpenTipsPage(tipString, 1.0f);
                }
            }
        }
        // Logged on both the send path and the validation-failure path.
        UnityEngine.Debug.Log("发送邮件");
    }
    
    /// <summary>
    /// 检查是否输入合格
    /// </summary>
    /// <returns>True：合格 False:字数为 0 </returns>
    private bool CheckStringLengthFit(string msg){

        if (msg == null)
        {
            return false;
        }
        // Whitespace-only input such as "   " trims to length 0 and is rejected, just like an
        // empty string.
        if (msg.Trim().Length < 1)
        {
            return false;
        }
        return true;
    }
    
    private void OnDisable()
    {
        mBackButton.onClick.RemoveListener(OnClickCloseUISendMailPage);
        mSendButton.onClick.RemoveListener(OnClickSendMail);
    }
}
