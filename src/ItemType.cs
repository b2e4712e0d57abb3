/*
 * Bit flags for item categories that can be combined; ALL is 255, every one of the eight bits from
 * FIELD through RUNE set.
 */
using System;

[Flags]
public enum ItemType
{
    NONE       = 0,
    FIELD      = 1 << 0,
    BATTLE     = 1 << 1,
    GROWUP     = 1 << 2,
    BOX        = 1 << 3,
    CORE       = 1 << 4,
    CRAFT      = 1 << 5,
    ETC        = 1 << 6,
    RUNE       = 1 << 7,
    ALL        = 255
}
