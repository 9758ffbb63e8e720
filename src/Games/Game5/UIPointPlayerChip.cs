using UnityEngine;

namespace IxlaRio
{
    /// <summary>The chips in front of a domino seat of the 2D table.</summary>
    public class UIPointPlayerChip : MonoBehaviour
    {
        /// <summary>Where the seat's chips go.</summary>
        public enum Slot
        {
            Bet,
            Pot,
        }
    }
}
