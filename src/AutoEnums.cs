using System;
using UnityEngine;

/// <summary>
/// Defines how OnSerialize should be used by PUN. Option: Off, Unreliable, UnreliableOnChange and ReliableDeltaCompressed.
/// </summary>
public enum ViewSynchronization { Off, ReliableDeltaCompressed, Unreliable, UnreliableOnChange }

/// <summary>
/// Defines which transform values are synchronized.
/// </summary>
public enum OnSerializeTransform { OnlyPosition, OnlyRotation, OnlyScale, PositionAndRotation, All }

/// <summary>
/// Defines which rigidbody values are synchronized.
/// </summary>
public enum OnSerializeRigidBody { OnlyVelocity, OnlyAngularVelocity, All }

/// <summary>
/// Fixed keeps the creator as owner, Takeover lets any client claim ownership, and Request asks the
/// current owner.
/// </summary>
public enum OwnershipOption { Fixed, Takeover, Request }

/// <summary>Refers to the way the massages are send to the other clients.</summary>
public enum ReceiverGroup : byte { Others, All, MasterClient }

/// <summary>PUN logging level defines how many messages PUN will log to the Console or a UI Text area.</summary>
public enum PhotonLogLevel { ErrorsOnly, Informational, Full }

/// <summary>
/// PUN calls this on observed components to write state when sending and read it when receiving.
/// </summary>
public interface IPunObservable
{
    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info);
}

/// <summary>
/// Replaces how PUN creates and removes networked objects. Destroy should receive objects made by
/// this pool's Instantiate.
/// </summary>
public interface IPunPrefabPool
{
    GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation);

    void Destroy(GameObject gameObject);
}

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
