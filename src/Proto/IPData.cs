using System;

/// <summary>A game server's address, as the server list gives it.</summary>
[Serializable]
public class IPData
{
    public int id;
    public string name;
    public string ip;
    public int port;
}
