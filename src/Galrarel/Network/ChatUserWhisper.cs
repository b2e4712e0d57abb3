/*
 * Models a chat whisper in both directions: the abstract base holds the target, the text and the
 * receive time, and derives the display line and color, while the two subclasses supply the
 * command, the type and the sender. ChatUserWhisperSend takes the sender from Reef.user and turns
 * itself into UTF-8 JSON bytes. ChatUserWhisperReceive fills itself from a parsed dictionary and
 * stamps the local receive time. Each subclass only logs an error when asked for the other
 * direction's step.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Galrarel.Network
{
    /// <summary>
    /// What a whisper's two directions share: the target's unum, the line and how it is shown.
    /// </summary>
    public abstract class ChatUserWhisper : IMessage
    {
        protected string m_target;
        protected string m_message;
        /// <summary>
        /// Set only in ChatUserWhisperReceive.Read, to the local clock at read time; a sent whisper
        /// keeps 0.
        /// </summary>
        protected long m_dtm;

        public abstract string cmd { get; }
        public abstract ChatType type { get; }
        public abstract string unum { get; set; }
        public abstract string nname { get; set; }
        public abstract void Read(Dictionary<string, object> dic);
        public abstract byte[] Write();

        public string target
        {
            get
            {
                return m_target;
            }
            set
            {
                m_target = value;
            }
        }

        public string message
        {
            get
            {
                return m_message;
            }
            set
            {
                m_message = value;
            }
        }

        /// <summary>
        /// For nname "X" and message "hi" this gives "X : hi ", trailing space included.
        /// </summary>
        public string form
        {
            get
            {
                return string.Format("{0} : {1} ", nname, message);
            }
        }

        /// <summary>
        /// Ignores type, so sent and received whispers get the same fixed color.
        /// </summary>
        public Color color
        {
            get
            {
                return defaultColor;
            }
        }

        public Color defaultColor
        {
            get
            {
                return new Color32(0xff, 0x8a, 0xe6, 0xff);
            }
        }

        public long dtm
        {
            get
            {
                return m_dtm;
            }
        }

        public override string ToString()
        {
            // For the log: "sender unum[sender name] -> target : message".
            return string.Format("{0}[{1}] -> {2} : {3}", unum, nname, target, message);
        }
    }

    /// <summary>
    /// Whisper sent by the local player to one user. unum and nname always come from Reef.user;
    /// the caller sets target (the unum ChatUserFindReceive gave) and message.
    /// </summary>
    public class ChatUserWhisperSend : ChatUserWhisper
    {
        public override string cmd
        {
            get
            {
                return ChatCmd.CHAT_CMD_USER_WHISPER_SEND;
            }
        }

        public override ChatType type
        {
            get
            {
                return ChatType.none;
            }
        }

        public override string unum
        {
            get
            {
                return Reef.user.unum;
            }
            // The assigned value is dropped, so the sender always reads as the local player,
            // whatever a caller sets.
            set
            {
            }
        }

        public override string nname
        {
            get
            {
                return Reef.user.nname;
            }
            set
            {
            }
        }

        public override void Read(Dictionary<string, object> dic)
        {
            // Send-only. Whispers from the server arrive as ChatUserWhisperReceive.
            Debug.LogErrorFormat("[Read Error] {0} cmd is send message", cmd);
        }

        /// <summary>
        /// A send carries no dtm.
        /// </summary>
        public override byte[] Write()
        {
            // JsonUtility writes ChatUserWhisperJson's field names as the keys.
            ChatUserWhisperJson key = new ChatUserWhisperJson();
            key.cmd = cmd;
            key._u_num = unum;
            key._u_num_target = target;
            key._n_nm = nname;
            key.msg = message;
            // The send's cmd, both unums, name and text all go out in this one JSON object.
            string data = UnityEngine.JsonUtility.ToJson(key);
            return System.Text.Encoding.UTF8.GetBytes(data);
        }
    }

    /// <summary>
    /// Whisper received from the server, which hands it to its target only. Same keys as the send.
    /// </summary>
    public class ChatUserWhisperReceive : ChatUserWhisper
    {
        string m_unum;
        string m_nname;

        public override string cmd
        {
            get
            {
                return ChatCmd.CHAT_CMD_USER_WHISPER_RECEIVE;
            }
        }

        public override ChatType type
        {
            get
            {
                return ChatType.normal;
            }
        }

        public override string unum
        {
            get
            {
                return m_unum;
            }
            set
            {
                m_unum = value;
            }
        }

        public override string nname
        {
            get
            {
                return m_nname;
            }
            set
            {
                m_nname = value;
            }
        }

        public override void Read(Dictionary<string, object> dic)
        {
            // These indexers and casts throw if a key is missing or its value is not a string;
            // only the target key is optional.
            unum = (string)dic[ChatJsonKey.CHAT_KEY_UNUM];
            nname = (string)dic[ChatJsonKey.CHAT_KEY_NNAME];
            message = (string)dic[ChatJsonKey.CHAT_KEY_MESSAGE];
            object to;
            // When the key is absent, target keeps whatever it held before.
            if (dic.TryGetValue("_u_num_target", out to))
            {
                target = (string)to;
            }
            // The whisper is stamped with the time it arrived here, not a time from the reply.
            m_dtm = RealTime.second;
        }

        public override byte[] Write()
        {
            Debug.LogErrorFormat("[Write Error] {0} cmd is receive message", cmd);
            // Callers that send these bytes get null and must not use them.
            return null;
        }
    }
}
