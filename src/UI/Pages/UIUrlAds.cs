using UnityEngine;
using UnityEngine.UI;

/// <summary>The advertisement page: the ad's address, opened on a tap, and a close button.</summary>
public class UIUrlAds : MonoBehaviour
{
    [SerializeField]
    private Text mUrlText;
    [SerializeField]
    private Button mOpenButton;
    [SerializeField]
    private Button mCloseButton;

    void Awake()
    {
        mOpenButton.onClick.AddListener(() => Application.OpenURL(mUrlText.text));
        mCloseButton.onClick.AddListener(() => UIManager.CloseUI(UIManager.UrlAdsUI));
    }

    public void ShowUrl(string url)
    {
        mUrlText.text = url;
    }
}
