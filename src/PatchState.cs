/// <summary>
/// States of a patch run: check, warning, patching, completion or error.
/// </summary>
[Version("v4")]
public enum PatchState
{
    Enter,
    Check,
    Warning,
    Patch,
    Complete,
    Error
}
