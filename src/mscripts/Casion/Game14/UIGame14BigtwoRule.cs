/*
 * Shows the Big Two rule page and closes it through UIManager.CloseUI when either close button is
 * clicked. Every frame it picks a landscape or portrait layout by setting the unused root's Y
 * scale to 0, so that root stays active but collapses.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIBig2RulePage : MonoBehaviour
{
    [SerializeField] private Button btnClose;
    [SerializeField] private Button btnCloseS;
    /// <summary>
    /// horizontalRoot is shown when the screen is wider than it is tall, and verticalRoot
    /// otherwise.
    /// </summary>
    [SerializeField] private GameObject horizontalRoot;
    [SerializeField] private GameObject verticalRoot;

    void RemoveAllListener()
    {
        btnClose.onClick.RemoveListener(HandleCloseCurPage);
        btnCloseS.onClick.RemoveListener(HandleCloseCurPage);
    }

    void ClearUI()
    {
    }

    /// <summary>
    /// Applies the same orientation switch as Update, once.
    /// </summary>
    void Game14BigtwoRule_LanguageChange()
    {
        //这里进行屏幕适配
        if (Screen.width > Screen.height)
        {
            this.horizontalRoot.transform.localScale = new Vector3(1,1,1);
            this.verticalRoot.transform.localScale = new Vector3(1, 0, 1);
        }
        else
        {
            this.horizontalRoot.transform.localScale = new Vector3(1, 0, 1);
            this.verticalRoot.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    private void RemoveBtnEvent()
    {
        btnClose.onClick.RemoveListener(HandleCloseCurPage);
        btnCloseS.onClick.RemoveListener(HandleCloseCurPage);
    }

    /// <summary>
    /// Runs every frame, so a rotation or resize changes the layout on the next frame; a square
    /// screen counts as portrait, and 1920×1080 picks the horizontal root.
    /// </summary>
    private void Update()
    {
        //这里进行屏幕适配
        if (Screen.width > Screen.height)
        {
            this.horizontalRoot.transform.localScale = new Vector3(1, 1, 1);
            this.verticalRoot.transform.localScale = new Vector3(1, 0, 1);
        }
        else
        {
            this.horizontalRoot.transform.localScale = new Vector3(1, 0, 1);
            this.verticalRoot.transform.localScale = new Vector3(1, 1, 1);
        }
    }

    void AddBtnEvent()
    {
        btnClose.onClick.AddListener(HandleCloseCurPage);
        btnCloseS.onClick.AddListener(HandleCloseCurPage);
    }

    /// <summary>
    /// Adds both close listeners each time the page is enabled; RemoveAllListener and
    /// RemoveBtnEvent take the same two off.
    /// </summary>
    private void OnEnable()
    {
        btnClose.onClick.AddListener(HandleCloseCurPage);
        btnCloseS.onClick.AddListener(HandleCloseCurPage);
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Plays the click sound, then closes the page through UIManager; CloseCurPage below does the
    /// same.
    /// </summary>
    private void HandleCloseCurPage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.Big2RuleUI);
    }

    private void CloseCurPage()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.Big2RuleUI);
    }
}
