/*
 * Checks the rules under the components with RecordingProcessor in place of a device: response
 * cleaning, and how component states turn a method and value into a JSON-RPC command or refuse. It
 * also covers when a zone becomes initialized and subscribes, stopping a ramp's timer, bell
 * schedule name lookup, and level scaling. Commands are checked by parsing their text with
 * Json.NET, so key order does not matter.
 */
using System.Threading;
using Newtonsoft.Json.Linq;
using PelneTor.Atmosphere;
using Xunit;
using ZENLETIX.SimplSharp.Library.Comm.Model;

namespace Tests
{
    /// <summary>
    /// The rules the components rest on, without a device.
    /// </summary>
    public class RulesTests
    {
        private static JObject Json(MessagePackage<Request> command)
        {
            return JObject.Parse(command.Message.ToString());
        }

        [Fact]
        public void ResponseCleanerKeepsFirstToLastBraceOrGivesNull()
        {
            // Leading junk and the trailing line end are cut off. Nested braces survive because
            // the cut is made at the last closing brace.
            Assert.Equal("{\"a\":{\"b\":1}}", ResponseCleaner.CleanResponse("\u0000junk {\"a\":{\"b\":1}}\r\n"));
            Assert.Null(ResponseCleaner.CleanResponse("no braces\n"));
            // The first '{' here comes after the last '}', so there is no span to keep.
            Assert.Null(ResponseCleaner.CleanResponse("} closed before opened {\n"));
        }

        [Fact]
        public void GetCommandNamesTheParameterAndRefusesUnknownTargetsAndBadValues()
        {
            // Parameter, target and index 3 together build the name ZoneGain_3.
            SignedAnalogComponentState gain = new SignedAnalogComponentState(ParameterMap.GAIN, TargetMap.ZONE, 3);
            JObject get = Json(gain.GetCommand(MethodMap.GET));
            Assert.Equal("get", (string)get["method"]);
            Assert.Equal("ZoneGain_3", (string)get["params"]["param"]);
            Assert.Equal("val", (string)get["params"]["fmt"]);
            Assert.Equal(-20, (int)Json(gain.GetCommand(MethodMap.SET, "-20"))["params"]["val"]);
            // A value that is not a number, and also 40000, give null instead of a command.
            Assert.Null(gain.GetCommand(MethodMap.SET, "loud"));
            Assert.Null(gain.GetCommand(MethodMap.SET, "40000"));

            // Subscribing to a meter builds a RequestWithId rather than a plain Request.
            Assert.IsType<RequestWithId>(new SignedAnalogComponentState(ParameterMap.METER, TargetMap.MIX, 1).GetCommand(MethodMap.SUBSCRIBE).Message);
            Assert.Equal("GpoState_2", (string)Json(new DigitalComponentState(TargetMap.GPO_STATE, 2).GetCommand(MethodMap.GET))["params"]["param"]);
            // The UNKNOWN target has no parameter name, so no command is built.
            Assert.Null(new DigitalComponentState(TargetMap.UNKNOWN, 2).GetCommand(MethodMap.GET));

            SerialComponentState name = new SerialComponentState(ParameterMap.NAME, TargetMap.SCENE, 4);
            Assert.Equal("str", (string)Json(name.GetCommand(MethodMap.GET))["params"]["fmt"]);
            // Text values go under "str", where numbers go under "val".
            Assert.Equal("Late Show", (string)Json(name.GetCommand(MethodMap.SET, "Late Show"))["params"]["str"]);
            Assert.Null(new SerialComponentState(ParameterMap.NAME, TargetMap.UNKNOWN, 4).GetCommand(MethodMap.GET));
        }

        [Fact]
        public void ComponentInitializesAndSubscribesOnceWhenItsLastValueArrives()
        {
            RecordingProcessor processor = new RecordingProcessor(0);
            ZoneComponent zone = new ZoneComponent();
            zone.SetCommandProcessor(processor);
            int initialized = 0;
            // Payloads are summed, so a second raise of 1 would show as 2.
            zone.OnInitializedChange += (sender, args) => initialized += args.payload;

            // This zone answers to the _0 names; ZoneGain_1 is for another zone and must not
            // count.
            zone.ProcessResponse(new StringParam("ZoneName_0", "Lobby"));
            zone.ProcessResponse(new ValueParam("ZoneGain_0", -20));
            zone.ProcessResponse(new ValueParam("ZoneGain_1", -20));
            zone.ProcessResponse(new ValueParam("ZoneMute_0", 0));
            zone.ProcessResponse(new ValueParam("GroupSource_0", 1));
            zone.ProcessResponse(new ValueParam("ZoneGrouped_0", 1));
            // Six values are in but ZoneSource_0 is still missing, so the zone is not initialized
            // and nothing has been sent.
            Assert.Equal(0, initialized);
            Assert.Empty(processor.Sent);

            // The last missing value initializes the zone and sends five subscriptions; the
            // repeated ZoneGrouped_0 raises nothing more.
            zone.ProcessResponse(new ValueParam("ZoneSource_0", 1));
            zone.ProcessResponse(new ValueParam("ZoneGrouped_0", 0));
            Assert.Equal(1, initialized);
            Assert.Equal(5, processor.Sent.Count);
            Assert.All(processor.Sent, sent => Assert.Contains("\"method\":\"sub\"", sent));
        }

        [Fact]
        public void RampStoppedWhileATickSendsItsStepSendsNoMoreSteps()
        {
            RecordingProcessor processor = new RecordingProcessor(0);
            ZoneComponent zone = new ZoneComponent();
            zone.SetCommandProcessor(processor);
            ManualResetEventSlim sending = new ManualResetEventSlim(), stopped = new ManualResetEventSlim();
            // The timer's first step waits in Enqueue until the ramp has been stopped.
            processor.OnEnqueue = () => { if (processor.Sent.Count == 2) { sending.Set(); stopped.Wait(5000); } };
            try
            {
                // Sends one step at once and starts the timer whose tick is held in Enqueue.
                zone.RampLevelUp();
                Assert.True(sending.Wait(5000));
                zone.RampLevelStop();
                stopped.Set();
                // 1200 ms spans more than two 500 ms periods, so a tick still running would have
                // sent again.
                Thread.Sleep(1200);
                Assert.Equal(2, processor.Sent.Count);
            }
            finally
            {
                // Disposes the zone in every case so its timer does not outlive the test.
                zone.Dispose();
            }
        }

        [Fact]
        public void BellScheduleAsksForTheNameBelowTheIndexAndShowsNoneForZero()
        {
            RecordingProcessor processor = new RecordingProcessor(0);
            BellScheduleComponent bells = new BellScheduleComponent();
            bells.SetCommandProcessor(processor);
            string name = null;
            bells.OnNameChange += (sender, args) => name = args.payload;

            // Index 3 asks for BellScheduleName_2, one below the index.
            bells.ProcessResponse(new ValueParam("TodaysBellSchedule", 3));
            Assert.Contains("\"param\":\"BellScheduleName_2\"", processor.Sent[0]);
            // A name for any other index is ignored.
            bells.ProcessResponse(new StringParam("BellScheduleName_3", "Wrong"));
            Assert.Null(name);
            bells.ProcessResponse(new StringParam("BellScheduleName_2", "Exams"));
            Assert.Equal("Exams", name);
            Assert.True(bells.IsInitialized());

            // Index 0 sets the name to "None".
            bells.ProcessResponse(new ValueParam("TodaysBellSchedule", 0));
            Assert.Equal("None", name);
        }

        [Fact]
        public void LevelScalesBetweenDecibelsAndTheFullAnalogRange()
        {
            Assert.Equal(0, ((short)-80).Scale(-80, 0, 0, ushort.MaxValue));
            // -20 is 60 of the 80 dB span: 0.75 × 65535 = 49151.25, which comes out as 49151.
            Assert.Equal(49151, ((short)-20).Scale(-80, 0, 0, ushort.MaxValue));
            Assert.Equal(65535, ((short)0).Scale(-80, 0, 0, ushort.MaxValue));
            Assert.Equal(-80, ((ushort)0).Scale(0, ushort.MaxValue, -80, 0));
            // 32768 / 65535 × 80 is about 40.0006, so -80 plus that is about -39.9994, which comes
            // out as -40.
            Assert.Equal(-40, ((ushort)32768).Scale(0, ushort.MaxValue, -80, 0));
            Assert.Equal(0, ((ushort)65535).Scale(0, ushort.MaxValue, -80, 0));
        }
    }
}
