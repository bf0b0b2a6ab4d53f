/// <summary>
/// Types of lobbies PUN can use.
/// </summary>
public enum LobbyType : byte
{
    /// <summary>Default lobby used to make rooms, set expected properties and join a room.</summary>
    Default = 0,

    /// <summary>Lobby which uses a SQL-like filter for random matchmaking.</summary>
    SqlLobby = 2,

    /// <summary>Lobby which is used for asynchronous random matchmaking.</summary>
    AsyncRandomLobby = 3
}

/// <summary>
/// Options for how random rooms are picked during matchmaking.
/// </summary>
public enum MatchmakingMode : byte
{
    /// <summary>
    /// FillRoom fills the oldest rooms first, SerialMatching spreads players across rooms in turn,
    /// and RandomMatching picks at random.
    /// </summary>
    FillRoom = 0,

    SerialMatching = 1,

    RandomMatching = 2
}
