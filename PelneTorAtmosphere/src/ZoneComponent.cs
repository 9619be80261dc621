/*
 * Zone component that adds a grouped flag to the source-aware component and raises it as
 * OnGroupedChange. The grouped state joins Poll, the one-time subscription and the initialization
 * check, so a zone becomes initialized only after name, level, mute, source and grouped have all
 * been received. ProcessResponse narrows replies to the Zone target and handles Grouped itself. It
 * passes other parameters down the chain, where each level matches the text again.
 */
using System;
using System.Text.RegularExpressions;

using Crestron.SimplSharp;
using ZENLETIX.SimplSharp.Library.IO.Utilities;

namespace PelneTor.Atmosphere
{
    public class ZoneComponent : BaseInputOutputWithSourceComponent
    {
        #region Constants

        #endregion

        #region Enumerations

        #endregion

        #region Delegates

        #endregion

        #region Events

        public event UInt16Callback OnGroupedChange;

        #endregion

        #region Public Properties

        #endregion

        #region Private Properties

        /// <summary>
        /// Replaced on each Reset together with the inherited states.
        /// </summary>
        protected DigitalComponentState grouped;

        #endregion

        #region Constructors

        /// <summary>
        /// Reset has already run through the base constructors by this point; this call replaces
        /// the grouped state once more.
        /// </summary>
        public ZoneComponent() : base(TargetMap.ZONE, "ZoneComponent")
        {
            Reset();
        }

        #endregion

        #region Private Methods

        private void UpdateGrouped()
        {
            try
            {
                if (OnGroupedChange != null)
                    OnGroupedChange(this, new UInt16EventArgs(grouped.state.ToCrestronBool()));
            }
            catch (Exception e)
            {
                Debug(string.Format("UpdateGrouped.Exception - {0}", e.Message));
            }
        }

        private void OnGroupedStateUpdate(object sender, BoolEventArgs args) { UpdateGrouped(); }

        /// <summary>
        /// Subscribes the grouped flag after the inherited parameters when the zone first
        /// initializes.
        /// </summary>
        protected override void Subscribe()
        {
            base.Subscribe();

            SendMessage(grouped, MethodMap.SUBSCRIBE, Constants.PRIORITY_COMMAND);
        }

        #endregion

        #region Public Methods

        public override void Poll()
        {
            base.Poll();

            SendMessage(grouped, MethodMap.GET, Constants.PRIORITY_QUERY);
        }

        #endregion

        #region Protected Methods
        public override void UpdateAll()
        {
            base.UpdateAll();

            UpdateGrouped();
        }

        /// <summary>
        /// Inherited states are rebuilt first, then the grouped state for the same target and
        /// index.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            
            grouped = new DigitalComponentState(ParameterMap.GROUPED, target, index);
            grouped.OnComponentStateUpdate += OnGroupedStateUpdate;
        }

        public override bool IsInitialized()
        {
            return base.IsInitialized() && grouped.IsInitialized();
        }

        /// <summary>
        /// A reply such as "ZoneGrouped_2" for index 2 is handled here. "ZoneGain_2" goes to the
        /// next level, which passes it on to the base handler for gain.
        /// </summary>
        public override void ProcessResponse(Param param)
        {
            try
            {
                if (!string.IsNullOrEmpty(param.param))
                {
                    var regex = new Regex(@"(?<target>Zone)(?<parameter>Gain|Mute|Name|Source|Grouped)_(?<index>\d+)");
                    var match = regex.Match(param.param);

                    if (match.Success)
                    {
                        var targetName = TargetMap.Find(match.Groups["target"].Value);

                        if (targetName.Equals(target))
                        {
                            var paramName = ParameterMap.Find(match.Groups["parameter"].Value);

                            if (ushort.Parse(match.Groups["index"].Value).Equals(index))
                            {
                                if (paramName.Equals(ParameterMap.GROUPED))
                                {
                                    Debug(string.Format("ProcessResponse - {0}", param.ToString()));

                                    if (param is ValueParam)
                                        grouped.UpdateState(((ValueParam)param).val.ToString());
                                    
                                    // Needed here because the grouped reply may be the last value
                                    // to arrive, and the inherited checks only run for the
                                    // parameters they handle.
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
        /// Inherited cleanup runs first, then the grouped handler is detached.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            if (grouped != null) grouped.OnComponentStateUpdate -= OnGroupedStateUpdate;
        }

        #endregion
    }
}
