using UnityEngine;
using UnityEngine.UI;

/// <summary>The strip at the top of the screen that shows a push notification's text.</summary>
public class NotificationTopTipsPage : MonoBehaviour
{
    [SerializeField]
    private Text mContentText;

    public void SetContent(string content)
    {
        mContentText.text = content;
    }
}
