/*
 * Tracks which bell schedule is active today, by index and by name, through the command processor.
 * Configure stores the processor id, resets the state and registers the component. Poll asks for
 * TodaysBellSchedule, and ProcessResponse chains from the index reply to a request for that
 * schedule's name. Once both the index and the name are known, the component marks itself
 * initialized, raises the event and subscribes once to index changes. Reset clears everything so
 * that the same sequence runs again.
 */
using System;
using System.Text.RegularExpressions;

using ZENLETIX.SimplSharp.Library.Comm.Model;
using ZENLETIX.SimplSharp.Library.IO.Utilities;

namespace PelneTor.Atmosphere
{
    public class BellScheduleComponent : BaseComponent
    {
        /// <summary>
        /// Reports the initialized flag as a ushort produced by ToCrestronBool.
        /// </summary>
        private UInt16Callback eOnInitializedChange;
        public event UInt16Callback OnInitializedChange
        {
            add { eOnInitializedChange += value; }
            remove { eOnInitializedChange -= value; }
        }

        /// <summary>
        /// Carries the current index, with 0 sent while no index is known.
        /// </summary>
        private UInt16Callback eOnIndexChange;
        public event UInt16Callback OnIndexChange
        {
            add { eOnIndexChange += value; }
            remove { eOnIndexChange -= value; }
        }

        /// <summary>
        /// Carries the current schedule name, which is empty after Reset.
        /// </summary>
        private SerialCallback eOnNameChange;
        public event SerialCallback OnNameChange
        {
            add { eOnNameChange += value; }
            remove { eOnNameChange -= value; }
        }

        /// <summary>
        /// Used as the prefix for every Debug line from this component.
        /// </summary>
        private string className;

        /// <summary>
        /// A null index means no reply has arrived yet. IsInitialized needs it to be non-null.
        /// </summary>
        protected ushort? currentIndex;
        protected string currentName;

        //---------------------------------------------------------------------
        #region Constructors
        public BellScheduleComponent()
        {
            // The prefix is set before Reset so that any Debug output raised during Reset already
            // carries it.
            className = "BellScheduleComponent";

            Reset();
        }
        #endregion

        //---------------------------------------------------------------------
        #region Protected Methods
        protected void Debug(string message)
        {
            // Debug text is dropped while there is no command processor.
            if (commandProcessor != null) commandProcessor.Debug(string.Format("{0} - {1}", className, message));
        }
        //---------------------------------------------------------------------
        protected void UpdateInitialized()
        {
            try
            {
                if (eOnInitializedChange != null) eOnInitializedChange(this, new UInt16EventArgs(initialized.ToCrestronBool()));
            }
            catch (Exception e)
            {
                Debug(string.Format("UpdateInitialized.Exception - {0}", e.Message));
            }
        }
        //---------------------------------------------------------------------
        private void UpdateIndex()
        {
            try
            {
                // A null index is reported as 0, the same value that ProcessResponse uses for the
                // "None" schedule.
                ushort value = (currentIndex == null) ? (ushort)0 : currentIndex.Value;

                if (eOnIndexChange != null) eOnIndexChange(this, new UInt16EventArgs(value));
            }
            catch (Exception e)
            {
                Debug(string.Format("UpdateIndex.Exception - {0}", e.Message));
            }
        }
        //---------------------------------------------------------------------
        private void UpdateName()
        {
            try
            {
                if (eOnNameChange != null) eOnNameChange(this, new SerialEventArgs(currentName));
            }
            catch (Exception e)
            {
                Debug(string.Format("UpdateName.Exception - {0}", e.Message));
            }
        }
        //---------------------------------------------------------------------
        private void Subscribe()
        {
            // Subscribe is called only from ProcessResponse, right after the component first
            // becomes initialized.
            Debug("Subscribe");

            if (commandProcessor != null)
            {
                // The subscription uses the same parameter and VALUE format as Poll, so later
                // pushes arrive as ValueParam and go through the same index branch.
                MessagePackage<Request> message = new MessagePackage<Request>()
                {
                    Message = new Request(MethodMap.SUBSCRIBE.cmd, new FormatParam("TodaysBellSchedule", FormatMap.VALUE.cmd)),
                    Sender = this
                };
                commandProcessor.Enqueue(message, Constants.PRIORITY_QUERY);
            }
        }
        #endregion

        //---------------------------------------------------------------------
        #region Public Methods
        public void Configure(ushort commandProcessorID)
        {
            // Reset runs before registration, so registration always sees cleared state.
            this.commandProcessorID = commandProcessorID;

            Reset();

            Registrar.Register(this);
        }
        //---------------------------------------------------------------------
        public void SetCurrentBellSchedule(ushort value)
        {
            // Unlike the get and subscribe requests, this one is sent as a RequestWithId at
            // command priority.
            Debug(string.Format("SetCurrentBellSchedule - {0}", value));

            if (commandProcessor != null)
            {
                MessagePackage<Request> message = new MessagePackage<Request>()
                {
                    Message = new RequestWithId(MethodMap.SET.cmd, new ValueParam("TodaysBellSchedule", (short)value)),
                    Sender = this
                };
                commandProcessor.Enqueue(message, Constants.PRIORITY_COMMAND);
            }
        }
        //---------------------------------------------------------------------
        public override void Poll()
        {
            // A single Poll drives both lookups: the name request is sent from ProcessResponse
            // once the index reply arrives.
            Debug("Poll");

            if (commandProcessor != null)
            {
                MessagePackage<Request> message = new MessagePackage<Request>()
                {
                    Message = new Request(MethodMap.GET.cmd, new FormatParam("TodaysBellSchedule", FormatMap.VALUE.cmd)),
                    Sender = this
                };
                commandProcessor.Enqueue(message, Constants.PRIORITY_QUERY);
            }
        }
        //---------------------------------------------------------------------
        public override void UpdateAll()
        {
            // All three events are raised in a fixed order: initialized, then index, then name.
            UpdateInitialized();
            UpdateIndex();
            UpdateName();
        }
        //---------------------------------------------------------------------
        public override void Reset()
        {
            // Clearing the flag lets the next complete pair of replies run initialization and
            // Subscribe again.
            initialized = false;

            currentIndex = null;
            currentName = string.Empty;

            UpdateAll();
        }
        //---------------------------------------------------------------------
        public override bool IsInitialized()
        {
            // Index 0 counts as complete because ProcessResponse sets the name to "None" without
            // asking the device.
            return (currentIndex != null) && !string.IsNullOrEmpty(currentName);
        }
        #endregion

        //---------------------------------------------------------------------
        #region Response/Meter Methods
        public override void ProcessResponse(Param param)
        {
            try
            {
                if (param is ValueParam)
                {
                    ValueParam valueParam = param as ValueParam;

                    // Contains matches a substring, so any parameter name that includes
                    // TodaysBellSchedule is accepted.
                    if (valueParam.param.Contains("TodaysBellSchedule"))
                    {
                        // A negative val wraps when cast to ushort in an unchecked context; for
                        // example, -1 becomes 65535.
                        currentIndex = (ushort)valueParam.val;

                        UpdateIndex();

                        // Index 3 requests BellScheduleName_2. Index 0 sends no request and sets
                        // the name locally instead.
                        if (currentIndex > 0)
                        {
                            if (commandProcessor != null)
                            {
                                string value = string.Format("BellScheduleName_{0}", currentIndex - 1);
                                MessagePackage<Request> message = new MessagePackage<Request>()
                                {
                                    Message = new Request(MethodMap.GET.cmd, new FormatParam(value, FormatMap.STRING.cmd)),
                                    Sender = this
                                };
                                commandProcessor.Enqueue(message, Constants.PRIORITY_QUERY);
                            }
                        }
                        else
                        {
                            // Setting the name here lets IsInitialized pass without a round trip
                            // to the device.
                            currentName = "None";
                            UpdateName();
                        }
                    }
                }
                else if (param is StringParam)
                {
                    StringParam stringParam = param as StringParam;

                    if (stringParam.param.Contains("BellScheduleName"))
                    {
                        Match match = Regex.Match(stringParam.param, @"BellScheduleName_(?<index>\d+)");
                        if (match.Success)
                        {
                            // A run of digits above 65535 makes Parse throw. The outer catch logs
                            // it.
                            ushort index = ushort.Parse(match.Groups["index"].Value);

                            // Only the name for the current index is kept, so a late reply for an
                            // earlier index is ignored. While the index is null the comparison is
                            // false.
                            if (index == (currentIndex - 1))
                            {
                                currentName = stringParam.str;

                                UpdateName();
                            }
                        }
                    }
                }

                // This check runs after every reply but succeeds only once per Reset, because the
                // flag is set just after it.
                if (!initialized && IsInitialized())
                {
                    initialized = true;
                    UpdateInitialized();

                    Debug("Component Initialized");

                    Subscribe();
                }
            }
            catch (Exception e)
            {
                // Any exception, including one from a listener, is logged and not rethrown.
                Debug(string.Format("ProcessResponse.Exception - {0}", e.Message));
            }
        }
        //---------------------------------------------------------------------
        public override void ProcessMeter(Param param)
        {
            // no meters
        }
        #endregion

        //---------------------------------------------------------------------
        #region IDisposable Methods
        public override void Dispose()
        {

        }
        #endregion
    }
}
