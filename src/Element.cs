using System;

/// <summary>
/// A hero's, skill's or material's element, as flags so that filters can combine them; ALL is
/// every flag. 0 in a table means no element.
/// </summary>
[Flags]
public enum Element
{
    FIRE = 1 << 0,
    WATER = 1 << 1,
    WOOD = 1 << 2,
    NONE = 1 << 3,
    ALL = FIRE | WATER | WOOD | NONE,
}
