/// <summary>
/// Groups the possible encryption methods for Photon client<->server communication.
/// </summary>
public enum EncryptionMode
{
    /// <summary>
    /// Values are set explicitly, so member order has no effect on them.
    /// </summary>
    PayloadEncryption = 0,

    /// <summary>
    /// Datagram encryption covers whole datagrams, while payload encryption covers only message
    /// contents.
    /// </summary>
    DatagramEncryption = 10
}

/// <summary>
/// Groups variables required for datagram encryption
/// </summary>
public static class EncryptionDataParameters
{
    /// <summary>
    /// Defines the key for the server's encryption mode. Each payload includes the byte sent as value below this key.
    /// </summary>
    public const byte Mode = 0;

    /// <summary>
    /// Defines the key for the first chunk of encryption keys, any other keys follow their key here.
    /// </summary>
    public const byte Secret1 = 1;

    /// <summary>
    /// Reserved for future use. Define the second (and maybe more) chunk of encryption keys.
    /// </summary>
    public const byte Secret2 = 2;
}

/// <summary>
/// Available join modes that can be used targeting Photon Rooms, e.g.: CreateIfNotExists,
/// JoinOrRejoin, RejoinOnly.
/// </summary>
public enum JoinMode : byte
{
    /// <summary>
    /// (0) default: Used for random matchmaking. May fail on concurrent calls, if a room becomes full.
    /// </summary>
    Default = 0,

    /// <summary>
    /// (1) Get a room (if it exists) or create it (as long as keys like name are correctly set).
    /// </summary>
    CreateIfNotExists = 1,

    /// <summary>
    /// (2) Will return a room, if it already exists and the players can rejoin, otherwise the room
    /// is created by the "first" client that tries to join.
    /// </summary>
    JoinOrRejoin = 2,

    /// <summary>
    /// Only attempts to rejoin a room but doesn't create one automatically.
    /// </summary>
    RejoinOnly = 3
}
