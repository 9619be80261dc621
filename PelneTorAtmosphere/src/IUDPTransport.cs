/*
 * UDP transport contract that uses Start, Stop and Restart instead of connections. Received data
 * reaches the listener as Response objects.
 */
using System;

namespace PelneTor.Atmosphere
{
    public interface IUDPTransport : ITransport, IDisposable
    {
        void Configure(IUDPTransportListener transportListener, string ipAddress);
        void Start();
        void Stop();
        void Restart();
    }

    public interface IUDPTransportListener : ITransportListener
    {
        void UdpDataReceived(Response message);
    }
}
