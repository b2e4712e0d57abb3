/*
 * Defines the chat login exchange. ChatUserLoginSend reads unum and nname from Reef.user whenever
 * they are read, so Write sends the current local identity as cmd, _u_num and _n_nm through
 * MiniJSON. ChatClient sends it right after connecting. ChatUserLoginReceive stores the returned
 * identity and builds its text from the form_connect_channel format with
 * ChatManager.Instance.channel, not from anything in the packet.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Galrarel.Network
{
    public class ChatUserLoginSend : IMessage
    {
        const string m_cmd = ChatCmd.CHAT_CMD_USER_LOGIN_SEND;
        const ChatType m_type = ChatType.none;

        string m_message;

        /// <summary>
        /// m_message and m_dtm are never filled by this class, so message is null unless a caller
        /// sets it, and dtm stays 0.
        /// </summary>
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
        /// Not stored: the getter reads Reef.user each time and the setter discards assignments, so
        /// the local user must be set before the login is written.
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
                return message;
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
        /// Login send is outbound only; Read just logs an error.
        /// </summary>
        public void Read(Dictionary<string, object> dic)
        {
            Debug.LogErrorFormat("[Read Error] {0} cmd is send message", cmd);
        }

        public byte[] Write()
        {
            // The login packet has no msg key; the JSON is built as a MiniJSON dictionary with cmd
            // 0010, _u_num and _n_nm.
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add(ChatJsonKey.CHAT_KEY_CMD, cmd);
            dic.Add(ChatJsonKey.CHAT_KEY_UNUM, unum);
            dic.Add(ChatJsonKey.CHAT_KEY_NNAME, nname);
            string data = MiniJSON.Json.Serialize(dic);
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(data);

            return buffer;
        }

        public override string ToString()
        {
            return string.Format("Login Send {0}", unum);
        }
    }

    public class ChatUserLoginReceive : IMessage
    {
        const string m_cmd = ChatCmd.CHAT_CMD_USER_LOGIN_RECEIVE;
        const ChatType m_type = ChatType.notice;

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
                return ChatType.notice;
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
                return message;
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
                return Color.green;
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
            // _u_num and _n_nm must be present as strings, or the indexer or the cast throws.
            unum = (string)dic[ChatJsonKey.CHAT_KEY_UNUM];
            nname = (string)dic[ChatJsonKey.CHAT_KEY_NNAME];
            // The channel comes from ChatManager.Instance at decode time. If GameString is not
            // initialized, the message is the key form_connect_channel itself.
            message = GameString.GetStringFormat("form_connect_channel", ChatManager.Instance.channel);
            m_dtm = RealTime.second;
        }

        /// <summary>
        /// A reply is not written out; this logs an error and returns null.
        /// </summary>
        public byte[] Write()
        {
            Debug.LogErrorFormat("[Write Error] {0} cmd is receive message");
            return null;
        }

        public override string ToString()
        {
            return string.Format("Login Send {0}", m_unum);
        }
    }
}
