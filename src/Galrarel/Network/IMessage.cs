/*
 * Contract for chat messages: read-only cmd, type, form, colors and dtm; settable unum, nname and
 * message; Write serializes to bytes and Read fills the message from a string-keyed dictionary.
 */
using UnityEngine;
using System.Collections.Generic;


namespace Galrarel.Network
{
    public interface IMessage
    {
        string cmd { get; }
        ChatType type { get; }
        string unum { get; set; }
        string nname { get; set; }
        string message { get; set; }
        string form { get; }
        Color color { get; }
        Color defaultColor { get; }
        long dtm { get; }
        byte[] Write();
        void Read(Dictionary<string, object> dic);
    }
}
