/*
 * Builds a running set of objects from a text program file and then drives them through
 * reflection, one command line at a time. Load reads each line's KIND: three kinds are library
 * objects that are built and configured at once, and every other kind is looked up in moduleTypes
 * and becomes a SIMPL+ module whose Signal fields are collected by name. Execute routes a command
 * either to one of those signals or to a public method of a library object. Module output changes
 * and library object events are written through the single output callback. Load must run before
 * Execute, since instances and signals are filled only there.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Crestron.Logos.SplusObjects;
using Crestron.SimplSharp;
using PelneTor.Atmosphere;

namespace Example
{
    /// <summary>
    /// The host's part of the Crestron program: it creates the instances that a program file lists,
    /// starts the SIMPL+ modules as the runtime does, drives them from commands and reports every
    /// module output and library event.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// Maps the KIND word of a program line to the module class to build. A kind that is
        /// neither here nor one of the three library kinds makes the indexer in Load throw
        /// KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<string, Type> moduleTypes = new Dictionary<string, Type>
        {
            { "Action", typeof(UserModule_PELNETOR_ATMOSPHERE_V1_0_ACTION_COMPONENT.UserModuleClass_PELNETOR_ATMOSPHERE_V1_0_ACTION_COMPONENT) },
            { "BellSchedule", typeof(UserModule_PELNETOR_ATMOSPHERE_V1_0_BELL_SCHEDULE_COMPONENT.UserModuleClass_PELNETOR_ATMOSPHERE_V1_0_BELL_SCHEDULE_COMPONENT) },
            { "Group", typeof(UserModule_PELNETOR_ATMOSPHERE_V1_0_GROUP_COMPONENT.UserModuleClass_PELNETOR_ATMOSPHERE_V1_0_GROUP_COMPONENT) },
            { "Mix", typeof(UserModule_PELNETOR_ATMOSPHERE_V1_0_MIX_COMPONENT.UserModuleClass_PELNETOR_ATMOSPHERE_V1_0_MIX_COMPONENT) },
            { "Zone", typeof(UserModule_PELNETOR_ATMOSPHERE_V1_0_ZONE_COMPONENT.UserModuleClass_PELNETOR_ATMOSPHERE_V1_0_ZONE_COMPONENT) }
        };

        private readonly Action<string> output;
        /// <summary>
        /// Every loaded object, keyed by the NAME from the program file. A later line with the same
        /// name replaces the earlier entry, since both Add and CreateModule assign through the
        /// indexer.
        /// </summary>
        private readonly Dictionary<string, object> instances = new Dictionary<string, object>();
        /// <summary>
        /// Holds each module's Signal fields, keyed by field name. Library objects have no entry
        /// here, and Execute only calls SetInput for an SplusObject.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, Signal>> signals = new Dictionary<string, Dictionary<string, Signal>>();

        public Host(Action<string> output)
        {
            this.output = output;
        }

        /// <summary>
        /// One instance a line: NAME KIND PARAMETERS... Blank lines and lines from # on are
        /// skipped.
        /// </summary>
        public void Load(IEnumerable<string> lines)
        {
            List<SplusObject> modules = new List<SplusObject>();
            foreach (string line in lines)
            {
                // Drops everything from the first # on and splits on spaces and tabs with empty
                // pieces removed, so "z1 Zone 3 # lobby" gives [z1, Zone, 3]. A blank or
                // comment-only line gives fewer than two parts and is skipped.
                string[] parts = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 2)
                    continue;

                string name = parts[0];
                // Parameters start after NAME and KIND. A kind given too few of them fails inside
                // its case with IndexOutOfRangeException, because args is indexed without a length
                // check.
                string[] args = parts.Skip(2).ToArray();
                switch (parts[1])
                {
                    case "Processor":
                        CommandProcessor processor = new CommandProcessor();
                        // Add attaches the event printers before Configure runs, so any event
                        // Configure raises is already reported.
                        Add(name, processor);
                        processor.Configure(ushort.Parse(args[0]), args[1]);
                        break;
                    case "Source":
                        SourceComponent source = new SourceComponent();
                        Add(name, source);
                        source.Configure(ushort.Parse(args[0]), ushort.Parse(args[1]), ushort.Parse(args[2]));
                        break;
                    case "StateFeedback":
                        StateFeedbackComponent feedback = new StateFeedbackComponent();
                        Add(name, feedback);
                        feedback.Configure(ushort.Parse(args[0]), ushort.Parse(args[1]), ushort.Parse(args[2]));
                        break;
                    default:
                        // Modules are only created here; they are initialized and started below,
                        // after every line has been read.
                        modules.Add(CreateModule(name, moduleTypes[parts[1]], args));
                        break;
                }
            }

            // As the runtime does, every module is initialized before any FunctionMain runs.
            foreach (SplusObject module in modules)
                module.LogosSimplSharpInitialize();
            foreach (SplusObject module in modules)
                module.FunctionMain(null);
        }

        private SplusObject CreateModule(string name, Type type, string[] args)
        {
            SplusObject module = (SplusObject)Activator.CreateInstance(type, name, name, CrestronStringEncoding.eEncodingASCII);
            module.LogosSplusInitialize();

            Dictionary<string, Signal> named = new Dictionary<string, Signal>();
            // Every instance field, public or private, that holds a Signal is kept under its field
            // name, and that name is what commands use as SIGNAL. Fields that hold null or another
            // type are dropped by the as cast.
            foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                Signal signal = field.GetValue(module) as Signal;
                if (signal != null)
                    named[field.Name] = signal;
            }
            signals[name] = named;

            // The parameters take the values in the module's parameter order.
            UShortParameter[] parameters = named.Values.OfType<UShortParameter>().OrderBy(p => p.Number).ToArray();
            // Extra program parameters are ignored, and missing ones leave the remaining
            // parameters as they were. For example, with parameters numbered 1 and 2 and args
            // ["5"], only parameter 1 becomes 5.
            for (int i = 0; i < parameters.Length && i < args.Length; i++)
                parameters[i].Value = ushort.Parse(args[i]);

            // Inverts the map so that output lines can name the signal. ToDictionary throws
            // ArgumentException if one Signal object sits in two fields.
            Dictionary<Signal, string> names = named.ToDictionary(pair => pair.Value, pair => pair.Key);
            // Each output change prints as NAME.FIELD = VALUE, using the field name found above.
            module.OnOutputChange += (signal, value) => output(string.Format("{0}.{1} = {2}", name, names[signal], value));
            instances[name] = module;
            return module;
        }

        /// <summary>
        /// Reports each event of a library object as NAME.EVENT = PAYLOAD.
        /// </summary>
        private void Add(string name, object instance)
        {
            instances[name] = instance;
            // Print is found by name, and CreateDelegate binds it to each event's handler type.
            // This works for handler types whose (object, some EventArgs) signature Print's
            // parameters can accept; for any other type it throws.
            MethodInfo print = typeof(EventPrinter).GetMethod("Print");
            // GetEvents returns only public events, and each one gets its own EventPrinter
            // carrying NAME.EVENT.
            foreach (EventInfo info in instance.GetType().GetEvents())
            {
                EventPrinter printer = new EventPrinter(string.Format("{0}.{1}", name, info.Name), output);
                info.AddEventHandler(instance, Delegate.CreateDelegate(info.EventHandlerType, printer, print));
            }
        }

        /// <summary>
        /// NAME SIGNAL VALUE drives a module input; NAME Method ARGS... calls a library object.
        /// </summary>
        public void Execute(string line)
        {
            // Splits into at most three pieces and keeps the rest whole for Call to split later,
            // so "p1 Send a b" gives [p1, Send, "a b"].
            string[] parts = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return;

            object instance;
            // A name given without a command is reported the same way as an unknown name.
            if (!instances.TryGetValue(parts[0], out instance) || parts.Length < 2)
            {
                output("Unknown name or command: " + line);
                return;
            }

            string rest = (parts.Length > 2) ? parts[2] : string.Empty;
            try
            {
                if (instance is SplusObject)
                    SetInput(parts[0], parts[1], rest);
                else
                    Call(instance, parts[1], rest);
            }
            catch (Exception e)
            {
                // An exception thrown inside a method invoked through reflection arrives wrapped
                // in TargetInvocationException, and unwrapping it reports the method's own
                // message. Parse and conversion errors from SetInput and Call are caught here too.
                if (e is TargetInvocationException)
                    e = e.InnerException;
                output(string.Format("{0}: {1}", line, e.Message));
            }
        }

        private void SetInput(string name, string signalName, string value)
        {
            Signal signal;
            // A missing signal leaves signal null, which matches neither test below and falls
            // through to the message.
            signals[name].TryGetValue(signalName, out signal);

            // The value is parsed as any ushort, not only 0 or 1.
            if (signal is DigitalInput)
                ((DigitalInput)signal).Value = ushort.Parse(value);
            else if (signal is AnalogInput)
                ((AnalogInput)signal).UshortValue = value.StartsWith("-") ? (ushort)short.Parse(value) : ushort.Parse(value);
            else
                output(string.Format("{0} has no input {1}", name, signalName));
        }

        private void Call(object instance, string methodName, string rest)
        {
            // Overloads are tried in the order GetMethods returns them. The first one whose
            // parameter count matches the split arguments is invoked, even if converting one of
            // its arguments then throws.
            foreach (MethodInfo method in instance.GetType().GetMethods().Where(m => m.Name == methodName))
            {
                ParameterInfo[] parameters = method.GetParameters();
                // The rest is split into at most as many pieces as there are parameters, so the
                // last piece keeps any further spaces: for two parameters, "1 Lobby Hall" gives
                // ["1", "Lobby Hall"]. A parameterless method ignores rest, and an empty rest
                // matches only a parameterless method.
                string[] args = (parameters.Length == 0) ? new string[0] : rest.Split(new[] { ' ' }, parameters.Length, StringSplitOptions.RemoveEmptyEntries);
                if (args.Length != parameters.Length)
                    continue;

                object[] values = new object[args.Length];
                for (int i = 0; i < args.Length; i++)
                    values[i] = Convert.ChangeType(args[i], parameters[i].ParameterType, CultureInfo.InvariantCulture);
                method.Invoke(instance, values);
                return;
            }
            // Reached when no method of that name has a matching argument count, and also when the
            // name does not exist at all.
            output(string.Format("No method {0} taking those arguments", methodName));
        }

        /// <summary>
        /// The program stops: the Stopping event goes out, as the control system sends it.
        /// </summary>
        public void Stop()
        {
            CrestronEnvironment.RaiseProgramStatus(eProgramStatusEventType.Stopping);
        }

        /// <summary>
        /// Binds one NAME.EVENT prefix to the shared output, so that a single Print method can
        /// serve many events.
        /// </summary>
        private class EventPrinter
        {
            private readonly string prefix;
            private readonly Action<string> output;

            public EventPrinter(string prefix, Action<string> output)
            {
                this.prefix = prefix;
                this.output = output;
            }

            public void Print(object sender, EventArgs args)
            {
                // The payload property is looked up on the runtime type of args, so each event's
                // args need a public property named exactly payload. When there is none,
                // GetProperty returns null and the next line throws inside the event raise.
                PropertyInfo payload = args.GetType().GetProperty("payload");
                output(string.Format("{0} = {1}", prefix, payload.GetValue(args)));
            }
        }
    }
}
