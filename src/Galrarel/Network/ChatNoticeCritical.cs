/*
 * Represents a critical server notice received over chat. Read takes only the msg text and stamps
 * dtm with the local RealTime.second at arrival, and the message is displayed as-is in red. It has
 * no sender, so unum and nname read empty and ignore writes. It cannot be sent: Write logs an
 * error and throws NotImplementedException.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Galrarel.Network
{
    public class ChatNoticeCritical : IMessage
    {
        const string m_cmd = ChatCmd.CHAT_CMD_NOTICE_CRITICAL;
        const ChatType m_type = ChatType.notice;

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

        /// <summary>
        /// Notices carry no sender, so this reads empty and the setter discards the value.
        /// </summary>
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
                return string.Empty;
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

        public void Read(Dictionary<string, object> dic)
        {
            message = (string)dic[ChatJsonKey.CHAT_KEY_MESSAGE];
            // dtm records when the packet was decoded on this device, not a time sent by the
            // server.
            m_dtm = RealTime.second;
        }

        /// <summary>
        /// Sending a notice is not supported, so this throws.
        /// </summary>
        public byte[] Write()
        {
            Debug.LogErrorFormat("[Write Error] {0} cmd is notice message");
            throw new System.NotImplementedException();
        }

        public override string ToString()
        {
            return string.Format("notice critical : {0}", message);
        }
    }
}
