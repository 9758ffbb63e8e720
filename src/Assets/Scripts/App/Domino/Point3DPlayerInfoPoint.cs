using UnityEngine.UI;

namespace IxlaRio
{
    /// <summary>The point of a seat's dominoes over its chair on the 3D table ("first/second"), and the chair's click
    /// (the prefab's button on m_ClickInUIRootGo) handed to OnInfoClick.</summary>
    internal sealed partial class Point3DPlayerInfo
    {
        private void Awake()
        {
            m_ClickInUIRootGo.GetComponent<Button>().onClick.AddListener(OnInfoClick);
        }

        internal void ShowPoint(int first, int second)
        {
            m_SpecialForHisResult.ShowResult(true, first + "/" + second);
        }
    }
}
