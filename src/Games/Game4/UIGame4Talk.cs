using UnityEngine;

/// <summary>A Texas seat's speech bubble: the Big Two table's bubble, a line of words or a face.</summary>
public class UIGame4Talk : UIGame14Talk
{
    public void SetTalkInfo(bool isword, string content, Sprite[] sprites)
    {
        ShowTalk(true, content, isword ? null : sprites);
    }
}
