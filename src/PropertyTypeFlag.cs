using System;

/// <summary>
/// Flags used as "Bitmask" to define which type of properties is meant: game-level, player-level or both.
/// </summary>
[Flags]
public enum PropertyTypeFlag : byte
{
    /// <summary>Used when no type is selected.</summary>
    None = 0x00,
    /// <summary>Use when the game-level properties are of interest.</summary>
    Game = 0x01,
    /// <summary>Use when the player-level properties are of interest.</summary>
    Actor = 0x02,
    /// <summary>Use when the game- and player-level properties are of interest.</summary>
    GameAndActor = Game | Actor,
}
