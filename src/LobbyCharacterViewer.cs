/*
 * Lobby camera control that zooms in on a tapped character's seat and back out. A tap raycasts
 * from the camera. Hitting a UIPlayer focuses its seat: other seats are hidden and the camera
 * tweens to the matching focus point. Missing everything zooms back out and restores all seats.
 * LockCamMove and UnlockCamMove bracket every transition and also hold the global Locker, and
 * isFocused flips only when a transition ends. Because of that, taps during a move are refused by
 * the guards.
 */
using Galrarel;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Version("v4")]
public class LobbyCharacterViewer : MonoBehaviour
{
    public LobbyScene scene;
    public Camera cam;
    /// <summary>
    /// seats and focus are parallel arrays, so seat i is framed from focus[i].
    /// </summary>
    public Transform[] seats;
    public Transform normal;
    public Transform[] focus;

    public float moveTime = 0.75f;
    public float normalFOV = 50f;
    public float focusFOV = 45f;
    public LeanTweenType toOriginEaseType = LeanTweenType.linear;
    public LeanTweenType toTargetEaseType = LeanTweenType.linear;
    
    public UIMotionInterval infoMotion;

    private UIPlayer focused;
    private bool isLock;

    public bool IsLock
    {
        get
        {
            return isLock;
        }
    }
    
    bool isFocused;

    void Start()
    {
        InitFingers();
    }

    void InitFingers()
    {
        var tapGesture = new DigitalRubyShared.TapGestureRecognizer();
        tapGesture.Updated += OnTouch;
        DigitalRubyShared.FingersScript.Instance.AddGesture(tapGesture);
    }

    /// <summary>
    /// Acts only when the tap ends, and ignores taps while the bottom menu is open. The break means
    /// only the first touch is handled.
    /// </summary>
    void OnTouch(DigitalRubyShared.GestureRecognizer g, System.Collections.Generic.ICollection<DigitalRubyShared.GestureTouch> touches)
    {
        if (g.State == DigitalRubyShared.GestureRecognizerState.Ended)
        {
            if (scene.IsBottomMenuOn())
            {
                return;
            }

            foreach (var t in touches)
            {
                var player = FindPlayer(t.X, t.Y);
                if (player == null)
                {
                    OnFocusOut();
                }
                else
                {
                    if (player != focused)
                    {
                        OnFocus(player);
                    }

                    player.OnClickAction();
                }

                break;
            }
        }
    }

    UIPlayer FindPlayer(float x, float y)
    {
        var ray = cam.ScreenPointToRay(new Vector2(x, y));
        RaycastHit hit;
        // hit.transform stays null when the ray hits nothing, so an empty tap returns null and
        // leads to a focus-out.
        Physics.Raycast(ray, out hit);
        if (hit.transform == null)
        {
            return null;
        }
        return hit.transform.gameObject.GetComponent<UIPlayer>();
    }

    /// <summary>
    /// focused is assigned before the camera move, and it stays assigned even if MoveCamToTarget
    /// refuses because of a lock or an existing focus.
    /// </summary>
    void OnFocus(UIPlayer p)
    {
        focused = p;

        for (int i = 0, count = seats.Length; i < count; ++i)
        {
            if (p.transform.parent == seats[i])
            {
                // Using the camera position at the player's own height turns the character only
                // around its vertical axis to face the camera.
                Vector3 pos = cam.transform.position;
                pos.y = p.transform.position.y;
                p.transform.LookAt(pos);
                MoveCamToTarget(i);
            }
            else
            {
                seats[i].gameObject.SetActive(false);
            }
        }
    }

    void OnFocusOut()
    {
        // focused is cleared and the seats are restored only after the camera has moved back; if
        // the move is refused (a move still running), both stay as they are.
        MoveCamToNormal(() => {
            focused = null;
            for (int i = 0, count = seats.Length; i < count; ++i)
            {
                seats[i].gameObject.SetActive(true);
                var player = seats[i].GetComponentInChildren<UIPlayer>();
                if (player != null)
                {
                    player.transform.rotation = Quaternion.identity;
                }
            }
        });
    }

    /// <summary>
    /// Position, rotation and field of view tween over the same moveTime. Only the position tween
    /// carries the completion callback.
    /// </summary>
    void MoveCam(Transform to, float targetFOV, LeanTweenType easeType, System.Action callback)
    {
        if (cam != null)
        {
            LeanTween.move(cam.gameObject, to.position, moveTime).setEase(easeType).setOnComplete(() => {
                callback();
            });
            LeanTween.rotate(cam.gameObject, to.eulerAngles, moveTime).setEase(easeType);
            LeanTween.value(cam.fieldOfView, targetFOV, moveTime).setEase(easeType).setOnUpdate((float fov) => cam.fieldOfView = fov);
        }
    }

    public void MoveCamToNormal(System.Action callback)
    {
        if (isLock == true || isFocused == false)
        {
            return;
        }

        LockCamMove();
        // The info panel animates out first, and only then does the camera move back.
        infoMotion.Rewind(() => {
            MoveCam(normal, normalFOV, toOriginEaseType, () => {
                UnlockCamMove();
                MainUI.EnableUI(true);
                MainUI.EnableTopLayer();
                scene.lobbyUI.SetActive(true);
                scene.HideCharacterInfo();
                isFocused = false;
                callback();
            });
        });
    }
    
    public void MoveCamToTarget(int index)
    {
        // An index with no matching focus point is ignored silently.
        if (index < 0 || index >= focus.Length)
        {
            return;
        }

        if (isLock == true || isFocused == true)
        {
            return;
        }

        LockCamMove();
        // The lobby UI is hidden before the move starts. It comes back only through
        // MoveCamToNormal.
        MainUI.DisableUI(false);
        MainUI.DisableTopLayer();
        scene.lobbyUI.SetActive(false);
        MoveCam(focus[index], focusFOV, toTargetEaseType, () => {
            scene.ShowCharacterInfo(focused);
            // isFocused becomes true only after the info motion finishes, so a tap before then
            // cannot zoom out.
            infoMotion.Play(() => {
                isFocused = true;
                UnlockCamMove();
            });
        });
    }

    public void SetActiveAllCharacters(bool isActive)
    {
        for (int i = 0, count = seats.Length; i < count; ++i)
        {
            seats[i].gameObject.SetActive(isActive);
            if (isActive) {
                seats[i].gameObject.SetActive(true);
                var player = seats[i].GetComponentInChildren<UIPlayer>();
                if (player != null)
                {
                }
            }
        }
    }

    /// <summary>
    /// Every call must be paired with UnlockCamMove, or both isLock and the global Locker stay
    /// held.
    /// </summary>
    public void LockCamMove()
    {
        isLock = true;
        Locker.Lock();
    }

    public void UnlockCamMove()
    {
        isLock = false;
        Locker.Release();
    }

    public void SetIsLobby(bool isLobby)
    {
        for (int i = 0, count = seats.Length; i < count; ++i)
        {
            seats[i].gameObject.SetActive(true);
            var player = seats[i].GetComponentInChildren<UIPlayer>();
            if (player != null)
            {
            }
        }
    }
}
