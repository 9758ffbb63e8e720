/*
 * Shows a titled message and reports which button the player pressed: Awake wires both buttons to
 * OnButton once, and ShowBoxContent sets the texts, whether Cancel shows and the callback that
 * OnButton forwards the press to.
 */
using UnityEngine;
using UnityEngine.UI;

public enum MessageBoxType
{
    enMessageBoxType_OK,
    enMessageBoxType_OK_CACNEL,
    enMessageBoxType_OK_NO_CLOSE,
}

public enum MessageButtonType
{
    OK,
    CANCEL,
}

public delegate void MessageBoxEvent(MessageButtonType vBtnType);

/// <summary>
/// A message box: title, text, OK (and Cancel); the button pressed is handed to the caller's callback,
/// which closes the box.
/// </summary>
public class UIMessageBoxPage : MonoBehaviour
{
    [SerializeField]
    private Text mTitleText;
    [SerializeField]
    private Text mContentText;
    [SerializeField]
    private Button mOkButton;
    [SerializeField]
    private Button mCancelButton;

    private MessageBoxEvent mCallback;

    void Awake()
    {
        mOkButton.onClick.AddListener(() => OnButton(MessageButtonType.OK));
        mCancelButton.onClick.AddListener(() => OnButton(MessageButtonType.CANCEL));
    }

    public void ShowBoxContent(MessageBoxType type, string title, string content, MessageBoxEvent vCallback)
    {
        mTitleText.text = title;
        mContentText.text = content;
        // Only OK_CACNEL shows Cancel; OK and OK_NO_CLOSE look the same here, both with OK alone.
        mCancelButton.gameObject.SetActive(type == MessageBoxType.enMessageBoxType_OK_CACNEL);
        mCallback = vCallback;
    }

    void OnButton(MessageButtonType button)
    {
        // With no callback set, a press does nothing and the box stays open.
        if (mCallback != null)
        {
            mCallback(button);
        }
    }
}
