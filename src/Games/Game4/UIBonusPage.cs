/*
 * Runs a page with a back button and a share button. The back button plays the click sound and
 * asks UIManager to close the BonusUI entry. The share button plays the same sound and writes a
 * log line.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class UIBonusPage : MonoBehaviour {

    [SerializeField]
    private Button        mBackButton         = null;

    [SerializeField]
    private Button        mShareButton        = null;

    private void OnDestroy()
    {
        mBackButton = null;
        
        mShareButton = null;
    }

    // Use this for initialization
    void Start () {
		
	}

    public void Hide()
    {
    }

    private void Close()
    {
        //关闭
        Debug.Log("关闭Bonus");
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        
        UIManager.CloseUI(UIManager.BonusUI);
    }

    private void Share()
    {
        //分享
        SoundManager.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        Debug.Log("分享");
    }

    private void OnEnable()
    {
        //绑定按钮事件
        mBackButton.onClick.AddListener(Close);
        
        mShareButton.onClick.AddListener(Share);
        
    }

    /// <summary>
    /// Removing the listeners here pairs with the AddListener calls in OnEnable. Without it, each
    /// time the page is re-enabled Close and Share would be added again, and a single click would
    /// run them more than once.
    /// </summary>
    private void OnDisable()
    {
        //解除绑定按钮事件
        mBackButton.onClick.RemoveListener(Close);
        
        mShareButton.onClick.RemoveListener(Share);
        
    }

    public void HidePage()
    {
    }
}
