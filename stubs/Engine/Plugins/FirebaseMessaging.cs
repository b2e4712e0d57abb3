// Stands in for Firebase Cloud Messaging (Firebase.Messaging): a subscriber to TokenReceived is handed a generated
// push token at once; no message ever arrives.
using System;

namespace Firebase.Messaging
{
    public sealed class TokenReceivedEventArgs : EventArgs
    {
        public string Token { get; private set; }
        internal TokenReceivedEventArgs(string token) { Token = token; }
    }

    public sealed class MessageReceivedEventArgs : EventArgs
    {
    }

    public sealed class FirebaseMessaging
    {
        static readonly string token = Guid.NewGuid().ToString("N");

        public static event EventHandler<MessageReceivedEventArgs> MessageReceived;

        public static event EventHandler<TokenReceivedEventArgs> TokenReceived
        {
            add { value(null, new TokenReceivedEventArgs(token)); }
            remove { }
        }
    }
}
