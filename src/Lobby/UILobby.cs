using UnityEngine;
using UnityEngine.UI;

/// <summary>The lobby page: the player's name and coins.</summary>
public class UILobby : MonoBehaviour
{
    [SerializeField]
    private Text mNameText;
    [SerializeField]
    private Text mCoinText;

    void OnEnable()
    {
        ClientProto.AccountBaseInfo account = LMMonoSingleton<LoginManager>.GetInstance().GetAccountBaseInfo();
        if (account != null)
        {
            mNameText.text = account.name;
            mCoinText.text = account.coin.ToString();
        }
    }
}
