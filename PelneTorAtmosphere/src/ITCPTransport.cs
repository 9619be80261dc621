/*
 * TCP transport contract. It is configured with a listener and an address, then connected and
 * disconnected explicitly. The listener receives connection-state changes and each Response.
 */
using System;

namespace PelneTor.Atmosphere
{
    public interface ITCPTransport : ITransport, IDisposable
    {
        void Configure(ITCPTransportListener transportListener, string ipAddress);
        void Connect();
        void Disconnect();
        bool IsConnected();
    }

    public interface ITCPTransportListener : ITransportListener
    {
        void ConnectStatusChange(bool state);
        void TcpDataReceived(Response message);
    }
}
