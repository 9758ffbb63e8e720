using UnityEngine;
using UnityEngine.UI;

/// <summary>The notice page: the announcement text the server serves, and a close button.</summary>
public class UIAnnouncementPage : MonoBehaviour
{
    [SerializeField]
    private Text mContentText;
    [SerializeField]
    private Button mCloseButton;

    void Awake()
    {
        mCloseButton.onClick.AddListener(() => UIManager.CloseUI(UIManager.AnnouncementUI));
    }

    public void SetMessageBox(string text)
    {
        mContentText.text = text;
    }
}
