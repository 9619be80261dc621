/*
 * Base contract for sending a Request. ITransportListener is an empty marker shared by the TCP and
 * UDP listener interfaces.
 */
using System;

using ZENLETIX.SimplSharp.Library.Comm.Model;

namespace PelneTor.Atmosphere
{
    public interface ITransport : IDisposable
    {
        void SendMessage(Request msg);
    }

    public interface ITransportListener
    {
    }
}
