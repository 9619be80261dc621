using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using AtmosphereDevice;
using Example;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;

// The Registrar is static and the device ports are fixed: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    internal static class ThreadPoolSize
    {
        /// <summary>
        /// The tests wait by blocking pool threads, which the timers and sockets need as well; with
        /// the default of one per core, a timer could run a second late.
        /// </summary>
        [System.Runtime.CompilerServices.ModuleInitializer]
        internal static void Grow()
        {
            ThreadPool.SetMinThreads(32, 32);
        }
    }

    /// <summary>
    /// Lines written by a host or a device, to wait on from a mark.
    /// </summary>
    public class Lines
    {
        private readonly List<string> lines = new List<string>();

        public void Add(string line)
        {
            lock (lines)
                lines.Add(line);
        }

        public int Mark()
        {
            lock (lines)
                return lines.Count;
        }

        public string Line(int index)
        {
            lock (lines)
                return lines[index];
        }

        public bool Contains(string line, int from = 0)
        {
            lock (lines)
                return lines.Skip(from).Any(l => l == line);
        }

        public int Count(Func<string, bool> match, int from = 0)
        {
            lock (lines)
                return lines.Skip(from).Count(match);
        }

        /// <summary>
        /// Waits until count lines written since from match.
        /// </summary>
        public void WaitFor(Func<string, bool> match, int from, string what, int count = 1, int timeoutMs = 5000)
        {
            DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
            while (Count(match, from) < count)
            {
                if (DateTime.UtcNow > end)
                    throw new XunitException(string.Format("Timed out waiting for {0}", what));
                Thread.Sleep(20);
            }
        }

        public void WaitFor(string line, int from, int timeoutMs = 5000)
        {
            WaitFor(l => l == line, from, line, 1, timeoutMs);
        }
    }

    /// <summary>
    /// The device stand-in on 127.0.0.1 and a program like example/program.txt, with every action
    /// and state type, brought up to initialized.
    /// </summary>
    public class ProgramFixture : IDisposable
    {
        public static readonly string[] Program =
        {
            "processor1 Processor 1 127.0.0.1",
            "zone1 Zone 1 1 3",
            "zone2 Zone 1 2 3",
            "mix1 Mix 1 1 3",
            "group1 Group 1 1 3",
            "message1 Action 1 1 1",
            "routine1 Action 1 1 2",
            "scene1 Action 1 1 3",
            "preset1 Action 1 1 4",
            "bells BellSchedule 1",
            "source1 Source 1 1 3",
            "loudnoise1 StateFeedback 1 1 1",
            "gpo1 StateFeedback 1 1 2"
        };

        public readonly Lines Output = new Lines();
        public readonly Lines DeviceLog = new Lines();
        public readonly Device Device;
        public readonly Host Host;

        public ProgramFixture()
        {
            Device = new Device(Device.Load(Path.Combine(AppContext.BaseDirectory, "state.json")), DeviceLog.Add);
            Device.Start(IPAddress.Loopback);
            Host = new Host(Output.Add);
            Host.Load(Program);
            // Registration settles after 5 s, and the first heartbeat goes 2 s after connecting.
            Output.WaitFor("processor1.OnInitializedChange = 1", 0, 20000);
        }

        /// <summary>
        /// Runs host commands and returns the mark before them.
        /// </summary>
        public int Run(params string[] commands)
        {
            int mark = Output.Mark();
            foreach (string command in commands)
                Host.Execute(command);
            return mark;
        }

        /// <summary>
        /// A push: the input goes high, then low.
        /// </summary>
        public int Push(string module, string signal)
        {
            return Run(string.Format("{0} {1} 1", module, signal), string.Format("{0} {1} 0", module, signal));
        }

        /// <summary>
        /// Sets an analog input, then pushes the input that sends it.
        /// </summary>
        public int Set(string module, string input, string value, string trigger)
        {
            int mark = Run(string.Format("{0} {1} {2}", module, input, value));
            Push(module, trigger);
            return mark;
        }

        public void Dispose()
        {
            Host.Stop();
            Device.Stop();
        }
    }

    [CollectionDefinition("Program")]
    public class ProgramCollection : ICollectionFixture<ProgramFixture> { }

    /// <summary>
    /// Runs a class's tests in the order of their names.
    /// </summary>
    public class ByName : ITestCaseOrderer
    {
        public IEnumerable<TTestCase> OrderTestCases<TTestCase>(IEnumerable<TTestCase> testCases) where TTestCase : ITestCase
        {
            return testCases.OrderBy(t => t.TestMethod.Method.Name, StringComparer.Ordinal);
        }
    }
}
