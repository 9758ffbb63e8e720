/// <summary>
/// The "cmd" of each message between client and server; a handler is registered for the cmd it answers.
/// </summary>
public enum CmdType
{
    CMD_LOGIN = 1,
    CMD_REGISTER = 2,
    CMD_GAMELIST = 3,
    CMD_SERVERLIST = 4,
    CMD_ASSET_CHG = 5,
    CMD_HEARTBEAT = 6,
    CMD_RECONNECT_LOGIN = 7,
    CMD_REVERT_GAME = 8,
    CMD_GAME_MESSAGE = 9,
    CMD_CHANGE_NAME = 10,
    CMD_CHANGE_HEAD_ICON = 11,
    CMD_QUERY_MAIL_ISREAD = 12,
    CMD_CHANGE_PASSWORD = 13,
    CMD_SEND_MAIL = 14,
    CMD_QUERY_JACKPOT_WINLIST = 15,
    CMD_QUICKSEAT_INFO = 16,
    CMD_QUICKSEAT = 17,
    CMD_STORE_RECEIPT = 18,
    CMD_ROOM_SITDOWN = 29,
    CMD_OPEN_INPUT_MONEY = 87,
    CMD_ROOM_ENTER = 88,
    CMD_ADD_CHIPS = 89,
    CMD_QUERY_CURRENTFIXROOM = 46,
    CMD_GET_URL_AD = 83,
    CMD_LANGUAGE_CHOOSE = 102,
}
