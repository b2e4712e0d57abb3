/*
 * Chat client over a length-prefixed TCP stream: each packet is an int byte count followed by that
 * many bytes of UTF-8 JSON, whose cmd field holds one of the ChatCmd codes. StartClient connects
 * and sends the login at once. Update polls the socket each frame, decodes each complete packet
 * into the matching IMessage class and passes it to onReceivedMessage. Write serializes an
 * IMessage and sends it with the same framing.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

namespace Galrarel.Network
{
    public class ChatCmd
    {
       /// <summary>
       /// Command codes travel as four-digit strings in the cmd field, and __Read compares them as
       /// strings, so "0040" and "40" differ.
       /// </summary>
       public const string CHAT_CMD_USER_LOGIN_SEND                  = "0010";
       public const string CHAT_CMD_USER_LOGIN_RECEIVE               = "0011";
       public const string CHAT_CMD_USER_FIND_SEND                   = "0012";
       public const string CHAT_CMD_USER_FIND_RECEIVE                = "0013";
       public const string CHAT_CMD_USER_SCREAMING_SEND              = "0020";
       public const string CHAT_CMD_USER_SCREAMING_RECEIVE           = "0021";
       public const string CHAT_CMD_USER_WHISPER_SEND                = "0030";
       public const string CHAT_CMD_USER_WHISPER_RECEIVE             = "0031";
       public const string CHAT_CMD_USER_NORMAL                      = "0040";
       public const string CHAT_CMD_NOTICE_NORMAL                    = "9001";
       public const string CHAT_CMD_NOTICE_CRITICAL                  = "9002";
    }

    public class ChatJsonKey
    {
        public const string CHAT_KEY_CMD  = "cmd";
        public const string CHAT_KEY_MESSAGE = "msg";
        public const string CHAT_KEY_UNUM = "_u_num";
        public const string CHAT_KEY_NNAME = "_n_nm";
    }

    public class ChatClient : MonoBehaviour
    {
        private TcpClient client;
        public System.Action<IMessage> onReceivedMessage;
        /// <summary>
        /// -1 means the next read is a length header; a positive value is the pending body size,
        /// kept across frames until the body has been read.
        /// </summary>
        private int m_readDataSize = -1;
        private static Dictionary<string, int> ama;

        public bool available
        {
            get
            {
                return client != null && !client.SocketClosed();
            }
        }

        public bool StartClient(string host, int port)
        {
            // A new client replaces any previous one. On success the login packet, built from the
            // local user's unum and nname, is sent before returning.
            client = new TcpClient(host, port);
            if (client.StartClient() == true)
            {
                SendLogin();
                return true;
            }
            return false;
        }

        private void SendLogin()
        {
            ChatUserLoginSend login = new ChatUserLoginSend();
            Write(login);
        }

        public void Disconnect()
        {
            client.Close();
        }

        void Update()
        {
            if (client == null)
            {
                return;
            }

            if (m_readDataSize < 0)
            {
                m_readDataSize = client.ReadInt();
            }

            if (m_readDataSize > 0)
            {
                // A null buffer leaves m_readDataSize in place, so the same body read is retried
                // on the next Update; at most one packet is handled per frame.
                byte[] buffer = client.ReadData(m_readDataSize);
                if (buffer != null)
                {
                    m_readDataSize = -1;

                    IMessage message = __Read(buffer);
                    
                    Debug.LogFormat("Recevied Message : {0}", message);
                    
                    // A null message from an unknown cmd is still passed to the callback, so
                    // handlers must accept null.
                    if (onReceivedMessage != null)
                    {
                        onReceivedMessage.Invoke(message);
                    }
                }
            }
        }

        public void Write(IMessage message)
        {
            if (client == null)
            {
                return;
            }

            Debug.LogFormat("Send Message : {0}", message.message);

            // message.Write() must return bytes: the send classes and ChatUserNormal build JSON,
            // while the notice and receive classes do not.
            byte[] data = message.Write();
            
            client.WriteInt(data.Length);
            client.WriteData(data, 0);
        }

        private IMessage __Read(byte[] buffer)
        {
            var str = System.Text.Encoding.UTF8.GetString(buffer);
            // MiniJSON yields a Dictionary<string, object>; cmd must be present and hold a string,
            // since the indexer and the cast throw otherwise.
            var obj = Json.Deserialize(str) as Dictionary<string, object>;
            IMessage message;
            switch ((string)obj[ChatJsonKey.CHAT_KEY_CMD]) 
            {
                case ChatCmd.CHAT_CMD_NOTICE_CRITICAL:
                    message = new ChatNoticeCritical();
                    break;
                
                case ChatCmd.CHAT_CMD_NOTICE_NORMAL:
                    message = new ChatNoticeNormal();
                    break;

                // Send-direction codes are mapped too, but those classes' Read only logs an error,
                // so such a packet arrives with none of its JSON fields filled in.
                case ChatCmd.CHAT_CMD_USER_LOGIN_SEND:
                    message = new ChatUserLoginSend();
                    break;
                    
                case ChatCmd.CHAT_CMD_USER_LOGIN_RECEIVE:
                    message = new ChatUserLoginReceive();
                    break;

                case ChatCmd.CHAT_CMD_USER_FIND_SEND:
                    message = new ChatUserFindSend();
                    break;

                case ChatCmd.CHAT_CMD_USER_FIND_RECEIVE:
                    message = new ChatUserFindReceive();
                    break;

                case ChatCmd.CHAT_CMD_USER_SCREAMING_SEND:
                    message = new ChatUserScreamingSend();
                    break;

                case ChatCmd.CHAT_CMD_USER_SCREAMING_RECEIVE:
                    message = new ChatUserScreamingReceive();
                    break;

                case ChatCmd.CHAT_CMD_USER_WHISPER_SEND:
                    message = new ChatUserWhisperSend();
                    break;

                case ChatCmd.CHAT_CMD_USER_WHISPER_RECEIVE:
                    message = new ChatUserWhisperReceive();
                    break;

                case ChatCmd.CHAT_CMD_USER_NORMAL:
                    message = new ChatUserNormal();
                    break;
                default:
                    Debug.LogWarning("unknown message : " + str);
                    return null;
            }
            message.Read(obj);
            return message;
        }
    }
}
