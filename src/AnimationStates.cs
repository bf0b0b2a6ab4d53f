using UnityEngine;

/// <summary>
/// The states a character may be in. The state of the character defines the animation playing.
/// The character can also only run while in the Running state.
/// </summary>
public enum CharacterState
{
	/// <summary>
	/// Matches PickupCharacterState in order, so casting by value maps each state to its same-named
	/// counterpart.
	/// </summary>
	Idle,
	Walking,
	Trotting,
	Running,
	Jumping
};

/// <summary>
/// The states a pickup character may be in.
/// </summary>
public enum PickupCharacterState
{
	Idle,
	Walking,
	Trotting,
	Running,
	Jumping
};
