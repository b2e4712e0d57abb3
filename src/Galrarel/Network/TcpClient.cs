using System;
using System.Net.Sockets;
using UnityEngine;

namespace Galrarel.Network
{
    /// <summary>
    /// The chat's socket. Reads never block: ChatClient polls once per Update, so ReadInt returns
    /// -1 while no whole header has arrived and ReadData returns null while the body is short.
    /// The length header is a 4-byte big-endian int, as the chat server sends it.
    /// </summary>
    public class TcpClient
    {
        string host;
        int port;
        Socket socket;
        bool closed;

        byte[] pending;
        int received;

        public TcpClient(string host, int port)
        {
            this.host = host;
            this.port = port;
        }

        public bool StartClient()
        {
            try
            {
                socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.NoDelay = true;
                socket.Connect(host, port);
                closed = false;
                return true;
            }
            catch (SocketException e)
            {
                Debug.LogWarningFormat("chat connect {0}:{1} failed : {2}", host, port, e.Message);
                Close();
                return false;
            }
        }

        public int ReadInt()
        {
            byte[] header = ReadData(4);
            if (header == null)
            {
                return -1;
            }
            return (header[0] << 24) | (header[1] << 16) | (header[2] << 8) | header[3];
        }

        /// <summary>
        /// Gathers what has arrived until size bytes are there, so a body split over several
        /// packets is returned whole on a later call.
        /// </summary>
        public byte[] ReadData(int size)
        {
            if (SocketClosed())
            {
                return null;
            }
            if (pending == null || pending.Length != size)
            {
                pending = new byte[size];
                received = 0;
            }
            try
            {
                int available = socket.Available;
                if (available > 0)
                {
                    received += socket.Receive(pending, received, Math.Min(available, size - received), SocketFlags.None);
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                Close();
                return null;
            }
            if (received < size)
            {
                return null;
            }
            byte[] data = pending;
            pending = null;
            return data;
        }

        public void WriteInt(int value)
        {
            WriteData(new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value }, 0);
        }

        public void WriteData(byte[] data, int offset)
        {
            if (SocketClosed())
            {
                return;
            }
            try
            {
                socket.Send(data, offset, data.Length - offset, SocketFlags.None);
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                Close();
            }
        }

        /// <summary>
        /// True once closed here, or when the server has hung up (readable with nothing to read).
        /// </summary>
        public bool SocketClosed()
        {
            if (socket == null || closed)
            {
                return true;
            }
            try
            {
                if (socket.Poll(0, SelectMode.SelectRead) && socket.Available == 0)
                {
                    Close();
                }
            }
            catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
            {
                Close();
            }
            return closed;
        }

        public void Close()
        {
            closed = true;
            if (socket != null)
            {
                socket.Close();
            }
        }
    }
}
