using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPlayerInfo : MonoBehaviour
{
    public UIPlayerInfo()
    {
    }

    private void OnAccountInfoChanged(int eventId, object data)
    {
        int num = 0;
        ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().bxj();
        if (accountBaseInfo != null)
        {
            string icon = accountBaseInfo.icon;
            if (icon == null || (icon != null && icon.Length == 0))
            {
                num = 0;
            }
            else
            {
                num = int.Parse(icon);
            }
        }
        Sprite profileSprite = mn.baz(num);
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
        ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().bxj();
        if (accountBaseInfo != null)
        {
            string name = accountBaseInfo.name;
            mNameText.text = name;
            long coin = accountBaseInfo.coin;
            if (CurId == 6)
            {
                coin = coin / 100L;
            }
            mChipsText.text = mp.bds(coin);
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
            Sprite profileSprite = mn.baz(num);
            if (profileSprite != null)
            {
                mHeadImage.sprite = profileSprite;
            }
        }
    }

    private void OnEnable()
    {
        LMMonoSingleton<GlobalEventNotify>.GetInstance().tc(3, OnAccountInfoChanged);
        LMMonoSingleton<GlobalEventNotify>.GetInstance().tc(18, OnCoinChanged);
        mHeadButton.onClick.AddListener(OnHeadButtonClick);
    }

    private void OnHeadButtonClick()
    {
        Debug.Log("弹出用户详情");
        LMMonoSingleton<SoundManager>.GetInstance().cbb(mt.xs);
        GameObject gameObject = mn.bax(mn.zw(), false);
        if (gameObject != null)
        {
            UIProfilePage component = gameObject.GetComponent<UIProfilePage>();
            if (component != null)
            {
                component.mat();
            }
        }
    }

    private void OnDisable()
    {
        if (LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate() != null)
        {
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().td(3, OnAccountInfoChanged);
            LMMonoSingleton<GlobalEventNotify>.GetInstanceWithoutCreate().td(18, OnCoinChanged);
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
        ClientProto.AccountBaseInfo accountBaseInfo = LMMonoSingleton<LoginManager>.GetInstance().bxj();
        if (accountBaseInfo != null)
        {
            long coin = accountBaseInfo.coin;
            if (CurId == 6)
            {
                coin = coin / 100L;
            }
            mChipsText.text = mp.bds(coin);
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
