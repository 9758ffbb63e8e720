namespace IxlaRio
{
    /// <summary>The point of a seat's dominoes over its chair on the 3D table ("first/second").</summary>
    internal sealed partial class Point3DPlayerInfo
    {
        internal void ShowPoint(int first, int second)
        {
            m_SpecialForHisResult.ShowResult(true, first + "/" + second);
        }
    }
}
