using ClientProto;
using UnityEngine;
using UnityEngine.UI;

/// <summary>A Big Two table player's profile, opened from the seat's head: avatar, name, id and the money at the
/// table; closed by its button.</summary>
public class Game14ProfilePage : MonoBehaviour
{
    [SerializeField] private Image mHeadImage;
    [SerializeField] private Text mNameText;
    [SerializeField] private Text mIdText;
    [SerializeField] private Text mCoinText;
    [SerializeField] private Button mCloseButton;

    /// <summary>Shows a member of the room; type 0: a seated player.</summary>
    public void IniGameProfileInRoom(RoomMember member, int type)
    {
        int icon;
        mHeadImage.sprite = UIUtility.GetHeadSprite(int.TryParse(member.icon, out icon) ? icon : 0);
        mNameText.text = member.name;
        mIdText.text = "ID: " + member.id;
        mCoinText.text = NumberFormat.CoinFormat(member.jetton);
    }

    private void OnEnable()
    {
        mCloseButton.onClick.AddListener(OnClose);
    }

    private void OnDisable()
    {
        mCloseButton.onClick.RemoveListener(OnClose);
    }

    protected virtual void OnClose()
    {
        LMMonoSingleton<SoundManager>.GetInstance().PlayButton(ACTION_TYPE.ACTION_ClickButton);
        UIManager.CloseUI(UIManager.Game14ProfileUI);
    }
}
