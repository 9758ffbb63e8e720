using System;

namespace ClientProto
{
    /// <summary>A player seated in a room: who, the avatar, the money at the table and the chair.</summary>
    [Serializable]
    public class RoomMember
    {
        public string id;
        public string name;
        public string icon;
        public long jetton;
        public int chair;
        public bool bReady;
    }

    /// <summary>A seat taken (the answer to sitting down): the room, the chair and the money taken to the table.</summary>
    [Serializable]
    public class SC_CMD_ROOM_SITDOWN_body
    {
        public bool result;
        public string errmsg;
        public string roomid;
        public int chair;
        public bool bReady;
        public long takeInJetton;
    }
}
