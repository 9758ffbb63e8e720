/*
 * Positions and fills a tooltip panel showing minimum bet, maximum bet and odds. Awake caches the
 * RectTransform and hides the panel, so Show relies on Awake having run first. Show offsets the
 * given point by three fifths of the panel height and clamps it into a box that depends on
 * orientation. It then rotates the panel 90 degrees for the horizontal case, writes the texts,
 * activates the panel and widens it to fit the longest text.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Game7
{
    [RequireComponent(typeof(RectTransform))]
    internal sealed class UIGame7FloatingBox : MonoBehaviour
    {
        [SerializeField]
        private Text m_MinbetValue;

        [SerializeField]
        private Text m_MaxbetValue;

        [SerializeField]
        private Text m_ODDSValue;

        private RectTransform _rectTF;

        private void Awake()
        {
            _rectTF = base.GetComponent<RectTransform>();
            base.gameObject.SetActive(false);
        }

        private void Init()
        {
            _rectTF = base.GetComponent<RectTransform>();
            base.gameObject.SetActive(false);
        }

        internal void Show(Vector3 point, long minbet, long maxbet, float odds, bool isH)
        {
            Vector3 vector = Vector3.zero;
            float x = 0f;
            float y = 0f;
            if (isH)
            {
                // Horizontal case: with height 100 the point moves 60 left, then x is clamped to
                // ±510 and y to ±157. The vertical branch instead moves the point 60 up and clamps
                // x to ±400 and y to ±255.
                vector = point - new Vector3(this._rectTF.sizeDelta.y * 3f / 5f, 0f);
                x = Mathf.Clamp(vector.x, -510f, 510f);
                y = Mathf.Clamp(vector.y, -157f, 157f);
            }
            else
            {
                vector = point + new Vector3(0f, this._rectTF.sizeDelta.y * 3f / 5f);
                x = Mathf.Clamp(vector.x, -400f, 400f);
                y = Mathf.Clamp(vector.y, -255f, 255f);
            }
            // z is taken from the parent so the panel stays in the parent's depth plane. The
            // clamping above acts on world-space position.
            this._rectTF.position = new Vector3(x, y, this.transform.parent.position.z);
            this._rectTF.localRotation = Quaternion.Euler(0f, 0f, (!isH) ? 0f : 90f);
            // Unity's object truth test skips a label that is unassigned or destroyed.
            bool flag = m_MinbetValue;
            if (flag)
            {
                m_MinbetValue.text = NumberFormat.CoinFormat(minbet);
            }
            bool flag2 = m_MaxbetValue;
            if (flag2)
            {
                m_MaxbetValue.text = NumberFormat.CoinFormat(maxbet);
            }
            bool flag3 = m_ODDSValue;
            if (flag3)
            {
                m_ODDSValue.text = "x " + odds;
            }
            base.gameObject.SetActive(true);
            // Width is measured after activation. The new width is the widest preferredWidth plus
            // 230 in total: for example, widest text 80 gives sizeDelta.x 310. Height is kept.
            float num = Mathf.Max(new float[]
            {
                m_MinbetValue.preferredWidth,
                m_MaxbetValue.preferredWidth,
                m_ODDSValue.preferredWidth
            });
            num += 120f;
            this._rectTF.sizeDelta = new Vector2(num + 110f, this._rectTF.sizeDelta.y);
        }

        internal void ShowTip(Vector3 point, long minbet, long maxbet, float odds, bool isH)
        {
            Show(point, minbet, maxbet, odds, isH);
        }

        internal void Close()
        {
            base.gameObject.SetActive(false);
        }

        internal void Hide()
        {
            base.gameObject.SetActive(false);
        }
    }
}
