/*
 * Drives a page where the player picks a head icon and enters a name. InitUI subscribes to the
 * login-back event, builds one selectable item per head sprite and fills the input with the
 * account's current name. Text is forced to lowercase both when it changes and on each frame the
 * field is unfocused, and a frame stamp marks edits made by this code so the change handler skips
 * them. Submitting checks the length locally before asking the lobby for a rename, and a
 * login-back that carries a non-empty name leaves the page.
 */
using UnityEngine;
using UnityEngine.UI;
using System;


public class UIInputNamePage : MonoBehaviour
{
    [SerializeField]
    private Button mSubmitButton;
    [SerializeField]
    private Image mHeadImage;
    [SerializeField]
    private GameObject mRootObject;
    [SerializeField]
    private GameObject mHeadItemPrefab;
    [SerializeField]
    private InputField mNameInputField;
    /// <summary>
    /// Frame in which this code last set the text itself, or -1 before any such write;
    /// OnValueHasChanged ignores changes in that frame, so writing the lowered text does not start
    /// another lowering.
    /// </summary>
    int mValueChangeFrameCount = -1;

    void OnEnable()
    {
        mSubmitButton.onClick.AddListener(submit);
    }

    void OnDisable()
    {
        mSubmitButton.onClick.RemoveListener(submit);
    }

    public void InitUI()
    {
        // RefreshDisplayHead never clears mRootObject, so calling InitUI again instantiates a
        // second full set of head items.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.ON_LOGIN_BACK, OnLoginBack);
        RefreshDisplayHead();


        ClientProto.AccountBaseInfo a = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();

        if (null != a)
        {
            // Stamped before the text is set, so the change raised by this assignment is skipped.
            mValueChangeFrameCount = Time.frameCount;
            this.mNameInputField.text = a.name;
        }
    }

    void Start()
    {
        mNameInputField.onValueChanged.AddListener(OnValueHasChanged);
    }
    void Update()
    {
        // While the field is unfocused, any uppercase text, such as text set by other code, is
        // lowered on the next frame.
        if (!mNameInputField.isFocused)
        {
            SimpleChangeString();
        }
    }

    void OnValueHasChanged(string val)
    {
        if (Time.frameCount != mValueChangeFrameCount)
        {
            SimpleChangeString();
        }
    }

    void SimpleChangeString()
    {
        string curText = mNameInputField.text;
        // Text differs from its lowercase form only if it has uppercase letters: "Tom" is
        // rewritten as "tom", while "tom" is left alone and no change event is raised.
        if (curText.ToLower() != curText)
        {
            mValueChangeFrameCount = Time.frameCount;
            this.mNameInputField.text = curText.ToLower();
        }
    }

    void submit()
    {
        // Lowercased first, so the length check and the rename request both use the lowered text.
        SimpleChangeString();
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);

        Debug.Log("提交");

        string errorText = string.Empty;
        //1.先做本地检查
        if (null != mNameInputField.text && mNameInputField.text.Length > 0)
        {
            // Accepts 3 to 12 characters: "ab" (2) gets the minimum-length message, and a
            // 13-character name gets the maximum-length message.
            if (null != mNameInputField.text && mNameInputField.text.Length < 13 && 3 <= mNameInputField.text.Length)
            {
                LMMonoSingleton<LobbyManager>.GetInstance().RequestChangeName(mNameInputField.text);
                return;
            }
            else
            {
                if (mNameInputField.text.Length >= 13)
                {
                    //名字长度要小于13位
                    errorText = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_INPUTNAME_CHECK_NAME_LENGTH);
                }
                else
                {
                    //名字长度要大于3位
                    errorText = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_INPUTNAME_CHECK_NAME_LENGTH_MIN);
                }
            }
        }
        else
        {
            //名字不能为空
            errorText = LMMonoSingleton<LocManager>.GetInstance().GetText(LocKey.KEY_GAME4_INPUTNAME_CHECK_NAME_NOT_NULL);
        }

        // Reached only when a check fails, because a valid name returns right after the rename
        // request.
        GameObject tipPage = UIManager.OpenUI(UIManager.GetTipsUI(), false);

        if (null != tipPage)
        {
            UITipsPage tip = tipPage.GetComponent<UITipsPage>();
            if (null != tip)
            {
                tip.OpenTipsPage(errorText, 1f);
            }
        }
    }

    /// <summary>
    /// 刷新头像
    /// </summary>
    void RefreshDisplayHead()
    {
        int curIndex = 0;
        ClientProto.AccountBaseInfo a = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (null != a)
        {
            string icon = a.icon;
            // A null or empty icon means head 0; any other value must parse as an integer, since
            // int.Parse throws on non-numeric text.
            if (null == icon || (null != icon && 0 == icon.Length))
            {
                curIndex = 0;
            }
            else
            {
                curIndex = int.Parse(icon);
            }
        }

        Sprite curSprite = UIUtility.GetHeadSprite(curIndex);
        if (null != curSprite)
        {
            mHeadImage.sprite = curSprite;
        }

        Sprite[] headSprites = UIUtility.GetHeadSprites();
        for (int i = 0; i < headSprites.Length; i++)
        {
            // One item per head sprite; the index i is the item's ID and is compared with the
            // stored icon index to preselect it.
            GameObject headItem = GameObject.Instantiate(mHeadItemPrefab) as GameObject;
            if (null != headItem)
            {
                headItem.SetActive(true);
                headItem.transform.parent = mRootObject.transform;
                // Scale and local position are reset after reparenting so every item starts the
                // same inside mRootObject.
                headItem.transform.localScale = new Vector3(1, 1, 1);
                headItem.transform.localPosition = Vector3.zero;
                UIProfilePageItem item = headItem.GetComponent<UIProfilePageItem>();
                if (null != item)
                {
                    item.SetData(headSprites[i], i, OnItemMaskClick);
                    if (curIndex == i)
                    {
                        item.SetSelected();
                    }
                    else
                    {
                        item.SetUnselected();
                    }
                }
            }
        }
    }


    void OnItemMaskClick(UIProfilePageItem item)
    {
        // Clears the selection on every child before marking the clicked item, so only one item
        // stays selected.
        for (int j = 0; j < mRootObject.transform.childCount; j++)
        {
            UIProfilePageItem element = mRootObject.transform.GetChild(j).GetComponent<UIProfilePageItem>();
            element.SetUnselected();
        }
        item.SetSelected();

        // Sends the index as a string, the form RefreshDisplayHead and OnLoginBack parse back with
        // int.Parse.
        LMMonoSingleton<LobbyManager>.GetInstance().RequestChangeHeadIcon(item.GetID().ToString());
    }

    void OnLoginBack(int eventId, System.Object data)
    {
        int curIndex = 0;
        ClientProto.AccountBaseInfo a = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (null != a)
        {
            string icon = a.icon;
            if (null == icon || (null != icon && 0 == icon.Length))
            {
                curIndex = 0;
            }
            else
            {
                curIndex = int.Parse(icon);
            }

            // A non-empty name ends this page, and the head image is not updated.
            if (null != a.name && !a.name.Equals(string.Empty))
            {
                showChangeNamePage();
                return;
            }
        }

        Sprite curSprite = UIUtility.GetHeadSprite(curIndex);
        // mHeadImage is checked because OnDestroy sets it to null.
        if (null != curSprite && null != mHeadImage)
        {
            mHeadImage.sprite = curSprite;
        }
    }

    void OnDestroy()
    {
        mSubmitButton = null;
        mRootObject = null;
        mHeadItemPrefab = null;
        mHeadImage = null;
        mNameInputField = null;
        // Unsubscribes so the notifier no longer calls into this destroyed page.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().RemoveEvent(EventType.ON_LOGIN_BACK, OnLoginBack);
    }

    /// <summary>
    /// 检查是否有历史邮件
    /// </summary>
    void showChangeNamePage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().SetSEValue(SoundDefine.SE_ENTER_GAME);
        // 如果有邮件未领取，进入邮件, 反之直接进入下一页
        if (null != LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate())
        {
            // Unsubscribes before leaving, so later login-back events do not run this transition
            // again.
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEvent(EventType.ON_LOGIN_BACK, OnLoginBack);
        }
        // The mail query is sent only while mail is unread, and the next page opens either way
        // without waiting for a reply.
        if (!LMMonoSingleton<LoginManager>.GetInstance().HasReadMail())
        {
            //第一次进入游戏 请求邮件信息 如果有邮件会弹出（带领取选项，如果没有则直接进入)
            ClientProto.CS_SUBS_QUERY_MAIL_ISREAD querymail = new ClientProto.CS_SUBS_QUERY_MAIL_ISREAD()
            {
                cmd = (int)CmdType.CMD_QUERY_MAIL_ISREAD
            };
            string sendStr = JsonUtility.ToJson(querymail);
            __GameNetManager.SendMsg(sendStr, false);
        }
        UIExternalEntity.GoToNextPage(ClientModeType.CLIENT_MODE_NONE);
    }
}
