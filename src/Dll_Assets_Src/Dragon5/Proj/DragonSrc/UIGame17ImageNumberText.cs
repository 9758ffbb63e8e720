using UnityEngine;
using UnityEngine.UI;

namespace Evrolia
{
    /// <summary>A number drawn with digit images (the jackpots of the slot room and of Five Dragon): its text, shown
    /// through the object's Text.</summary>
    internal sealed class UIGame17ImageNumberText : MonoBehaviour
    {
        [SerializeField]
        private Text m_Text;

        private string _text = string.Empty;

        public string text
        {
            get { return _text; }
            set
            {
                _text = value ?? string.Empty;
                if (m_Text == null)
                {
                    m_Text = GetComponent<Text>();
                }
                if (m_Text != null)
                {
                    m_Text.text = _text;
                }
            }
        }
    }
}
