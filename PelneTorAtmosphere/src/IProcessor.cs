/*
 * Queues outgoing requests, either plainly or with a priority such as Constants.PRIORITY_QUERY or
 * PRIORITY_COMMAND, and also accepts debug text.
 */
using ZENLETIX.SimplSharp.Library.Comm.Model;

namespace PelneTor.Atmosphere
{
    public interface IProcessor : IDebugger
    {
        ushort id { get; }

        void RegistrationFinished();

        void Enqueue(MessagePackage<Request> message);
        void Enqueue(MessagePackage<Request> message, ushort priority);
    }
}
