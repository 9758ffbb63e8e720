using UnityEngine;

namespace Game18
{
    /// <summary>A number written with digit images (the slot rooms' counters): the text it shows.</summary>
    public class UIGame18ImageNumberText : MonoBehaviour
    {
        public string text { get; set; }
    }
}
