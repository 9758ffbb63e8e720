namespace Game17New
{
    /// <summary>The five dragons a free game is played with, by their names as the server knows them, in the order of
    /// the choice page's buttons.</summary>
    internal static class DcfManager
    {
        internal static readonly string[] UIKeys = { "White", "Red", "Black", "Blue", "Yellow" };
    }
}
