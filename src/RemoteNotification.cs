/*
 * Subscribes to Firebase Cloud Messaging and records the device token. The component registers
 * itself as Instance in Awake and hooks the token and message events in Start. When a token
 * arrives, it is stored and the shared NotiRegister is marked done, which ends any wait on it.
 */
using UnityEngine;
using Firebase.Messaging;

public class NotiRegister : CustomYieldInstruction
{
    public bool done = false;
    public string error = null;

    public bool isError
    {
        get
        {
            return string.IsNullOrEmpty(error) == false;
        }
    }

    /// <summary>
    /// Unlike InAppBuyer, an error does not end the wait. Only done does.
    /// </summary>
    public override bool keepWaiting
    {
        get
        {
            return  done == false;
        }
    }
}

public class RemoteNotification : MonoBehaviour
{
    private static RemoteNotification _this;

    private string _token;
    /// <summary>
    /// Created with the component, so callers can yield on it before any token exists.
    /// </summary>
    private NotiRegister _register = new NotiRegister();

    public static RemoteNotification Instance { get { return _this; } }

    void Awake()
    {
        _this = this;
    }

    public string token
    {
        get
        {
            return _token;
        }
        private set
        {
            _token = value;
        }
    }

    void Start()
    {
        Debug.Log("FCM 초기화");
        FirebaseMessaging.TokenReceived += OnTokenReceived;
        FirebaseMessaging.MessageReceived += OnMessageReceived;
    }

    public NotiRegister register
    {
        get
        {
            return _register;
        }
    }

    void OnTokenReceived(object sender, TokenReceivedEventArgs token)
    {
        Debug.Log("FCM 초기화 됨.");
        this.token = token.Token;
        Debug.Log(token);

        // Marked done on every token event, including later refreshes, and the newest token
        // replaces the stored one.
        register.done = true;
    }

    void OnMessageReceived(object sender, MessageReceivedEventArgs e)
    {

    }
}
