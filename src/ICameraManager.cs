/*
 * Declares the battle camera contract: camera states, the player and target to follow, shake and
 * vibration effects, field of view, gray and blur toggles, and access to the main and damage
 * cameras.
 */
using UnityEngine;

public interface ICameraManager
{
    void SetActive(bool val);
    void SetState(BattleCameraState state);
    BattleCameraState GetCurrentState();
    Camera GetMainCam();
    void SetPlayer(BattlePlayer player);
    void SetTarget(BattlePlayer player);
    void OnClosed();
    void OnNormal();
    void Vibrate();
    void Shake();
    void Critical();

    void SetFov(int fov);

    void SetGray(bool val);
    void SetBlur(bool val);

    Camera dmgCam { get; }
    BattleCameraIntro intro { get; }
}
