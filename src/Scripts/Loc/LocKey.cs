/// <summary>
/// The keys of the game's texts; LocManager reads each key's text per language from Resources/loc-texts.txt.
/// </summary>
public enum LocKey
{
    KEY_NONE = 0,
    KEY_GAME5_WIN_TYPE_SIX_GOD,
    KEY_GAME5_WIN_TYPE_TWIN_SERIES,
    KEY_GAME5_WIN_TYPE_BIG_SERIES,
    KEY_GAME5_WIN_TYPE_SMALL_SERIES,
    KEY_NOTICE_TITLE,
    KEY_VERSION_IS_OLD,
    KEY_REGISTER_SUCCESS,
    KEY_LOGIN_USENAMENULL,
    KEY_ESCAPE_GAME,
    KEY_RECONNECT_FAIL_TO_LOGIN_PAGE,
    KEY_LOGINPAGE_CONNECT_ERROR,
}
