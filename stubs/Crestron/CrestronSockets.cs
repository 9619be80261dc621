// Stand-in for the Crestron SDK (Crestron.SimplSharp.CrestronSockets): a TCP client and a UDP
// server over System.Net.Sockets. Calls that can't be done now are refused with a return code, and
// an exception thrown by a caller's callback is logged, never passed on.
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace Crestron.SimplSharp.CrestronSockets
{
    public enum SocketStatus
    {
        SOCKET_STATUS_NO_CONNECT,
        SOCKET_STATUS_WAITING,
        SOCKET_STATUS_CONNECTED,
        SOCKET_STATUS_CONNECT_FAILED,
        SOCKET_STATUS_BROKEN_REMOTELY,
        SOCKET_STATUS_BROKEN_LOCALLY,
        SOCKET_STATUS_DNS_LOOKUP,
        SOCKET_STATUS_DNS_FAILED,
        SOCKET_STATUS_DNS_RESOLVED,
        SOCKET_STATUS_LINK_LOST,
        SOCKET_STATUS_SOCKET_NOT_EXIST
    }

    public enum SocketErrorCodes
    {
        SOCKET_OK,
        SOCKET_OPERATION_PENDING,
        SOCKET_NOT_CONNECTED,
        SOCKET_BUSY,
        SOCKET_BIND_FAILED
    }

    public delegate void TCPClientConnectCallback(TCPClient client);
    public delegate void TCPClientReceiveCallback(TCPClient client, int bytesReceived);
    public delegate void TCPClientSocketStatusChangeEventHandler(TCPClient client, SocketStatus status);
    public delegate void UDPServerReceiveCallback(UDPServer server, int bytesReceived);

    public class TCPClient : IDisposable
    {
        private readonly string address;
        private readonly int port;
        private Socket socket;
        private int receiving;

        public event TCPClientSocketStatusChangeEventHandler SocketStatusChange;

        public byte[] IncomingDataBuffer { get; private set; }

        public SocketStatus ClientStatus { get; private set; }

        public TCPClient(string addressToConnectTo, int portNumber, int bufferSize)
        {
            address = addressToConnectTo;
            port = portNumber;
            IncomingDataBuffer = new byte[bufferSize];
            ClientStatus = SocketStatus.SOCKET_STATUS_NO_CONNECT;
        }

        private void SetStatus(SocketStatus status)
        {
            ClientStatus = status;
            TCPClientSocketStatusChangeEventHandler handler = SocketStatusChange;
            if (handler != null)
                Callback.Run("TCPClient.SocketStatusChange", () => handler(this, status));
        }

        public SocketErrorCodes ConnectToServerAsync(TCPClientConnectCallback callback)
        {
            if (socket != null)
                return SocketErrorCodes.SOCKET_BUSY;

            Socket s = new Socket(SocketType.Stream, ProtocolType.Tcp);
            socket = s;
            SetStatus(SocketStatus.SOCKET_STATUS_WAITING);
            Task.Run(async () =>
            {
                try
                {
                    await s.ConnectAsync(address, port);
                    SetStatus(SocketStatus.SOCKET_STATUS_CONNECTED);
                }
                catch (Exception)
                {
                    if (Interlocked.CompareExchange(ref socket, null, s) == s)
                    {
                        s.Dispose();
                        SetStatus(SocketStatus.SOCKET_STATUS_CONNECT_FAILED);
                    }
                }
                Callback.Run("TCPClient connect callback", () => callback(this));
            });
            return SocketErrorCodes.SOCKET_OPERATION_PENDING;
        }

        public SocketErrorCodes SendData(byte[] data, int length)
        {
            Socket s = socket;
            if (s == null || ClientStatus != SocketStatus.SOCKET_STATUS_CONNECTED)
                return SocketErrorCodes.SOCKET_NOT_CONNECTED;

            try
            {
                s.Send(data, 0, length, SocketFlags.None);
                return SocketErrorCodes.SOCKET_OK;
            }
            catch (Exception)
            {
                return SocketErrorCodes.SOCKET_NOT_CONNECTED;
            }
        }

        /// <summary>
        /// One receive at a time. The callback gets the byte count in IncomingDataBuffer, or 0
        /// when the link is closed.
        /// </summary>
        public SocketErrorCodes ReceiveDataAsync(TCPClientReceiveCallback callback)
        {
            Socket s = socket;
            if (s == null || ClientStatus != SocketStatus.SOCKET_STATUS_CONNECTED)
                return SocketErrorCodes.SOCKET_NOT_CONNECTED;
            if (Interlocked.Exchange(ref receiving, 1) == 1)
                return SocketErrorCodes.SOCKET_BUSY;

            Task.Run(async () =>
            {
                int count;
                try
                {
                    count = await s.ReceiveAsync(new ArraySegment<byte>(IncomingDataBuffer), SocketFlags.None);
                }
                catch (Exception)
                {
                    count = 0;
                }
                if (count == 0 && socket == s)
                    SetStatus(SocketStatus.SOCKET_STATUS_BROKEN_REMOTELY);
                Volatile.Write(ref receiving, 0);
                Callback.Run("TCPClient receive callback", () => callback(this, count));
            });
            return SocketErrorCodes.SOCKET_OPERATION_PENDING;
        }

        public SocketErrorCodes DisconnectFromServer()
        {
            Socket s = socket;
            if (s == null)
                return SocketErrorCodes.SOCKET_NOT_CONNECTED;

            socket = null;
            s.Close();
            SetStatus(SocketStatus.SOCKET_STATUS_BROKEN_LOCALLY);
            return SocketErrorCodes.SOCKET_OK;
        }

        public void Dispose()
        {
            DisconnectFromServer();
        }
    }

    public class UDPServer : IDisposable
    {
        private readonly string acceptFrom;
        private readonly int port;
        private Socket socket;
        private IPAddress[] accepted;
        private int receiving;

        public byte[] IncomingDataBuffer { get; private set; }

        /// <summary>
        /// Listens on the local port and takes datagrams only from the given address.
        /// </summary>
        public UDPServer(string addressToAcceptConnectionFrom, int portNumber, int bufferSize)
        {
            acceptFrom = addressToAcceptConnectionFrom;
            port = portNumber;
            IncomingDataBuffer = new byte[bufferSize];
        }

        public SocketErrorCodes EnableUDPServer()
        {
            if (socket != null)
                return SocketErrorCodes.SOCKET_BUSY;

            Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
            try
            {
                accepted = Dns.GetHostAddresses(acceptFrom);
                s.Bind(new IPEndPoint(IPAddress.Any, port));
            }
            catch (Exception)
            {
                s.Dispose();
                return SocketErrorCodes.SOCKET_BIND_FAILED;
            }
            socket = s;
            return SocketErrorCodes.SOCKET_OK;
        }

        /// <summary>
        /// One receive at a time. The callback gets the byte count of the next datagram, or 0 when
        /// the server is disabled.
        /// </summary>
        public SocketErrorCodes ReceiveDataAsync(UDPServerReceiveCallback callback)
        {
            Socket s = socket;
            if (s == null)
                return SocketErrorCodes.SOCKET_NOT_CONNECTED;
            if (Interlocked.Exchange(ref receiving, 1) == 1)
                return SocketErrorCodes.SOCKET_BUSY;

            Task.Run(async () =>
            {
                int count = 0;
                try
                {
                    while (true)
                    {
                        SocketReceiveFromResult result = await s.ReceiveFromAsync(new ArraySegment<byte>(IncomingDataBuffer), SocketFlags.None, new IPEndPoint(IPAddress.Any, 0));
                        if (accepted.Contains(((IPEndPoint)result.RemoteEndPoint).Address))
                        {
                            count = result.ReceivedBytes;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    count = 0;
                }
                Volatile.Write(ref receiving, 0);
                Callback.Run("UDPServer receive callback", () => callback(this, count));
            });
            return SocketErrorCodes.SOCKET_OPERATION_PENDING;
        }

        public SocketErrorCodes DisableUDPServer()
        {
            Socket s = socket;
            if (s == null)
                return SocketErrorCodes.SOCKET_NOT_CONNECTED;

            socket = null;
            s.Close();
            return SocketErrorCodes.SOCKET_OK;
        }

        public void Dispose()
        {
            DisableUDPServer();
        }
    }
}
