/*
 * Defines the user lookup exchange: ChatUserFindSend serializes the searched nickname with cmd
 * 0012. ChatUserFindReceive turns the server's 0013 reply, which carries _u_num and _n_nm, into a
 * localized line of text. An empty or "0" number selects the not-found label, and any other number
 * selects the start label formatted with the nickname. Each class works in only one direction, so
 * the other half of Read/Write logs an error.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Galrarel.Network
{
    /// <summary>
    /// UnityEngine.JsonUtility writes public fields by name, so these names are the wire keys cmd
    /// and _n_nm, and renaming one changes the packet.
    /// </summary>
    public class ChatUserFindJson
    {
        public string cmd;
        public string _n_nm;
    }

    public class ChatUserFindSend : IMessage
    {
        const string m_cmd = ChatCmd.CHAT_CMD_USER_FIND_SEND;
        const ChatType m_type = ChatType.none;

        /// <summary>
        /// m_nname is the nickname to search for and must be set before Write. m_dtm is never
        /// assigned here, so dtm stays 0.
        /// </summary>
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
                return ChatType.none;
            }
        }

        public string unum
        {
            get
            {
                return string.Empty;
            }
            set
            {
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
                return string.Format("{0} Find", nname);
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

        public void Read(Dictionary<string, object> dic)
        {
            Debug.LogErrorFormat("[Read Error] {0} cmd is send message", cmd);
        }

        public byte[] Write()
        {
            // Unlike the login and normal messages, this packet goes through JsonUtility with
            // ChatUserFindJson rather than a MiniJSON dictionary, giving cmd "0012" and _n_nm set
            // to the searched nickname.
            ChatUserFindJson key = new ChatUserFindJson();
            key.cmd = cmd;
            key._n_nm = nname;
            
            string data = UnityEngine.JsonUtility.ToJson(key);
            byte[] buffer = System.Text.Encoding.UTF8.GetBytes(data);

            return buffer;
        }

        public override string ToString()
        {
            return string.Format("FIND Send {0}", nname);
        }
    }

    public class ChatUserFindReceive : IMessage
    {
        const string m_cmd = ChatCmd.CHAT_CMD_USER_FIND_RECEIVE;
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
                return new Color32(0xff, 0xc7, 0x5a, 0xff);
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
            // Both keys must exist and hold strings: a missing key throws KeyNotFoundException and
            // a non-string value throws InvalidCastException.
            unum = (string)dic[ChatJsonKey.CHAT_KEY_UNUM];
            nname = (string)dic[ChatJsonKey.CHAT_KEY_NNAME];
            // An empty or "0" user number means no match, so unum "0" gives the
            // label_whisper_nouser text. unum "512" with nname "p1" formats label_whisper_start
            // with "p1" as {0}. If GameString is not initialized, GetString returns the key
            // itself, which then becomes the message.
            if (unum == string.Empty || unum == "0")
            {
                message = GameString.GetString("label_whisper_nouser");
            }
            else
            {
                message = string.Format(GameString.GetString("label_whisper_start"), nname);
            }
            m_dtm = RealTime.second;
        }

        /// <summary>
        /// Replies are receive-only, so this logs an error and returns null.
        /// </summary>
        public byte[] Write()
        {
            Debug.LogErrorFormat("[Write Error] {0} cmd is receive message");
            return null;
        }

        public override string ToString()
        {
            return string.Format("Login Send {0}", unum);
        }
    }
}
