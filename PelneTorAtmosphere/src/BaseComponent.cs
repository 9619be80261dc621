/*
 * Shared base for device components. It holds their id, index, target and command processor, and
 * sends state commands through that processor. Subclasses supply polling, reset and response
 * handling, and GetInitialized and Reinitialize chain those steps into fixed sequences.
 */
using System;
using ZENLETIX.SimplSharp.Library.Comm.Model;

namespace PelneTor.Atmosphere {
    public abstract class BaseComponent : IComponent, IDisposable {
        /// <summary>
        /// Drawn from the Registrar at construction, so each instance takes the next id.
        /// </summary>
        protected ushort id;
        protected ushort index;
        protected TargetMap target;
        protected ushort commandProcessorID;
        /// <summary>
        /// Null until SetCommandProcessor is called; while it is null, SendMessage sends nothing.
        /// </summary>
        protected IProcessor commandProcessor;
        protected bool initialized;
        
        public BaseComponent() {
            id = Registrar.GetNextComponentId();
            index = 0;
            target = TargetMap.UNKNOWN;
            commandProcessorID = 0;
            commandProcessor = null;
            initialized = false;
        }

        public abstract void UpdateAll();

        public abstract void Reset();
        
        public abstract void Poll();

        public abstract bool IsInitialized();
        
        public abstract void ProcessResponse(Param param);

        public abstract void ProcessMeter(Param param);

        public abstract void Dispose();

        /// <summary>
        /// The message is dropped until SetCommandProcessor has been called, or when the state
        /// builds no command. Sender is set so the processor knows which component made the request.
        /// </summary>
        protected void SendMessage(IComponentState state, MethodMap method, ushort priority) {
            if (commandProcessor != null) {
                MessagePackage<Request> message = state.GetCommand(method);
                if (message != null)
                    message.Sender = this;
                commandProcessor.Enqueue(message, priority);
            }
        }

        /// <summary>
        /// Works like the other overload, but passes a value for the state to build into the
        /// command.
        /// </summary>
        protected void SendMessage(IComponentState state, MethodMap method, string value, ushort priority) {
            if (commandProcessor != null) {
                MessagePackage<Request> message = state.GetCommand(method, value);
                if (message != null)
                    message.Sender = this;
                commandProcessor.Enqueue(message, priority);
            }
        }

        /// <summary>
        /// These explicit implementations expose the protected fields read-only through IComponent.
        /// </summary>
        ushort IComponent.id {
            get { return id; }
        }

        ushort IComponent.index {
            get { return index; }
        }

        ushort IComponent.commandProcessorID {
            get { return commandProcessorID; }
        }

        IProcessor IComponent.commandProcessor {
            get { return commandProcessor; }
        }

        public void SetCommandProcessor(IProcessor commandProcessor) {
            this.commandProcessor = commandProcessor;
        }

        /// <summary>
        /// Starting initialization is only a poll; the replies arrive later through
        /// ProcessResponse.
        /// </summary>
        public void GetInitialized() {
            Poll();
        }

        /// <summary>
        /// Reset runs first and UpdateAll second, so listeners see the cleared state rather than
        /// stale values.
        /// </summary>
        public void Reinitialize() {
            Reset();
            UpdateAll();
        }
    }
}
