/// <summary>
/// States of the patch scene, from server check and patching to Noti, Next or Quit.
/// </summary>
[Version("v4")]
public enum PatchSceneState
{
    Enter,
    CheckServer,
    Init,
    Patch,
    Noti,
    Next,
    Quit
}
