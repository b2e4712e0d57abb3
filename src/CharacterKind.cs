using System;

/// <summary>
/// The kind of a character (CharacterData.kind); member lists filter by these flags.
/// </summary>
[Flags]
public enum CharacterKind
{
    none = 0,
    hero = 1 << 0,
    monster = 1 << 1,
    all = hero | monster,
}
