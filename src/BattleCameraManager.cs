using UnityEngine;

/// <summary>
/// The battle's cameras: the main one, which frames the acting fighter and its target in the
/// shot the battle asks for (a shake or a critical runs on its rig's animator), the one that
/// draws the damage numbers, and the intro rig. Grey and blur tint the picture while the battle
/// waits on a popup.
/// </summary>
public class BattleCameraManager : MonoBehaviour, ICameraManager
{
    static BattleCameraManager _me;

    public Camera mainCam;
    public Camera damageCam;
    public BattleCameraIntro introRig;
    public Animator animator;
    BattlePlayer player;
    BattlePlayer target;
    public bool gray;
    public bool blur;

    BattleCameraState current = BattleCameraState.Init;

    /// <summary>
    /// The battle scene's camera manager, made when the scene has none.
    /// </summary>
    public static ICameraManager me
    {
        get
        {
            if (_me == null)
            {
                _me = FindObjectOfType<BattleCameraManager>();
            }
            if (_me == null)
            {
                _me = new GameObject("battle camera").AddComponent<BattleCameraManager>();
            }
            return _me;
        }
    }

    void Awake()
    {
        _me = this;
        if (animator == null)
        {
            animator = gameObject.AddComponent<Animator>();
        }
        if (mainCam == null)
        {
            mainCam = Child("main camera").AddComponent<Camera>();
        }
        if (damageCam == null)
        {
            damageCam = Child("damage camera").AddComponent<Camera>();
        }
        if (introRig == null)
        {
            introRig = Child("intro").AddComponent<BattleCameraIntro>();
            introRig.animator = introRig.gameObject.AddComponent<Animator>();
        }
    }

    GameObject Child(string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(transform, false);
        return go;
    }

    public Camera dmgCam
    {
        get { return damageCam; }
    }

    public BattleCameraIntro intro
    {
        get { return introRig; }
    }

    public void SetActive(bool val)
    {
        gameObject.SetActive(val);
    }

    /// <summary>
    /// The intro shots start the intro rig's clip.
    /// </summary>
    public void SetState(BattleCameraState state)
    {
        current = state;
        animator.SetInteger("State", (int)state);
        if (state == BattleCameraState.Intro || state == BattleCameraState.BossIntro)
        {
            introRig.animator.SetInteger("State", (int)state);
        }
        Frame();
    }

    public BattleCameraState GetCurrentState()
    {
        return current;
    }

    public Camera GetMainCam()
    {
        return mainCam;
    }

    public void SetPlayer(BattlePlayer player)
    {
        this.player = player;
        Frame();
    }

    public void SetTarget(BattlePlayer player)
    {
        target = player;
        Frame();
    }

    /// <summary>
    /// The action shot looks from behind the fighter at its target; the fixed shot looks down on
    /// the centre of the field.
    /// </summary>
    void Frame()
    {
        Transform cam = mainCam.transform;
        if (current == BattleCameraState.Action && player != null && player.gameObject != null)
        {
            Vector3 look = target != null && target.gameObject != null ? target.position : Vector3.zero;
            cam.position = player.position + (player.position - look).normalized * 4f + Vector3.up * 3f;
            cam.LookAt(look);
        }
        else
        {
            cam.position = new Vector3(0f, 12f, -10f);
            cam.LookAt(Vector3.zero);
        }
    }

    public void OnClosed()
    {
        SetFov(30);
    }

    public void OnNormal()
    {
        SetFov(45);
    }

    public void Vibrate()
    {
        animator.SetTrigger("Vibrate");
    }

    public void Shake()
    {
        animator.SetTrigger("Shake");
    }

    public void Critical()
    {
        animator.SetTrigger("Critical");
    }

    public void SetFov(int fov)
    {
        mainCam.fieldOfView = fov;
    }

    public void SetGray(bool val)
    {
        gray = val;
    }

    public void SetBlur(bool val)
    {
        blur = val;
    }
}
