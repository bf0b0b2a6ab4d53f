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
