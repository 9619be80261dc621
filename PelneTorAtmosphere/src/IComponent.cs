/*
 * Contract shared by every component: identity and index, the link to its command processor,
 * initialization, polling, reset, refreshing listeners, and handling of device replies and meter
 * data. Components are also disposable.
 */
using System;

using ZENLETIX.SimplSharp.Library.Comm.Model;

namespace PelneTor.Atmosphere
{
    public interface IComponent : IDisposable
    {
        ushort id { get; }
        ushort index { get; }
        ushort commandProcessorID { get; }
        IProcessor commandProcessor { get; }

        void SetCommandProcessor(IProcessor commandProcessor);

        bool IsInitialized();
        void GetInitialized();
        void Reinitialize();

        void Poll();
        void Reset();
        void UpdateAll();

        /// <summary>
        /// ProcessResponse takes replies to requests, while ProcessMeter takes metered values.
        /// </summary>
        void ProcessResponse(Param param);
        void ProcessMeter(Param param);
    }
}
