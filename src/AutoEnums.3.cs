/// <summary>
/// Defines which Photon Server is to be used - which depends on the used network transport plugin.
/// </summary>
public enum ServerConnection
{
    /// <summary>Your application is communicating with a MasterServer (the lobby).</summary>
    MasterServer,
    /// <summary>Your application is communicating with a GameServer. Commonly abbreviated GS. This type is actually the room server.</summary>
    GameServer,
    /// <summary>Your application is communicating with a Name Server.</summary>
    NameServer
}

/// <summary>
/// Possible states a PhotonClient can be in.
/// </summary>
public enum ConnectionState
{
    /// <summary>
    /// No explicit values are set, so inserting a member renumbers every later one.
    /// </summary>
    Disconnected,

    Connecting,

    Connected,

    Disconnecting,

    InitializingApplication
}

/// <summary>
/// Options for the authentication mode of a connection.
/// </summary>
public enum AuthModeOption
{
    /// <summary>
    /// Auth authenticates on each connection. The AuthOnce options authenticate once and reuse the
    /// result, and AuthOnceWss does that step over secure websockets.
    /// </summary>
    Auth,

    AuthOnce,

    AuthOnceWss
}

/// <summary>
/// Describes how a peer will join a room as player. These states are used in PhotonNetwork.JoinRoom, PhotonNetwork.JoinOrCreateRoom, 
/// PhotonNetwork.CreateRoom and PhotonNetwork.JoinRandomRoom.
/// </summary>
internal enum JoinType { CreateRoom, JoinRoom, JoinRandomRoom, JoinOrCreateRoom }
