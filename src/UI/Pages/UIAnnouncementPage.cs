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

    /// <summary>The login's notice (no text: the server's own) leads on to the lobby when closed.</summary>
    public void SetMessageBox(string text)
    {
        mContentText.text = text;
        if (text == null) mCloseButton.onClick.AddListener(LMMonoSingleton<LoginManager>.GetInstance().GotoLobby);
    }
}
