/*
 * Defines the broadcast chat exchange: ChatUserScreamingSend sends cmd 0020 with the local
 * identity and the text. ChatUserScreamingReceive decodes the 0021 broadcast into sender number,
 * nickname and text. Both format the line as "nname : message " for display. A received line is
 * yellow when it came from the local user and a separate fixed color otherwise. As with the other
 * pairs, the send class cannot Read and the receive class cannot Write.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Galrarel.Network
{
    public class ChatUserScreamingSend : IMessage
    {
        const string m_cmd = ChatCmd.CHAT_CMD_USER_SCREAMING_SEND;
        const ChatType m_type = ChatType.none;
        /// <summary>
        /// Only message needs setting before Write; dtm is never set for an outgoing message, so it
        /// reads 0.
        /// </summary>
        string m_message;
        
        long m_dtm;

        public string cmd
        {
            get
            {
                return m_cmd;
            }
        }

        public ChatType type
        {
            get
            {
                return ChatType.none;
            }
        }

        /// <summary>
        /// Identity is read live from Reef.user and assignments are ignored, so a send always
        /// carries the current local user.
        /// </summary>
        public string unum
        {
            get
            {
                return Reef.user.unum;
            }
            set
            {

            }
        }

        public string nname
        {
            get
            {
                return Reef.user.nname;
            }
            set
            {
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

        public string form
        {
            get
            {
                return string.Format("{0} : {1} ", nname, message);
            }
        }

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
                return Color.red;
            }
        }

        public long dtm
        {
            get
            {
                return m_dtm;
            }
        }

        /// <summary>
        /// Outbound only: decoding a 0020 packet here logs an error and leaves every field as it
        /// was.
        /// </summary>
        public void Read(Dictionary<string, object> dic)
        {
            Debug.LogErrorFormat("[Read Error] {0} cmd is send message", cmd);
        }

        public byte[] Write()
        {
            // Uses the same MiniJSON keys as ChatUserNormal (cmd, _u_num, _n_nm and msg) and
            // differs only in cmd 0020.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add(ChatJsonKey.CHAT_KEY_CMD, cmd);
            dic.Add(ChatJsonKey.CHAT_KEY_UNUM, unum);
            dic.Add(ChatJsonKey.CHAT_KEY_NNAME, nname);
            dic.Add(ChatJsonKey.CHAT_KEY_MESSAGE, message);
            string data = MiniJSON.Json.Serialize(dic);
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(data);

            return buffer;
        }

        public override string ToString()
        {
            return string.Format("{0}[{1}] : {2}", unum, nname, message);
        }
    }

    public class ChatUserScreamingReceive : IMessage
    {
        const string m_cmd = ChatCmd.CHAT_CMD_USER_SCREAMING_RECEIVE;
        /// <summary>
        /// The broadcast reports ChatType.normal, the same type as an ordinary chat line.
        /// </summary>
        const ChatType m_type = ChatType.normal;

        string m_unum;
        string m_nname;
        string m_message;
        long m_dtm;

        public string cmd
        {
            get
            {
                return m_cmd;
            }
        }

        public ChatType type
        {
            get
            {
                return ChatType.normal;
            }
        }

        public string unum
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

        public string nname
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

        public string form
        {
            get
            {
                return string.Format("{0} : {1} ", nname, message);
            }
        }

        public Color color
        {
            get
            {
                // A line from the local user, matched by unum, uses the yellow defaultColor; any
                // other unum, including null, falls through to the fixed color below.
                if (unum == Reef.user.unum)
                {
                    return defaultColor;
                }
                return new Color32(0x9e, 0x99, 0x00, 0xff);
            }
        }

        public Color defaultColor
        {
            get
            {
                return Color.yellow;
            }
        }

        public long dtm
        {
            get
            {
                return m_dtm;
            }
        }

        public void Read(Dictionary<string, object> dic)
        {
            // _u_num, _n_nm and msg must all be present as strings, and dtm is the local
            // RealTime.second at decode.
            unum = (string)dic[ChatJsonKey.CHAT_KEY_UNUM];
            nname = (string)dic[ChatJsonKey.CHAT_KEY_NNAME];
            message = (string)dic[ChatJsonKey.CHAT_KEY_MESSAGE];
            m_dtm = RealTime.second;
        }

        /// <summary>
        /// Receive-only: this logs an error and returns null.
        /// </summary>
        public byte[] Write()
        {
            Debug.LogErrorFormat("[Write Error] {0} cmd is receive message");
            return null;
        }

        public override string ToString()
        {
            return string.Format("{0}[{1}] : {2}", unum, nname, message);
        }
    }
}
