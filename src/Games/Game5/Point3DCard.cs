using UnityEngine;

namespace IxlaRio
{
    /// <summary>The four dominoes of a seat on the 3D table: dealt from the middle, shown face down or up (a domino's
    /// mesh by its number), put back to the middle. The player's own seat shows its dominoes, and a double-click on
    /// them asks the server to show the last one (sub-command 16).</summary>
    internal sealed class Point3DCard : MonoBehaviour
    {
        [SerializeField] private MeshFilter[] m_Cards;
        [SerializeField] private Point3DCardClick m_CardClick;

        private int _index;
        private int _chairId;
        private Point3DController _controller;
        private int[] _cards = new int[0];
        private Vector3[] _homePositions;

        internal int[] Cards => _cards;

        internal void Init(int index, Point3DController controller)
        {
            _index = index;
            _chairId = index;
            _controller = controller;
            if (_homePositions == null)
            {
                _homePositions = new Vector3[m_Cards.Length];
                for (int i = 0; i < m_Cards.Length; ++i)
                    _homePositions[i] = m_Cards[i].transform.position;
            }
            if (m_CardClick != null)
                m_CardClick.OnPointSelected = controller.SendShowLastCard;
        }

        internal void SetChair(int chairId)
        {
            _chairId = chairId;
        }

        internal void Show()
        {
            gameObject.SetActive(true);
        }

        internal void Hide()
        {
            gameObject.SetActive(false);
        }

        /// <summary>Deals count dominoes from the start index, face down unless revealed; the player's own seat may
        /// be double-clicked once its dominoes are there.</summary>
        internal void Deal(bool reveal, int startIndex, int count, bool animate, float delay, float totalTime, bool isSelf, bool hasSelf)
        {
            Show();
            for (int i = startIndex; i < startIndex + count && i < m_Cards.Length; ++i)
            {
                m_Cards[i].gameObject.SetActive(true);
                m_Cards[i].transform.position = _homePositions[i];
                if (reveal && i < _cards.Length)
                    m_Cards[i].mesh = _controller.GetCardMesh(_cards[i]);
            }
            if (m_CardClick != null && isSelf)
                m_CardClick.EnableClick();
        }

        internal void SetSelfCards(int[] cards)
        {
            SetCards(cards, true);
        }

        /// <summary>Shows the dominoes face up.</summary>
        internal void SetCards(int[] cards, bool flag)
        {
            _cards = cards ?? new int[0];
            for (int i = 0; i < m_Cards.Length; ++i)
            {
                bool shown = i < _cards.Length;
                m_Cards[i].gameObject.SetActive(shown);
                if (shown)
                    m_Cards[i].mesh = _controller.GetCardMesh(_cards[i]);
            }
        }

        /// <summary>Shows a domino face up as the seat's last one (the one shown to the table).</summary>
        internal void SetCard(int card, bool flagA, bool flagB, bool flagC)
        {
            int last = m_Cards.Length - 1;
            m_Cards[last].gameObject.SetActive(true);
            m_Cards[last].mesh = _controller.GetCardMesh(card);
        }

        internal void ShowHandCards(int[] cards, int count)
        {
            Show();
            SetCards(cards, false);
            for (int i = count; i < m_Cards.Length; ++i)
                m_Cards[i].gameObject.SetActive(false);
        }

        /// <summary>Turns count dominoes from start face up (or back down).</summary>
        internal void FlipCards(int start, int count, bool faceDown)
        {
            for (int i = start; i < start + count && i < m_Cards.Length; ++i)
                m_Cards[i].gameObject.SetActive(!faceDown || i < _cards.Length);
        }

        /// <summary>Puts the dominoes back to the middle of the table.</summary>
        internal void PutToMid(int midIndex, Vector3 midPosition, bool animate)
        {
            _cards = new int[0];
            for (int i = 0; i < m_Cards.Length; ++i)
            {
                m_Cards[i].transform.position = midPosition;
                m_Cards[i].gameObject.SetActive(false);
            }
            if (m_CardClick != null)
                m_CardClick.DisableClick();
        }

        /// <summary>Back to the middle if any domino is out; true when some were.</summary>
        internal bool RecycleToMid(int midIndex, Vector3 midPosition)
        {
            bool any = false;
            for (int i = 0; i < m_Cards.Length; ++i)
                any |= m_Cards[i].gameObject.activeSelf;
            if (any)
                PutToMid(midIndex, midPosition, false);
            return any;
        }

        internal void HideCards()
        {
            for (int i = 0; i < m_Cards.Length; ++i)
                m_Cards[i].gameObject.SetActive(false);
        }
    }
}
