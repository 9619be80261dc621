using System;
using System.Collections.Generic;
using PelneTor.Atmosphere;
using ZENLETIX.SimplSharp.Library.Comm.Model;

namespace Tests
{
    /// <summary>
    /// A processor that keeps what its components enqueue.
    /// </summary>
    public class RecordingProcessor : IProcessor
    {
        public readonly List<string> Sent = new List<string>();
        public Action OnEnqueue;
        private readonly ushort processorId;

        public RecordingProcessor(ushort id)
        {
            processorId = id;
        }

        public ushort id { get { return processorId; } }

        public void RegistrationFinished() { }

        public void Debug(string message) { }

        public void Enqueue(MessagePackage<Request> message)
        {
            Enqueue(message, 1);
        }

        public void Enqueue(MessagePackage<Request> message, ushort priority)
        {
            Sent.Add(message.Message.ToString());
            // Runs after the add, so Sent.Count already includes this message.
            if (OnEnqueue != null)
                OnEnqueue();
        }
    }
}
