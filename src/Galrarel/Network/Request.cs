using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace Galrarel.Network
{
    /// <summary>
    /// One GET to the game server, waited on with yield return. It is done once the reply is
    /// parsed and, on success, OnSuccess has run, so a resumed caller sees the state it applied.
    /// A reply with result false, an HTTP error or an unreadable reply each make it an error with
    /// its code: the server's error code, the HTTP status, or NETWORK_ERROR / REPLY_ERROR.
    /// </summary>
    public abstract class Request : CustomYieldInstruction
    {
        /// <summary>The server could not be reached and gave no HTTP status.</summary>
        public const string NETWORK_ERROR = "-1";
        /// <summary>The reply was not a JSON object, lacked a key the parser needs, or could not be applied.</summary>
        public const string REPLY_ERROR = "-2";

        public string ver { get; private set; }
        public string target { get; private set; }

        public bool isDone { get; private set; }
        public override bool keepWaiting { get { return !isDone; } }

        public bool isError { get; private set; }
        public string errorCode { get; private set; }

        /// <summary>
        /// What went wrong on the way (transport or parsing); empty when the server answered.
        /// </summary>
        string failure = string.Empty;

        /// <summary>
        /// The text to show the player for an error, empty when there is none.
        /// </summary>
        public string error
        {
            get { return isError ? displayError : string.Empty; }
        }

        /// <summary>
        /// Non-empty only for a transport or parse failure; when the server itself answered with
        /// an error code, subclasses format their own message from response.error.
        /// </summary>
        public virtual string displayError
        {
            get
            {
                if (string.IsNullOrEmpty(failure)) return string.Empty;
                return GameString.GetStringFormat("err_network", errorCode);
            }
        }

        protected Request(string ver, string target)
        {
            this.ver = ver;
            this.target = target;
            errorCode = string.Empty;
        }

        internal abstract Response baseResponse { get; }

        protected virtual void OnSuccess()
        {
        }

        /// <summary>
        /// Called by NetworkManager with what the transport gave: an error text, or the body.
        /// </summary>
        internal void Complete(string transportError, byte[] body)
        {
            var response = baseResponse;
            if (!string.IsNullOrEmpty(transportError)) {
                Fail(StatusOf(transportError), transportError);
            } else {
                Dictionary<string, object> json = null;
                try {
                    json = MiniJSON.Json.Deserialize(Encoding.UTF8.GetString(body ?? new byte[0])) as Dictionary<string, object>;
                } catch (Exception e) {
                    Fail(REPLY_ERROR, e.Message);
                }
                if (json == null) {
                    if (!isError) Fail(REPLY_ERROR, "reply is not a JSON object");
                } else {
                    Apply(json);
                }
            }
            isDone = true;
        }

        void Apply(Dictionary<string, object> json)
        {
            var response = baseResponse;
            try {
                response.Parse(json);
            } catch (Exception e) {
                Fail(REPLY_ERROR, e.Message);
                return;
            }

            if (!response.result) {
                isError = true;
                errorCode = response.error ?? string.Empty;
                return;
            }

            try {
                OnSuccess();
            } catch (Exception e) {
                Debug.LogError(target + ": " + e);
                Fail(REPLY_ERROR, e.Message);
            }
        }

        void Fail(string code, string reason)
        {
            isError = true;
            errorCode = code;
            failure = reason;
            var response = baseResponse;
            response.result = false;
            response.error = code;
        }

        /// <summary>
        /// "404 Not Found" gives "404"; a text without a leading status gives NETWORK_ERROR.
        /// </summary>
        static string StatusOf(string transportError)
        {
            int n = 0;
            while (n < transportError.Length && char.IsDigit(transportError[n])) ++n;
            return n == 3 ? transportError.Substring(0, 3) : NETWORK_ERROR;
        }
    }
}
