using ClientProto;

/// <summary>A Texas table player's profile, opened from the seat's head: the Big Two table's profile page.</summary>
public class UIGame4ProfilePage : Game14ProfilePage
{
    public void Init(RoomMember member)
    {
        IniGameProfileInRoom(member, 0);
    }

    public void Hide()
    {
        UIManager.CloseUI(UIManager.Game4ProfileUI);
    }

    protected override void OnClose()
    {
        base.OnClose();
        Hide();
    }
}
