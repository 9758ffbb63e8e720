/*
 * Messages for login, registration, the server and game lists, reconnecting, account changes, and
 * small requests such as the heartbeat and the language choice. Most messages wrap their fields in
 * a body object beside cmd. CS_GET_URL_AD, SC_GET_URL_AD, CS_LANGUAGE_CHOOSE, CS_HEARTBEAT,
 * CS_CMD_REVERT_GAME and CS_SUBS_QUERY_MAIL_ISREAD put their fields flat next to cmd instead, so
 * their JSON has no body key. AccountBaseInfo is the account snapshot that the login and
 * change-account answers share.
 */
using System;

namespace ClientProto
{
    [Serializable]
    public class AccountBaseInfo
    {
        public string id;
        public string token;
        public string name;
        public long coin;
        public string icon;
    }

    [Serializable]
    public class CS_CMD_LOGIN_body
    {
        public string account;
        public string password;
        public int version;
        public bool isLoginTwice;
        public string deviceToken;
        public string appId;
        public bool website;
        public string media;
        /// <summary>
        /// language is an int, the same type that CS_LANGUAGE_CHOOSE and CS_CMD_REGISTER_body use.
        /// </summary>
        public int language;
    }

    [Serializable]
    public class CS_CMD_LOGIN
    {
        public int cmd;
        public CS_CMD_LOGIN_body body;
    }

    [Serializable]
    public class SC_CMD_LOGIN_body
    {
        public bool result;
        public string errmsg;
        public AccountBaseInfo data;
        public string gameDownloadUrlBase;
        public bool isShowCashier;
        public bool isShowChat;
        public bool isShowChat_game5;
        /// <summary>
        /// gameId is an int array here, while the other messages name a game by the string gameid;
        /// the two spellings are separate JSON keys.
        /// </summary>
        public int[] gameId;
        public bool isChips;
        public int[] newIconGameId;
        public int centerGameId;
        public string logoUrl;
        public string updateUrl;
    }

    [Serializable]
    public class SC_CMD_LOGIN
    {
        public int cmd;
        public SC_CMD_LOGIN_body body;
    }

    [Serializable]
    public class CS_CMD_REGISTER_body
    {
        public string account;
        public string password;
        public string email;
        public string phone;
        public bool website;
        /// <summary>
        /// The key is appid in lowercase, unlike appId in CS_CMD_LOGIN_body; JsonUtility matches
        /// names exactly, so the two spellings cannot be swapped.
        /// </summary>
        public string appid;
        public int version;
        public string media;
        public int language;
    }

    [Serializable]
    public class CS_CMD_REGISTER
    {
        public int cmd;
        public CS_CMD_REGISTER_body body;
    }

    [Serializable]
    public class SC_CMD_REGISTER_body
    {
        public bool result;
        public string errmsg;
    }

    [Serializable]
    public class SC_CMD_REGISTER
    {
        public int cmd;
        public SC_CMD_REGISTER_body body;
    }

    [Serializable]
    public class GameListItem
    {
        public int gameId;
        public string name;
        public int roomCount;
    }

    [Serializable]
    public class SC_CMD_GAMELIST_body
    {
        public GameListItem[] games;
    }

    [Serializable]
    public class SC_CMD_GAMELIST
    {
        public int cmd;
        public SC_CMD_GAMELIST_body body;
    }

    [Serializable]
    public class SC_CMD_SERVERLIST_body
    {
        /// <summary>
        /// Each entry is an IPData with id, name, ip and port; JsonUtility reads a List&lt;T&gt;
        /// field as a JSON array.
        /// </summary>
        public System.Collections.Generic.List<IPData> ip_data;
    }

    [Serializable]
    public class SC_CMD_SERVERLIST
    {
        public int cmd;
        public SC_CMD_SERVERLIST_body body;
    }

    [Serializable]
    public class CS_CMD_QUERY_CURRENTFIXROOM_body
    {
        public string gameid;
    }

    [Serializable]
    public class CS_CMD_QUERY_CURRENTFIXROOM
    {
        public int cmd;
        public CS_CMD_QUERY_CURRENTFIXROOM_body body;
    }

    [Serializable]
    public class SC_CMD_QUERY_CURRENTFIXROOM_body
    {
        public bool isInRoom;
        public string gameid;
        public string roomid;
    }

    [Serializable]
    public class SC_CMD_QUERY_CURRENTFIXROOM
    {
        public int cmd;
        public SC_CMD_QUERY_CURRENTFIXROOM_body body;
    }

    [Serializable]
    public class CS_GET_URL_AD
    {
        public int cmd;
        public string appId;
    }

    [Serializable]
    public class SC_GET_URL_AD
    {
        public int cmd;
        public bool isShow;
        public string url;
    }

    [Serializable]
    public class CS_LANGUAGE_CHOOSE
    {
        public int cmd;
        public int language;
    }

    [Serializable]
    public class CS_HEARTBEAT
    {
        public int cmd;
        public int logicSeq;
        /// <summary>
        /// isInRoom is an int here but a bool in SC_CMD_QUERY_CURRENTFIXROOM_body.
        /// </summary>
        public int isInRoom;
    }

    /// <summary>
    /// Sends the game, the player id and the token as strings; AccountBaseInfo in the login answer
    /// also carries id and token as strings.
    /// </summary>
    [Serializable]
    public class CS_CMD_RECONNECT_LOGIN_body
    {
        public string gameid;
        public string playerId;
        public string token;
    }

    [Serializable]
    public class CS_CMD_RECONNECT_LOGIN
    {
        public int cmd;
        public CS_CMD_RECONNECT_LOGIN_body body;
    }

    /// <summary>
    /// Carries only cmd, so the command number is the whole request.
    /// </summary>
    [Serializable]
    public class CS_CMD_REVERT_GAME
    {
        public int cmd;
    }

    [Serializable]
    public class CS_SUBS_QUERY_MAIL_ISREAD
    {
        public int cmd;
    }

    /// <summary>
    /// Carries both passwords along with the new name and icon; the answer returns a full
    /// AccountBaseInfo rather than only a result.
    /// </summary>
    [Serializable]
    public class CS_CMD_CHANGE_ACCOUNT_body
    {
        public string name;
        public string icon;
        public string oldPassword;
        public string newPassword;
    }

    [Serializable]
    public class CS_CMD_CHANGE_ACCOUNT
    {
        public int cmd;
        public CS_CMD_CHANGE_ACCOUNT_body body;
    }

    [Serializable]
    public class SC_CMD_CHANGE_ACCOUNT_body
    {
        public bool result;
        public string errmsg;
        public AccountBaseInfo data;
    }

    [Serializable]
    public class SC_CMD_CHANGE_ACCOUNT
    {
        public int cmd;
        public SC_CMD_CHANGE_ACCOUNT_body body;
    }
}
