using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Example;
using PelneTor.Atmosphere;
using Xunit;

namespace Tests
{
    /// <summary>
    /// One test a job, through the modules and library objects as the example host joins them, on
    /// loopback against the device stand-in. The tests run in name order; the last ends the program.
    /// </summary>
    [Collection("Program")]
    [TestCaseOrderer("Tests.ByName", "Tests")]
    public class JobTests
    {
        private readonly ProgramFixture f;

        public JobTests(ProgramFixture fixture)
        {
            f = fixture;
        }

        [Fact]
        public void Job01_ProcessorLinkInitializesEveryComponent()
        {
            // No mark is given here, so the initialized line may come from any point since the
            // program started.
            Assert.True(f.Output.Contains("processor1.OnCommunicatingChange = 1"));
            foreach (string module in new[] { "zone1", "zone2", "mix1", "group1", "message1", "routine1", "scene1", "preset1", "bells" })
                Assert.True(f.Output.Contains(module + ".IS_INITIALIZED = 1"), module);
            foreach (string component in new[] { "source1", "loudnoise1", "gpo1" })
                Assert.True(f.Output.Contains(component + ".OnInitializedChange = 1"), component);
        }

        /// <summary>
        /// Sets the id pair straight into the inherited fields, so the registrar can be handed any
        /// id, including zero or one already taken, without building a configured module.
        /// </summary>
        private class ProbeMix : MixComponent
        {
            public ProbeMix(ushort id, ushort commandProcessorID)
            {
                this.id = id;
                this.commandProcessorID = commandProcessorID;
            }
        }

        [Fact]
        public void Job01_RegistrarIgnoresIdZeroAndDuplicates()
        {
            // A processor under id 1, used only as the key for GetMyComponents; before[0] needs at
            // least one component already registered under id 1.
            RecordingProcessor probe = new RecordingProcessor(1);
            List<IComponent> before = Registrar.GetMyComponents(probe);
            IComponent first = before[0];

            // The registrar must refuse id zero, a reused component id and a second processor
            // under an id already held. The list must then still match element by element, and the
            // first component must still map to the program's CommandProcessor rather than to the
            // probe.
            Registrar.Register(new ProbeMix(0, 1));
            Registrar.Register(new ProbeMix(first.id, 1));
            Registrar.Register(probe);

            Assert.Equal(before, Registrar.GetMyComponents(probe));
            Assert.IsType<CommandProcessor>(Registrar.GetMyProcessor(first));
        }

        [Fact]
        public void Job02_ProcessorDebugPassbackAndPassthru()
        {
            // A raw JSON-RPC get of ZoneName_2 in text format, sent as it stands through the
            // processor.
            const string passthru = "processor1 SetPassthru {\"jsonrpc\":\"2.0\",\"method\":\"get\",\"params\":{\"param\":\"ZoneName_2\",\"fmt\":\"str\"}}";
            f.Output.WaitFor("processor1.OnDebugEnabledChange = 1", f.Run("processor1 EnableDebug 1"));
            f.Output.WaitFor("processor1.OnPassbackEnabledChange = 1", f.Run("processor1 EnablePassback 1"));

            int mark = f.Run(passthru);
            // With passback on, the device's reply, which carries the zone name, comes back
            // through OnPassbackChange.
            f.Output.WaitFor(l => l.StartsWith("processor1.OnPassbackChange = ") && l.Contains("Dining Room"), mark, "the passback of the reply");
            // Exactly one debug line names SetPassthru, so the command is traced once and not
            // repeated.
            Assert.True(f.Output.Count(l => l.StartsWith("processor1.OnDebugChange = ") && l.Contains("SetPassthru"), mark) == 1);

            f.Output.WaitFor("processor1.OnPassbackEnabledChange = 0", f.Run("processor1 EnablePassback 0"));
            f.Output.WaitFor("processor1.OnDebugEnabledChange = 0", f.Run("processor1 EnableDebug 0"));
            mark = f.Run(passthru);
            // No event is awaited here, so a fixed pause gives any stray passback or debug line
            // time to arrive before the zero count is taken.
            Thread.Sleep(300);
            Assert.Equal(0, f.Output.Count(l => l.Contains("OnPassbackChange") || l.Contains("OnDebugChange"), mark));
        }

        [Fact]
        public void Job03_ProcessorRecoversAfterStrikeoutAndReconnects()
        {
            // Debug is on so the FailedResponse and Strikeout trace lines reach the output.
            f.Run("processor1 EnableDebug 1");
            f.Device.Stop();
            int mark = f.Push("mix1", "POLL");
            // Three failures in a row lead to the strikeout, as QueueTests shows for the queue
            // itself; up to 10 s is allowed for them.
            f.Output.WaitFor(l => l.EndsWith(" - FailedResponse"), mark, "three failed responses", 3, 10000);
            f.Output.WaitFor(l => l.Contains("Strikeout"), mark, "the strikeout");

            // Reinitialized 15 s after the strikeout: disconnect, connect, heartbeat.
            f.Device.Start(IPAddress.Loopback);
            // The 20 s limit covers the 15 s wait before reinitializing plus the disconnect that
            // starts it.
            f.Output.WaitFor("processor1.OnCommunicatingChange = 0", mark, 20000);
            f.Output.WaitFor("processor1.OnInitializedChange = 1", mark, 10000);
            f.Output.WaitFor("mix1.IS_INITIALIZED = 1", mark);

            // A manual disconnect must also mark the modules uninitialized; zone1 and message1 are
            // sampled.
            mark = f.Run("processor1 Disconnect");
            f.Output.WaitFor("processor1.OnCommunicatingChange = 0", mark);
            f.Output.WaitFor("zone1.IS_INITIALIZED = 0", mark);
            f.Output.WaitFor("message1.IS_INITIALIZED = 0", mark);
            // Reconnects and turns debug off again, so later tests see no trace lines.
            mark = f.Run("processor1 Connect", "processor1 EnableDebug 0");
            f.Output.WaitFor("processor1.OnInitializedChange = 1", mark, 10000);
        }

        [Fact]
        public void Job04_MixModule()
        {
            Assert.True(f.Output.Contains("mix1.MIX_NAME = Main Mix"));
            // CURRENT_LEVEL_DB prints the signed level as an unsigned 16-bit value: -20 shows as
            // 65536 - 20 = 65516. The percent is -20 scaled from -80..0 onto 0..65535, which gives
            // 49151.
            int mark = f.Set("mix1", "NEW_LEVEL_DB", "-20", "SET_NEW_LEVEL_DB");
            f.Output.WaitFor("mix1.CURRENT_LEVEL_DB = 65516", mark);
            f.Output.WaitFor("mix1.CURRENT_LEVEL_PERCENT = 49151", mark);

            // 32768 scales to -40 dB, printed as 65536 - 40 = 65496.
            mark = f.Set("mix1", "NEW_LEVEL_PERCENT", "32768", "SET_NEW_LEVEL_PERCENT");
            f.Output.WaitFor("mix1.CURRENT_LEVEL_DB = 65496", mark);

            // Each toggle flips the state the line before left, so the four steps also check that
            // the results come in order.
            f.Output.WaitFor("mix1.IS_MUTED = 1", f.Push("mix1", "MUTE_ON"));
            f.Output.WaitFor("mix1.IS_MUTED = 0", f.Push("mix1", "MUTE_TOGGLE"));
            f.Output.WaitFor("mix1.IS_MUTED = 1", f.Push("mix1", "MUTE_TOGGLE"));
            f.Output.WaitFor("mix1.IS_MUTED = 0", f.Push("mix1", "MUTE_OFF"));

            // A held ramp steps at once and then every 500 ms, until the release.
            mark = f.Run("mix1 LEVEL_UP 1");
            // 65502 is -34 and 65499 is -37. The held raise climbs from -40, and the lowering,
            // started after its release, steps back down.
            f.Output.WaitFor("mix1.CURRENT_LEVEL_DB = 65502", mark);
            mark = f.Run("mix1 LEVEL_UP 0", "mix1 LEVEL_DOWN 1");
            f.Output.WaitFor("mix1.CURRENT_LEVEL_DB = 65499", mark);
            f.Run("mix1 LEVEL_DOWN 0");
            // 800 ms is more than one 500 ms step, so a further step down would print 65496 (-40)
            // again.
            Thread.Sleep(800);
            Assert.False(f.Output.Contains("mix1.CURRENT_LEVEL_DB = 65496", mark));

            mark = f.Run("mix1 ENABLE_METERING 1");
            f.Output.WaitFor("mix1.IS_METERING_ENABLED = 1", mark);
            // With metering on, a meter reading arrives; 65506 is -30.
            f.Output.WaitFor("mix1.CURRENT_METER_DB = 65506", mark);
            f.Output.WaitFor("mix1.IS_METERING_ENABLED = 0", f.Run("mix1 ENABLE_METERING 0"));

            f.Run("processor1 EnableDebug 1");
            mark = f.Push("mix1", "POLL");
            // The debug trace shows the exact text sent: the poll asks for MixMute_1 in val
            // format.
            f.Output.WaitFor(l => l.Contains("SendMessage - {\"jsonrpc\":\"2.0\",\"method\":\"get\",\"params\":{\"fmt\":\"val\",\"param\":\"MixMute_1\"}}"), mark, "the poll");
            f.Run("processor1 EnableDebug 0");
        }

        [Fact]
        public void Job05_ZoneModule()
        {
            Assert.True(f.Output.Contains("zone1.ZONE_NAME = Lobby"));
            Assert.True(f.Output.Contains("zone2.ZONE_NAME = Dining Room"));

            int mark = f.Set("zone2", "NEW_LEVEL_DB", "-12", "SET_NEW_LEVEL_DB");
            // -12 prints as 65536 - 12 = 65524.
            f.Output.WaitFor("zone2.CURRENT_LEVEL_DB = 65524", mark);
            // Expecting 0 after one toggle means zone2 was muted before it.
            f.Output.WaitFor("zone2.IS_MUTED = 0", f.Push("zone2", "MUTE_TOGGLE"));

            mark = f.Set("zone2", "NEW_SOURCE", "3", "SET_NEW_SOURCE");
            f.Output.WaitFor("zone2.CURRENT_SOURCE = 3", mark);

            mark = f.Output.Mark();
            f.Device.Apply("ZoneGrouped_2 0");
            f.Output.WaitFor("zone2.IS_GROUPED = 0", mark);
            // The update for zone 2 must reach only zone2, so zone1 prints nothing after the mark.
            Assert.Equal(0, f.Output.Count(l => l.StartsWith("zone1."), mark));
        }

        [Fact]
        public void Job06_GroupModule()
        {
            Assert.True(f.Output.Contains("group1.GROUP_NAME = Ground Floor"));
            // Starting with ACTIVE_OFF sets a known state, so each toggle after it has a known
            // result.
            f.Output.WaitFor("group1.IS_ACTIVE = 0", f.Push("group1", "ACTIVE_OFF"));
            f.Output.WaitFor("group1.IS_ACTIVE = 1", f.Push("group1", "ACTIVE_TOGGLE"));
            f.Output.WaitFor("group1.IS_ACTIVE = 0", f.Push("group1", "ACTIVE_TOGGLE"));
            f.Output.WaitFor("group1.IS_ACTIVE = 1", f.Push("group1", "ACTIVE_ON"));
            f.Output.WaitFor("group1.IS_MUTED = 1", f.Push("group1", "MUTE_TOGGLE"));

            int mark = f.Set("group1", "NEW_SOURCE", "2", "SET_NEW_SOURCE");
            f.Output.WaitFor("group1.CURRENT_SOURCE = 2", mark);
        }

        [Fact]
        public void Job07_ActionModules()
        {
            string[,] actions =
            {
                { "message1", "Closing Time", "Played Message 1: Closing Time" },
                { "routine1", "Open Doors", "Recalled Routine 1: Open Doors" },
                { "scene1", "Evening", "Recalled Scene 1: Evening" },
                { "preset1", "Lights On", "Recalled GpoPreset 1: Lights On" }
            };
            for (int i = 0; i < actions.GetLength(0); i++)
            {
                Assert.True(f.Output.Contains(string.Format("{0}.ACTION_NAME = {1}", actions[i, 0], actions[i, 1])));
                int mark = f.DeviceLog.Mark();
                f.Push(actions[i, 0], "TRIGGER_ACTION");
                f.DeviceLog.WaitFor(actions[i, 2], mark);
            }
        }

        [Fact]
        public void Job08_BellScheduleModule()
        {
            // Index 1 is today's schedule at start; its name is fetched from the entry one below
            // the index, as RulesTests shows.
            Assert.True(f.Output.Contains("bells.CURRENT_BELL_SCHEDULE_INDEX = 1"));
            Assert.True(f.Output.Contains("bells.CURRENT_BELL_SCHEDULE_NAME = Normal Day"));

            int mark = f.Set("bells", "NEW_TODAYS_BELL_SCHEDULE", "2", "SET_TODAYS_BELL_SCHEDULE");
            f.Output.WaitFor("bells.CURRENT_BELL_SCHEDULE_INDEX = 2", mark);
            f.Output.WaitFor("bells.CURRENT_BELL_SCHEDULE_NAME = Exam Day", mark);

            // Index zero names no schedule and shows "None".
            mark = f.Set("bells", "NEW_TODAYS_BELL_SCHEDULE", "0", "SET_TODAYS_BELL_SCHEDULE");
            f.Output.WaitFor("bells.CURRENT_BELL_SCHEDULE_NAME = None", mark);
        }

        [Fact]
        public void Job09_SourceComponent()
        {
            // Unlike the modules, components print signed values, so -33 prints as -33.
            Assert.True(f.Output.Contains("source1.OnNameChange = Microphone"));
            f.Output.WaitFor("source1.OnLevelDbChange = -33", f.Run("source1 SetLevelDb -33"));
            f.Output.WaitFor("source1.OnMuteChange = 1", f.Run("source1 ToggleMute"));

            int mark = f.Run("source1 EnableMetering 1");
            f.Output.WaitFor("source1.OnMeteringEnabledChange = 1", mark);
            f.Output.WaitFor("source1.OnMeterDbChange = -42", mark);
            f.Run("source1 EnableMetering 0");
        }

        [Fact]
        public void Job10_StateFeedbackComponent()
        {
            int mark = f.Output.Mark();
            f.Device.Apply("LoudNoise_1 1");
            f.Output.WaitFor("loudnoise1.OnStateChange = 1", mark);
            f.Device.Apply("GpoState_1 1");
            f.Output.WaitFor("gpo1.OnStateChange = 1", mark);
        }

        [Fact]
        public void Job11_WebRequestClasses()
        {
            Lines lines = new Lines();
            // WebExample writes its lines through lines.Add, so the checks run on that list and
            // not on the program output.
            WebExample.Run(lines.Add);
            Assert.True(lines.Contains("new HttpRequest: Content = \"\""));
            Assert.True(lines.Contains("HttpsRequest: Content = name=Lobby, UserState = 2"));
            // A response that has not been filled in reports failure and code 0.
            Assert.True(lines.Contains("new HttpResponse: Success = False, Code = 0"));
            Assert.True(lines.Contains("HttpResponse: Success = True, Code = 200, Data = {\"FirmwareVersion\":\"1.0.0\"}, UserState = processor1"));
        }

        /// <summary>
        /// Part of job 3, last because it ends the program.
        /// </summary>
        [Fact]
        public void Job99_ProgramStopDisposesTheProcessor()
        {
            int mark = f.Output.Mark();
            int deviceMark = f.DeviceLog.Mark();
            f.Host.Stop();
            f.Output.WaitFor("processor1.OnCommunicatingChange = 0", mark);
            f.DeviceLog.WaitFor(l => l.StartsWith("Controller disconnected"), deviceMark, "the disconnect");

            // The meter port is released.
            new UdpClient(3131).Dispose();
        }
    }
}
