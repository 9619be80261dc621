// Stand-in for the SIMPL+ runtime (Crestron.Logos.SplusObjects) that loads the compiled modules.
// A host creates a module, sets its parameters, runs LogosSplusInitialize,
// LogosSimplSharpInitialize and FunctionMain, then drives its inputs and watches OnOutputChange.
// Handlers run on the caller's thread; there is no scheduler.
using System;
using System.Collections.Generic;
using System.Net;
using Crestron.SimplSharp;

namespace Crestron.Logos.SplusObjects
{
    public enum CrestronStringEncoding
    {
        eEncodingASCII,
        eEncodingUTF16
    }

    public class SplusExecutionContext
    {
        public int SourceCodeLine { get; set; }
    }

    public class SignalEventArgs : EventArgs
    {
    }

    public class InputChangeHandlerWrapper
    {
        private readonly Func<object, object> handler;

        public InputChangeHandlerWrapper(Func<object, object> handler, bool synchronous)
        {
            this.handler = handler;
        }

        public void Invoke(SignalEventArgs args)
        {
            handler(args);
        }
    }

    /// <summary>
    /// A module's input, output or parameter, known to the module by its number.
    /// </summary>
    public abstract class Signal
    {
        protected Signal(uint number, SplusObject owner)
        {
            Number = number;
            Owner = owner;
        }

        public uint Number { get; private set; }

        protected SplusObject Owner { get; private set; }
    }

    public class DigitalInput : Signal
    {
        private ushort value;

        public DigitalInput(uint number, SplusObject owner) : base(number, owner)
        {
            OnDigitalPush = new List<InputChangeHandlerWrapper>();
            OnDigitalRelease = new List<InputChangeHandlerWrapper>();
        }

        public List<InputChangeHandlerWrapper> OnDigitalPush { get; private set; }

        public List<InputChangeHandlerWrapper> OnDigitalRelease { get; private set; }

        /// <summary>
        /// Going high runs the push handlers, going low the release handlers.
        /// </summary>
        public ushort Value
        {
            get { return value; }
            set
            {
                ushort level = (ushort)(value != 0 ? 1 : 0);
                if (level == this.value)
                    return;

                this.value = level;
                foreach (InputChangeHandlerWrapper handler in level == 1 ? OnDigitalPush : OnDigitalRelease)
                    handler.Invoke(new SignalEventArgs());
            }
        }
    }

    public class AnalogInput : Signal
    {
        public AnalogInput(uint number, SplusObject owner) : base(number, owner) { }

        public ushort UshortValue { get; set; }

        public short ShortValue
        {
            get { return (short)UshortValue; }
        }
    }

    /// <summary>
    /// An output: each write is reported to the host.
    /// </summary>
    public class Output<T> : Signal
    {
        private T value;

        public Output(uint number, SplusObject owner) : base(number, owner) { }

        public T Value
        {
            get { return value; }
            set
            {
                this.value = value;
                Owner.OutputChanged(this, value);
            }
        }
    }

    public class DigitalOutput : Output<int>
    {
        public DigitalOutput(uint number, SplusObject owner) : base(number, owner) { }
    }

    public class AnalogOutput : Output<ushort>
    {
        public AnalogOutput(uint number, SplusObject owner) : base(number, owner) { }
    }

    public class StringOutput : Signal
    {
        public StringOutput(uint number, SplusObject owner) : base(number, owner) { }

        public void UpdateValue(string value)
        {
            Owner.OutputChanged(this, value);
        }
    }

    public class UShortParameter : Signal
    {
        public UShortParameter(uint number, SplusObject owner) : base(number, owner) { }

        public ushort Value { get; set; }
    }

    public delegate void OutputChangeHandler(Signal output, object value);

    public abstract class SplusObject
    {
        protected Dictionary<uint, DigitalInput> m_DigitalInputList = new Dictionary<uint, DigitalInput>();
        protected Dictionary<uint, AnalogInput> m_AnalogInputList = new Dictionary<uint, AnalogInput>();
        protected Dictionary<uint, DigitalOutput> m_DigitalOutputList = new Dictionary<uint, DigitalOutput>();
        protected Dictionary<uint, AnalogOutput> m_AnalogOutputList = new Dictionary<uint, AnalogOutput>();
        protected Dictionary<uint, StringOutput> m_StringOutputList = new Dictionary<uint, StringOutput>();
        protected Dictionary<uint, UShortParameter> m_ParameterList = new Dictionary<uint, UShortParameter>();

        protected SplusObject(string instanceName, string referenceID, CrestronStringEncoding encoding)
        {
            InstanceName = instanceName;
        }

        public string InstanceName { get; private set; }

        /// <summary>
        /// NVRAM is an ordinary in-memory property in this stub, so anything stored in it lasts
        /// only as long as the process, unlike the SIMPL+ runtime, which keeps a module's
        /// nonvolatile variables across a restart.
        /// </summary>
        public SplusStructureBase NVRAM { get; set; }

        /// <summary>
        /// Raised on every write to one of the module's outputs.
        /// </summary>
        public event OutputChangeHandler OnOutputChange;

        internal void OutputChanged(Signal output, object value)
        {
            OutputChangeHandler handler = OnOutputChange;
            if (handler != null)
                handler(output, value);
        }

        public abstract void LogosSplusInitialize();

        public abstract void LogosSimplSharpInitialize();

        public abstract object FunctionMain(object obj);

        /// <summary>
        /// Returns at once in this stub, unlike the SIMPL+ runtime, where
        /// WaitForInitializationComplete holds the module until the control system program has
        /// finished initializing.
        /// </summary>
        protected void WaitForInitializationComplete() { }

        protected SplusExecutionContext SplusFunctionMainStartCode() { return new SplusExecutionContext(); }

        protected SplusExecutionContext SplusThreadStartCode(SignalEventArgs args) { return new SplusExecutionContext(); }

        protected SplusExecutionContext SplusSimplSharpDelegateThreadStartCode() { return new SplusExecutionContext(); }

        protected void ObjectCatchHandler(Exception e)
        {
            ErrorLog.Exception(InstanceName, e);
        }

        protected void ObjectFinallyHandler() { }

        protected void ObjectFinallyHandler(SignalEventArgs args) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SplusStructAttribute : Attribute
    {
        public SplusStructAttribute(int size, bool isNvram, bool isVolatile) { }
    }

    public class SplusStructureBase
    {
        public SplusStructureBase(SplusObject caller) { }

        public void PopulateCustomAttributeList(bool isNvram) { }
    }

    public class SocketInfo
    {
        public SocketInfo(int socketCount, SplusObject owner) { }

        public string ResolveHostName(string hostName)
        {
            return Dns.GetHostAddresses(hostName)[0].ToString();
        }
    }

    public static class InitialParametersClass
    {
        public static Func<string, string> ResolveHostName;
    }
}
