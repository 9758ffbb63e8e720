using UnityEngine;

namespace IxlaRio
{
    /// <summary>The hand type shown over a seat of the 3D table at the round's end.</summary>
    public class UIPointPlayerResult : MonoBehaviour
    {
        [SerializeField] private TextMesh mResultText;

        public void ShowResult(bool show, string text)
        {
            gameObject.SetActive(show);
            mResultText.text = text;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
        }
    }
}
