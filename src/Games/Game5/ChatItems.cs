namespace LMGame
{
    /// <summary>An emoji of the chat page: the name of its sprite.</summary>
    public class ChatEmojItem
    {
        public string mEmojName;
    }

    /// <summary>A preset phrase of the chat page: the key of its text.</summary>
    public class ChatCommonItem
    {
        public int mLocID;
    }
}
