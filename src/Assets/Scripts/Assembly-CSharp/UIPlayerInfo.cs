/*
 * Displays the logged-in account's name, chip count and head icon, and opens the profile page when
 * the head button is clicked. Start fills all three from LoginManager's account info. OnEnable
 * subscribes to the account-info and coin events and to the button, and OnDisable removes them, so
 * refreshes arrive only while the component is enabled. The icon string is parsed as an integer
 * head index, with null or empty meaning 0. When CurId is 6 the coin value is divided by 100
 * before formatting.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPlayerInfo : MonoBehaviour
{
    public UIPlayerInfo()
    {
    }

    /// <summary>
    /// Refreshes the head sprite and name but not the chips. With no account info the index stays
    /// 0, so that head sprite is still applied while the name is left unchanged.
    /// </summary>
    private void OnAccountInfoChanged(int eventId, object data)
    {
        int num = 0;
        ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountBaseInfo != null)
        {
            string icon = accountBaseInfo.icon;
            if (icon == null || (icon != null && icon.Length == 0))
            {
                num = 0;
            }
            else
            {
                // A non-numeric icon string makes int.Parse throw here.
                num = int.Parse(icon);
            }
        }
        Sprite profileSprite = UIUtility.GetHeadSprite(num);
        if (profileSprite != null && mHeadImage != null)
        {
            mHeadImage.sprite = profileSprite;
        }
        if (accountBaseInfo != null)
        {
            mNameText.text = accountBaseInfo.name;
        }
    }

    private void Start()
    {
        ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountBaseInfo != null)
        {
            string name = accountBaseInfo.name;
            mNameText.text = name;
            long coin = accountBaseInfo.coin;
            // With CurId 6 the coins are shown in hundreds, and integer division drops the
            // remainder: 12345 becomes 123.
            if (CurId == 6)
            {
                coin = coin / 100L;
            }
            mChipsText.text = NumberFormat.CoinFormat(coin);
            int num = 0;
            string icon = accountBaseInfo.icon;
            if (icon == null || (icon != null && icon.Length == 0))
            {
                num = 0;
            }
            else
            {
                num = int.Parse(icon);
            }
            Sprite profileSprite = UIUtility.GetHeadSprite(num);
            if (profileSprite != null)
            {
                mHeadImage.sprite = profileSprite;
            }
        }
    }

    private void OnEnable()
    {
        // These handlers are removed in OnDisable, so the two lists must stay matched or handlers
        // would be added again on each enable.
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.UpdateAccountInfo, OnAccountInfoChanged);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().AddEvent(EventType.UpdateCoin, OnCoinChanged);
        mHeadButton.onClick.AddListener(OnHeadButtonClick);
    }

    private void OnHeadButtonClick()
    {
        Debug.Log("弹出用户详情");
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        // The profile page is initialised only after OpenUI returns an object and that object
        // carries a UIProfilePage.
        GameObject gameObject = UIManager.OpenUI(UIManager.ProfileUI, false);
        if (gameObject != null)
        {
            UIProfilePage component = gameObject.GetComponent<UIProfilePage>();
            if (component != null)
            {
                component.Init();
            }
        }
    }

    private void OnDisable()
    {
        // Event handlers are removed only when a notifier instance is returned, while the button
        // listener is removed either way.
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEvent(EventType.UpdateAccountInfo, OnAccountInfoChanged);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().RemoveEvent(EventType.UpdateCoin, OnCoinChanged);
        }
        mHeadButton.onClick.RemoveListener(OnHeadButtonClick);
    }

    private void OnDestroy()
    {
        mHeadButton = null;
        mHeadImage = null;
        mNameText = null;
        mChipsText = null;
    }

    private void OnCoinChanged(int eventId, object data)
    {
        ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (accountBaseInfo != null)
        {
            long coin = accountBaseInfo.coin;
            if (CurId == 6)
            {
                coin = coin / 100L;
            }
            mChipsText.text = NumberFormat.CoinFormat(coin);
        }
    }

    [SerializeField]
    private Button mHeadButton;
    [SerializeField]
    private Image mHeadImage;
    [SerializeField]
    private Text mNameText;
    [SerializeField]
    private Text mChipsText;
    [SerializeField]
    private int CurId;
}
