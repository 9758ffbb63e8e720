/*
 * Shows the game's rules one text at a time. The previous and next buttons step through a fixed
 * list of text ids, and a counter such as "2/4" shows the current page. The close button plays a
 * click and asks the root to close the page.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game17New
{
    /// <summary>Five Dragon's rules, a page at a time (texts of the game's language table); close returns to the table.</summary>
    internal sealed class UIGame17NewRulePage : MonoBehaviour
    {
        private static readonly int[] RuleTextIds = { 11, 12, 13, 14 };

        [SerializeField] private UGUIGame17NewLocText m_RuleText;
        [SerializeField] private Text m_PageText;
        [SerializeField] private Button m_PrevButton;
        [SerializeField] private Button m_NextButton;
        [SerializeField] private Button m_CloseButton;

        private int _page;

        private void Awake()
        {
            m_PrevButton.onClick.AddListener(() => ShowPage(_page - 1));
            m_NextButton.onClick.AddListener(() => ShowPage(_page + 1));
            m_CloseButton.onClick.AddListener(OnClose);
            // Opens on the first text, so the page never shows empty.
            ShowPage(0);
        }

        private void ShowPage(int page)
        {
            // The clamp holds previous on the first page and next on the last. For example, from
            // page 3, next asks for 4 and stays on 3.
            _page = Mathf.Clamp(page, 0, RuleTextIds.Length - 1);
            m_RuleText.SetLoc(RuleTextIds[_page]);
            m_PageText.text = (_page + 1) + "/" + RuleTextIds.Length;
        }

        private void OnClose()
        {
            LMMonoSingleton<SoundManager>.GetInstance().PlaySE<FiveDragonNewSoundID>(FiveDragonNewSoundID.FIVEDRAGON_CLICK);
            UIGame17NewRoot.Instance.CloseRulePage();
        }
    }
}
