using System.Collections.Generic;

namespace Galrarel.Network
{
    /// <summary>
    /// A parsed server reply. Subclasses read their keys in FromJson; the network layer creates
    /// the object with the request, so it exists (with its defaults) even when the call failed.
    /// </summary>
    public class Response
    {
        public bool result;
        public string error = string.Empty;
        public string message = string.Empty;
        public int utime;

        public Response()
        {
        }

        protected virtual void FromJson(Dictionary<string, object> json)
        {
        }

        internal void Parse(Dictionary<string, object> json)
        {
            FromJson(json);
        }
    }
}
