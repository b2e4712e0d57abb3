/*
 * Bit flags for rarity, N through SSR on bits 0 to 3; no member is 0, so a default value matches
 * no name.
 */
using System;

[Version("v4")]
[Flags]
public enum RareType
{
    N           = 1 << 0,
    R           = 1 << 1,
    SR          = 1 << 2,
    SSR         = 1 << 3
}
