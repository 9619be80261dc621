/*
 * Keeps the state of one target entry (such as a source or zone) at one index, covering its name,
 * gain level, mute and meter. It turns commands into outgoing messages and state changes into
 * events. Configure sets the processor, index and step, rebuilds the state objects through Reset
 * and registers the component. Poll queries name, level and mute, and ProcessResponse feeds
 * matching replies into the state objects, whose update events raise this class's events. Once
 * every required state is known, the component marks itself initialized and subscribes for pushed
 * changes. Level ramps repeat a BUMP step on a one-shot timer until stopped, and the meter is
 * subscribed separately through EnableMetering.
 */
using System;
using System.Text.RegularExpressions;

using Crestron.SimplSharp;
using ZENLETIX.SimplSharp.Library.IO.Utilities;

namespace PelneTor.Atmosphere
{
    public abstract class BaseInputOutputComponent : BaseComponent
    {
        #region Constants

        /// <summary>
        /// Delay in milliseconds between repeated ramp steps; the first step of a ramp is sent at
        /// once, and this delay comes before the second.
        /// </summary>
        protected const int RAMP_TIME = 500; //ms

        #endregion

        #region Enumerations

        /// <summary>
        /// Direction read by Ramp on each step; Stop makes Ramp send nothing.
        /// </summary>
        public enum RampType
        {
            Up,
            Down,
            Stop
        }

        #endregion

        #region Delegates

        #endregion

        #region Events

        public event UInt16Callback OnInitializedChange;
        public event SerialCallback OnNameChange;
        public event Int16Callback OnLevelDbChange;
        public event Int16Callback OnMeterDbChange;
        public event UInt16Callback OnLevelPercentChange;
        public event UInt16Callback OnMeterPercentChange;
        public event UInt16Callback OnMuteChange;
        public event UInt16Callback OnMeteringEnabledChange;

        #endregion

        #region Public Properties

        #endregion

        #region Private Properties

        protected string className;
        /// <summary>
        /// Amount in dB sent with each BUMP while ramping: Up sends it as it is and Down sends it
        /// negated, so 3 gives "3" and "-3". It holds its default of 0 until Configure sets it.
        /// </summary>
        protected ushort stepSizeDB;
        /// <summary>
        /// State objects for the four parameters, created anew by every Reset with the current
        /// target and index; their update events drive the matching Update methods.
        /// </summary>
        protected SerialComponentState name;
        protected SignedAnalogComponentState level;
        protected SignedAnalogComponentState meter;
        protected DigitalComponentState mute;
        /// <summary>
        /// Set only by EnableMetering; Reset leaves it unchanged.
        /// </summary>
        protected bool meteringEnabled;

        /// <summary>
        /// One-shot timer for the next ramp step; it is null whenever no ramp is running and is
        /// only read or replaced under rampLock.
        /// </summary>
        protected CTimer rampTimer;
        /// <summary>
        /// RampLevelStop stops the timer but leaves this value as it was, so it only has effect
        /// while a ramp is being started or its timer is active.
        /// </summary>
        protected RampType currentRamp;
        private readonly object rampLock = new object();

        #endregion

        #region Constructors

        /// <summary>
        /// Reset is virtual, so this call already runs the most-derived Reset and builds all state
        /// objects with the index held at this point; Configure rebuilds them later with the
        /// configured index.
        /// </summary>
        public BaseInputOutputComponent(TargetMap target, string className) : base()
        {
            this.target = target;
            this.className = className;
            this.rampTimer = null;
            this.currentRamp = RampType.Stop;

            Reset();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Prefixes the class name and index, e.g. "ZoneComponent[3] - Poll" for index 3; messages
        /// are dropped while no command processor is attached.
        /// </summary>
        protected void Debug(string message)
        {
            if (commandProcessor != null)
                commandProcessor.Debug(string.Format("{0}[{1}] - {2}", className, index, message));
        }

        /// <summary>
        /// Each Update method catches exceptions thrown by event handlers and sends them to Debug,
        /// so a failing subscriber does not escape into the state update or response path that
        /// triggered it.
        /// </summary>
        protected void UpdateInitialized()
        {
            try
            {
                if (OnInitializedChange != null)
                    OnInitializedChange(this, new UInt16EventArgs(initialized.ToCrestronBool()));
            }
            catch (Exception e)
            {
                Debug(string.Format("UpdateInitialized.Exception - {0}", e.Message));
            }
        }

        private void UpdateName()
        {
            try
            {
                if (OnNameChange != null)
                    OnNameChange(this, new SerialEventArgs(name.state));
            }
            catch (Exception e)
            {
                Debug(string.Format("UpdateName.Exception - {0}", e.Message));
            }
        }

        /// <summary>
        /// Raises the dB event and then the scaled value. The scaled event is raised only when
        /// OnLevelDbChange also has a handler, and an unknown level reports 0 for both.
        /// </summary>
        private void UpdateLevel()
        {
            try
            {
                if (OnLevelDbChange != null)
                {
                    var levelDb = level.state ?? 0;
                    // Scale is given the dB range -80..0 and the output range 0..65535, the full
                    // ushort analog span.
                    var levelPercent = (ushort)(level.state.HasValue ? level.state.Value.Scale(Constants.MIN_LEVEL_DB, Constants.MAX_LEVEL_DB, Constants.MIN_LEVEL_PERCENT, ushort.MaxValue) : 0);

                    OnLevelDbChange(this, new Int16EventArgs(levelDb));
                    if (OnLevelPercentChange != null)
                        OnLevelPercentChange(this, new UInt16EventArgs(levelPercent));
                }
            }
            catch (Exception e)
            {
                Debug(string.Format("UpdateLevel.Exception - {0}", e.Message));
            }
        }

        /// <summary>
        /// Same pattern as UpdateLevel for the meter: the scaled event also needs an
        /// OnMeterDbChange handler, and an unknown meter reports 0.
        /// </summary>
        private void UpdateMeter()
        {
            try
            {
                if (OnMeterDbChange != null)
                {
                    var meterDb = meter.state ?? 0;
                    var meterPercent = (ushort)(meter.state.HasValue ? meter.state.Value.Scale(Constants.MIN_LEVEL_DB, Constants.MAX_LEVEL_DB, Constants.MIN_LEVEL_PERCENT, ushort.MaxValue) : 0);

                    OnMeterDbChange(this, new Int16EventArgs(meterDb));
                    if (OnMeterPercentChange != null)
                        OnMeterPercentChange(this, new UInt16EventArgs(meterPercent));
                }
            }
            catch (Exception e)
            {
                Debug(string.Format("UpdateMeter.Exception - {0}", e.Message));
            }
        }

        private void UpdateMute()
        {
            try
            {
                if (OnMuteChange != null)
                    OnMuteChange(this, new UInt16EventArgs(mute.state.ToCrestronBool()));
            }
            catch (Exception e)
            {
                Debug(string.Format("UpdateMute.Exception - {0}", e.Message));
            }
        }

        private void UpdateMeteringEnabled()
        {
            try
            {
                if (OnMeteringEnabledChange != null)
                    OnMeteringEnabledChange(this, new UInt16EventArgs(meteringEnabled.ToCrestronBool()));
            }
            catch (Exception e)
            {
                Debug(string.Format("UpdateMeteringEnabled.Exception - {0}", e.Message));
            }
        }

        /// <summary>
        /// Handlers attached in Reset; they ignore their arguments and re-read the state objects.
        /// </summary>
        private void OnNameStateUpdate(object sender, SerialEventArgs args) { UpdateName(); }
        private void OnLevelStateUpdate(object sender, Int16EventArgs args) { UpdateLevel(); }
        private void OnMeterStateUpdate(object sender, Int16EventArgs args) { UpdateMeter(); }
        private void OnMuteStateUpdate(object sender, BoolEventArgs args) { UpdateMute(); }

        /// <summary>
        /// Runs when ProcessResponse first finds the component initialized. The meter is left out
        /// here, because EnableMetering subscribes it on request.
        /// </summary>
        protected virtual void Subscribe()
        {
            Debug("Subscribe");

            SendMessage(name, MethodMap.SUBSCRIBE, Constants.PRIORITY_COMMAND);
            SendMessage(level, MethodMap.SUBSCRIBE, Constants.PRIORITY_COMMAND);
            SendMessage(mute, MethodMap.SUBSCRIBE, Constants.PRIORITY_COMMAND);
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Order matters here. The index must be set before Reset so that the new state objects
        /// address the configured parameter, and registration comes last so that the registrar sees
        /// the finished component. Reset also stops any running ramp.
        /// </summary>
        public void Configure(ushort commandProcessorID, ushort parameterIndex, ushort stepSizeDB)
        {
            this.commandProcessorID = commandProcessorID;
            this.index = parameterIndex;
            this.stepSizeDB = stepSizeDB;

            Reset();

            Registrar.Register(this);
        }

        /// <summary>
        /// Stops any earlier ramp, sends one step at once and starts the timer for the next step;
        /// calling it again starts over with a fresh step.
        /// </summary>
        public void RampLevelUp()
        {
            Debug("RampLevelUp");

            StopRampTimer();

            currentRamp = RampType.Up;

            Ramp();
            StartRampTimer();
        }

        /// <summary>
        /// Mirror of RampLevelUp with a negative step.
        /// </summary>
        public void RampLevelDown()
        {
            Debug("RampLevelDown");

            StopRampTimer();

            currentRamp = RampType.Down;

            Ramp();
            StartRampTimer();
        }

        /// <summary>
        /// Only stops the timer; currentRamp keeps its last direction.
        /// </summary>
        public void RampLevelStop()
        {
            Debug("RampLevelStop");

            StopRampTimer();
        }

        public void SetLevelDb(short value)
        {
            Debug(string.Format("SetLevelDb - {0}", value));
            SendMessage(level, MethodMap.SET, value.ToString(), Constants.PRIORITY_COMMAND);
        }

        public void SetLevelPercent(ushort value)
        {
            // Inverse of the mapping in UpdateLevel: 0..65535 is scaled back onto -80..0 dB before
            // sending.
            var levelDb = value.Scale(Constants.MIN_LEVEL_PERCENT, ushort.MaxValue, Constants.MIN_LEVEL_DB, Constants.MAX_LEVEL_DB);

            Debug(string.Format("SetLevelPercent - {0}", levelDb));
            SendMessage(level, MethodMap.SET, levelDb.ToString(), Constants.PRIORITY_COMMAND);
        }

        public void SetMute(ushort state)
        {
            Debug(string.Format("SetMute - {0}", state));
            SendMessage(mute, MethodMap.SET, state.ToString(), Constants.PRIORITY_COMMAND);
        }

        /// <summary>
        /// Does nothing until a command processor is attached and a mute state has been received;
        /// otherwise it sends the opposite of the known state as 1 or 0.
        /// </summary>
        public void ToggleMute()
        {
            if (commandProcessor != null)
            {
                if (mute.state.HasValue)
                {
                    var state = mute.state.Value;

                    SetMute(state.ToCrestronBool() == 0 ? (ushort)1 : (ushort)0);
                }
            }
        }

        /// <summary>
        /// Queries name, level and mute; their replies come back through ProcessResponse and are
        /// what completes initialization. The meter is not polled.
        /// </summary>
        public override void Poll()
        {
            Debug("Poll");

            SendMessage(name, MethodMap.GET, Constants.PRIORITY_QUERY);
            SendMessage(level, MethodMap.GET, Constants.PRIORITY_QUERY);
            SendMessage(mute, MethodMap.GET, Constants.PRIORITY_QUERY);
        }

        /// <summary>
        /// OnMeteringEnabledChange is raised before the message is queued, so the flag and event
        /// still change if SendMessage throws and the exception is logged.
        /// </summary>
        public void EnableMetering(ushort state)
        {
            try
            {
                Debug(string.Format("EnableMetering - {0}", state));

                meteringEnabled = state.FromCrestronBool();

                UpdateMeteringEnabled();

                SendMessage(meter, meteringEnabled ? MethodMap.SUBSCRIBE : MethodMap.UNSUBSCRIBE, Constants.PRIORITY_COMMAND);
            }
            catch (Exception e)
            {
                Debug(string.Format("EnableMetering.Exception - {0}", e.Message));
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Creates the timer only when none exists, so starting again while one is pending has no
        /// effect.
        /// </summary>
        private void StartRampTimer()
        {
            lock (rampLock)
                if (rampTimer == null)
                    rampTimer = new CTimer(new CTimerCallbackFunction(RampTimerEvent), RAMP_TIME);
        }

        /// <summary>
        /// Disposes and clears the timer, so RampTimerEvent finds null and creates no further
        /// timer.
        /// </summary>
        private void StopRampTimer()
        {
            lock (rampLock)
                if (rampTimer != null)
                {
                    rampTimer.Dispose();
                    rampTimer = null;
                }
        }

        /// <summary>
        /// Called from RampTimerEvent while rampLock is held; the same thread enters the lock
        /// again, which a C# lock permits.
        /// </summary>
        private void RestartRampTimer()
        {
            StopRampTimer();
            StartRampTimer();
        }

        /// <summary>
        /// Each tick sends one step and then creates a new timer, giving one step every RAMP_TIME
        /// until RampLevelStop. A stop made while the step is sent leaves no timer to restart.
        /// </summary>
        private void RampTimerEvent(object sender)
        {
            Ramp();
            lock (rampLock)
                if (rampTimer != null)
                    RestartRampTimer();
        }

        /// <summary>
        /// Sends a relative BUMP of stepSizeDB: for example, stepSizeDB 2 gives "2" going up or
        /// "-2" going down. Nothing is sent for Stop.
        /// </summary>
        private void Ramp()
        {
            if (currentRamp.Equals(RampType.Up))
            {
                SendMessage(level, MethodMap.BUMP, stepSizeDB.ToString(), Constants.PRIORITY_COMMAND);
            }
            else if (currentRamp.Equals(RampType.Down))
            {
                var step = (short)(-stepSizeDB);

                SendMessage(level, MethodMap.BUMP, step.ToString(), Constants.PRIORITY_COMMAND);
            }
        }

        /// <summary>
        /// Re-raises every event from the current state without sending anything; derived overrides
        /// call this and then add their own events.
        /// </summary>
        public override void UpdateAll()
        {
            UpdateInitialized();
            UpdateName();
            UpdateLevel();
            UpdateMeter();
            UpdateMute();
            UpdateMeteringEnabled();
        }

        /// <summary>
        /// Stops the ramp, clears the initialized flag and replaces each state object with a fresh
        /// one bound to the current target and index.
        /// </summary>
        public override void Reset()
        {
            StopRampTimer();

            this.initialized = false;
            this.name = new SerialComponentState(ParameterMap.NAME, target, index);
            this.name.OnComponentStateUpdate += OnNameStateUpdate;
            this.level = new SignedAnalogComponentState(ParameterMap.GAIN, target, index);
            this.level.OnComponentStateUpdate += OnLevelStateUpdate;
            this.meter = new SignedAnalogComponentState(ParameterMap.METER, target, index);
            this.meter.OnComponentStateUpdate += OnMeterStateUpdate;
            this.mute = new DigitalComponentState(ParameterMap.MUTE, target, index);
            this.mute.OnComponentStateUpdate += OnMuteStateUpdate;
        }

        /// <summary>
        /// The meter is not required, so initialization never waits on metering; derived overrides
        /// add their own states.
        /// </summary>
        public override bool IsInitialized()
        {
            return name.IsInitialized() && level.IsInitialized() && mute.IsInitialized();
        }

        /// <summary>
        /// Handles replies for name, gain and mute. The pattern is not anchored, so "ZoneGain_3"
        /// matches with target Zone, parameter Gain and index 3. A reply is used only when its
        /// target and index equal this component's.
        /// </summary>
        public override void ProcessResponse(Param param)
        {
            try
            {
                if (!string.IsNullOrEmpty(param.param))
                {
                    var regex = new Regex(@"(?<target>Source|Mix|Zone|Group)(?<parameter>Gain|Mute|Name)_(?<index>\d+)");
                    var match = regex.Match(param.param);

                    if (match.Success)
                    {
                        var targetName = TargetMap.Find(match.Groups["target"].Value);

                        if (targetName.Equals(target))
                        {
                            var paramName = ParameterMap.Find(match.Groups["parameter"].Value);

                            // An index above 65535 makes ushort.Parse throw, and the catch below
                            // logs it.
                            if (ushort.Parse(match.Groups["index"].Value).Equals(index))
                            {
                                Debug(string.Format("ProcessResponse - {0}", param.ToString()));

                                // The parameter type must agree with the parameter: names need a
                                // StringParam, while gain and mute need a ValueParam. Other
                                // combinations update nothing but still reach the initialization
                                // check.
                                if (paramName.Equals(ParameterMap.NAME) && param is StringParam)
                                    name.UpdateState(((StringParam)param).str);
                                else if (paramName.Equals(ParameterMap.GAIN) && param is ValueParam)
                                    level.UpdateState(((ValueParam)param).val.ToString());
                                else if (paramName.Equals(ParameterMap.MUTE) && param is ValueParam)
                                    mute.UpdateState(((ValueParam)param).val.ToString());

                                // Checked after every matching reply, because whichever required
                                // state arrives last completes initialization. The flag makes
                                // Subscribe run once until the next Reset, and since IsInitialized
                                // is virtual, derived states count as well.
                                if (!initialized && IsInitialized())
                                {
                                    initialized = true;

                                    UpdateInitialized();

                                    Debug("Component Initialized");

                                    Subscribe();
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug(string.Format("ProcessResponse.Exception - {0}", e.Message));
            }
        }

        /// <summary>
        /// Handles pushed meter values; unlike ProcessResponse, it writes no debug line and has no
        /// effect on initialization.
        /// </summary>
        public override void ProcessMeter(Param param)
        {
            try
            {
                if (!string.IsNullOrEmpty(param.param))
                {
                    var regex = new Regex(@"(?<target>Source|Mix|Zone|Group)(?<parameter>Meter)_(?<index>\d+)");
                    var match = regex.Match(param.param);

                    if (match.Success)
                    {
                        var targetName = TargetMap.Find(match.Groups["target"].Value);

                        if (targetName.Equals(target))
                        {
                            var paramName = ParameterMap.Find(match.Groups["parameter"].Value);

                            if (ushort.Parse(match.Groups["index"].Value).Equals(index))
                            {
                                if (paramName.Equals(ParameterMap.METER) && param is ValueParam)
                                    meter.UpdateState(((ValueParam)param).val.ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Debug(string.Format("ProcessMeter.Exception - {0}", e.Message));
            }
        }

        /// <summary>
        /// Stops the ramp timer and detaches this component's handlers from the current state
        /// objects.
        /// </summary>
        public override void Dispose()
        {
            StopRampTimer();

            if (name != null) name.OnComponentStateUpdate -= OnNameStateUpdate;
            if (level != null) level.OnComponentStateUpdate -= OnLevelStateUpdate;
            if (meter != null) meter.OnComponentStateUpdate -= OnMeterStateUpdate;
            if (mute != null) mute.OnComponentStateUpdate -= OnMuteStateUpdate;
        }

        #endregion
    }
}
