/*
 * Two popups that close themselves through UIManager on a timer that starts in Start. The wait
 * page closes after 8 seconds. The tips page shows the given text, tweens its background's Y scale
 * to 1, and closes once its cd has passed.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// wait tips 界面
/// </summary>
public class UIWaitTipsPage : MonoBehaviour {
    private float mStartPlayItemAnimUseTime = 0;

    // Use this for initialization
    void Start () {
        // Start runs once per object, so the timer counts from first activation.
        mStartPlayItemAnimUseTime = Time.time;
    }

    void OnDestroy() {
    }

    public void UpdateWaitLabel() {
    }

    void OnEnable() {
    }

    // Update is called once per frame
    void Update () {
        // The wait popup closes itself after 8 seconds, whether or not the wait has ended.
        if (Time.time - mStartPlayItemAnimUseTime > 8f) {
            UIManager.CloseUI(UIManager.WaitingUI);
        }
    }

    void OnDisable() {
    }
}

/// <summary>
/// blue tips 界面
/// </summary>
public class UITipsPage : MonoBehaviour {
    [SerializeField]
    private Text mContentText;
    [SerializeField]
    private Image mContentImage;
    private float mCloseCD = 1f;
    private float mStartPlayItemAnimUseTime = 0;

    // Use this for initialization
    void Start () {
        mStartPlayItemAnimUseTime = Time.time;
    }

    void OnDestroy() {
        mContentText = null;
        mContentImage = null;
    }

    public void OpenTipsPage(string openContent, float cd = 1f) {
        mContentText.text = openContent;
        // The new cd is measured from Start's timestamp, not from this call.
        mCloseCD = cd;
        // Over 0.25 seconds with OutQuad easing, the background's Y scale grows to 1.
        DG.Tweening.Tweener tween = mContentImage.rectTransform.DOScaleY(1f, 0.25f).SetEase(Ease.OutQuad);
        tween.OnComplete(delegate ()
        {
        });
        Debug.LogError("OpenTipsPage:" + openContent + cd);
    }

    void OnEnable() {
    }

    // Update is called once per frame
    void Update () {
        if (Time.time - mStartPlayItemAnimUseTime > mCloseCD) {
            UIManager.CloseUI(UIManager.GetTipsUI());
        }
    }

    void OnDisable() {
    }
}
