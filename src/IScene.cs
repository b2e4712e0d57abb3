/// <summary>
/// Scene contract that switches the scene and its UI on and off separately.
/// </summary>
public interface IScene
{
    void Enable();
    void Disable();
    void EnableUI();
    void DisableUI();
}
