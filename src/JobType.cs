/*
 * Bit flags for job classes; all is (1 << 5) - 1 = 31, the five job bits together.
 */
using System;

[Version("v4")]
[Flags]
public enum JobType
{
    none      = 0,
    defender  = 1,
    ranger    = 1 << 1,
    assassin  = 1 << 2,
    knight    = 1 << 3,
    magician  = 1 << 4,
    all       = (1 << 5) - 1
}
