/*
 * Represents an ordinary chat line and is the one message type here used in both directions. Read
 * fills the sender number, nickname and text from the packet and stamps dtm locally. Write first
 * overwrites unum and nname with Reef.user, then sends all four keys, so the caller only needs to
 * set message. The display text is "nname : message ", and the color depends on whether the sender
 * is the local user.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Galrarel.Network
{
    public class ChatUserNormal : IMessage
    {
        const string m_cmd = ChatCmd.CHAT_CMD_USER_NORMAL;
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
                // There is a trailing space after the message, so nname "p1" and message "hi" give
                // "p1 : hi ".
                return string.Format("{0} : {1} ", nname, message);
            }
        }

        public Color color
        {
            get
            {
                // Lines whose unum equals the local Reef.user.unum use defaultColor; any other
                // sender, including a null unum, gets the second fixed color.
                if (unum == Reef.user.unum)
                {
                    return defaultColor;
                }
                return new Color32(0x79, 0x79, 0x79, 0xff);
            }
        }

        public Color defaultColor
        {
            get
            {
                return new Color32(0xe6, 0xe6, 0xe6, 0xff);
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
            // All three keys must be present as strings.
            unum = (string)dic[ChatJsonKey.CHAT_KEY_UNUM];
            nname = (string)dic[ChatJsonKey.CHAT_KEY_NNAME];
            message = (string)dic[ChatJsonKey.CHAT_KEY_MESSAGE];
            m_dtm = RealTime.second;
        }

        public byte[] Write()
        {
            // Stamping the local identity here means the object carries its sender afterwards. dtm
            // stays 0 because only Read sets it.
            unum = Reef.user.unum;
            nname = Reef.user.nname;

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
}
