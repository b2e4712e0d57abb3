/*
 * Bit flags for ranks, C through SSR on bits 0 to 6, with UNRANKED as 0.
 */
using System;

[Version("v4")]
[Flags]
public enum RankType
{
    UNRANKED    = 0,
    C           = 1 << 0,
    B           = 1 << 1,
    A           = 1 << 2,
    S           = 1 << 3,
    SS          = 1 << 4,
    SR          = 1 << 5,
    SSR         = 1 << 6,
}
