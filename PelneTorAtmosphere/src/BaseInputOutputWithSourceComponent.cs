/*
 * Extends the input/output component with a source value for zone and group targets. The source
 * state is built, polled, subscribed and counted toward initialization alongside the base states,
 * and its changes are raised as OnSourceChange. ProcessResponse accepts only Zone and Group
 * replies; it handles Source itself and passes every other matching reply to the base handler.
 */
using System;
using System.Text.RegularExpressions;

using Crestron.SimplSharp;

namespace PelneTor.Atmosphere
{
    public abstract class BaseInputOutputWithSourceComponent : BaseInputOutputComponent
    {
        #region Constants

        #endregion

        #region Enumerations

        #endregion

        #region Delegates

        #endregion

        #region Events

        public event Int16Callback OnSourceChange;

        #endregion

        #region Public Properties

        #endregion

        #region Private Properties

        /// <summary>
        /// Replaced on every Reset, like the base state objects.
        /// </summary>
        protected SignedAnalogComponentState source;

        #endregion

        #region Constructors

        /// <summary>
        /// The base constructor has already run this class's Reset through virtual dispatch; this
        /// call builds the source state once more.
        /// </summary>
        public BaseInputOutputWithSourceComponent(TargetMap target, string className) : base(target, className)
        {
            Reset();
        }

        #endregion

        #region Private Methods

        private void UpdateSource()
        {
            try
            {
                // A source that is not yet known is reported as -1.
                if (OnSourceChange != null)
                    OnSourceChange(this, new Int16EventArgs(source.state ?? -1));
            }
            catch (Exception e)
            {
                Debug(string.Format("UpdateSource.Exception - {0}", e.Message));
            }
        }

        private void OnSourceStateUpdate(object sender, Int16EventArgs args) { UpdateSource(); }

        /// <summary>
        /// Adds the source to the subscription made once the component initializes.
        /// </summary>
        protected override void Subscribe()
        {
            base.Subscribe();

            SendMessage(source, MethodMap.SUBSCRIBE, Constants.PRIORITY_COMMAND);
        }

        #endregion

        #region Public Methods

        public void SetSource(short value)
        {
            Debug(string.Format("SetSource - {0}", value));
            SendMessage(source, MethodMap.SET, value.ToString(), Constants.PRIORITY_COMMAND);
        }

        public override void Poll()
        {
            base.Poll();

            SendMessage(source, MethodMap.GET, Constants.PRIORITY_QUERY);
        }

        #endregion

        #region Protected Methods
        public override void UpdateAll()
        {
            base.UpdateAll();

            UpdateSource();
        }

        /// <summary>
        /// base.Reset runs first, so the ramp is stopped and the flag cleared before the source
        /// state is replaced.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            source = new SignedAnalogComponentState(ParameterMap.SOURCE, target, index);
            source.OnComponentStateUpdate += OnSourceStateUpdate;
        }

        /// <summary>
        /// Initialization waits for the source value as well as name, level and mute.
        /// </summary>
        public override bool IsInitialized()
        {
            return base.IsInitialized() && source.IsInitialized();
        }

        /// <summary>
        /// Only Zone and Group replies pass this pattern, so for a Source or Mix target nothing
        /// reaches the base handler through this override.
        /// </summary>
        public override void ProcessResponse(Param param)
        {
            try
            {
                if (!string.IsNullOrEmpty(param.param))
                {
                    var regex = new Regex(@"(?<target>Zone|Group)(?<parameter>Gain|Mute|Name|Source)_(?<index>\d+)");
                    var match = regex.Match(param.param);
                    
                    if (match.Success)
                    {
                        var targetName = TargetMap.Find(match.Groups["target"].Value);

                        if (targetName.Equals(target))
                        {
                            var paramName = ParameterMap.Find(match.Groups["parameter"].Value);

                            if (ushort.Parse(match.Groups["index"].Value).Equals(index))
                            {
                                // Source replies are handled here. Any other parameter goes to
                                // base.ProcessResponse, which matches the text again with its own
                                // pattern.
                                if (paramName.Equals(ParameterMap.SOURCE))
                                {
                                    Debug(string.Format("ProcessResponse - {0}", param.ToString()));

                                    if (param is ValueParam)
                                        source.UpdateState(((ValueParam)param).val.ToString());
                                    
                                    // Repeated here because a Source reply can be the last missing
                                    // value, and the base check is never reached for it.
                                    if (!initialized && IsInitialized())
                                    {
                                        initialized = true;

                                        UpdateInitialized();

                                        Debug("Component Initialized");

                                        Subscribe();
                                    }
                                }
                                else
                                {
                                    base.ProcessResponse(param);
                                }
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                Debug(string.Format("ProcessResponse.Exception - {0}", e.Message));
            }
        }

        /// <summary>
        /// Base runs first, stopping the ramp and detaching the base handlers.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (source != null) source.OnComponentStateUpdate -= OnSourceStateUpdate;
        }

        #endregion
    }
}
