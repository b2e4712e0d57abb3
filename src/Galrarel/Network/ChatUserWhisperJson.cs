/*
 * Public fields named like the chat JSON keys, plus an extra _u_num_target field.
 */
using UnityEngine;

namespace Galrarel.Network
{
    public class ChatUserWhisperJson
    {
        public string cmd;
        public string _u_num;
        public string _u_num_target;
        public string _n_nm;
        public string msg;
    }
}
