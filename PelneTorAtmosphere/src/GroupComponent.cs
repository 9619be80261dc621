/*
 * Group component that adds an Active on/off state to the inherited input and output handling.
 * Replies whose names match Group plus a parameter and an index are filtered by this component's
 * target and index. Active is handled here, and every other parameter is passed to the base class.
 * Initialization needs both the base state and Active, after which the component subscribes to
 * both. Reset rebuilds the Active state object and rewires its update handler.
 */
using System;
using System.Text.RegularExpressions;

using ZENLETIX.SimplSharp.Library.IO.Utilities;

namespace PelneTor.Atmosphere
{
    public class GroupComponent : BaseInputOutputWithSourceComponent
    {
        /// <summary>
        /// Reports Active as a ushort produced by ToCrestronBool.
        /// </summary>
        private UInt16Callback eOnActiveChange;
        public event UInt16Callback OnActiveChange
        {
            add { eOnActiveChange += value; }
            remove { eOnActiveChange -= value; }
        }

        /// <summary>
        /// Replaced with a fresh object on every Reset.
        /// </summary>
        protected DigitalComponentState active;

        //---------------------------------------------------------------------
        #region Constructors
        public GroupComponent()
            : base(TargetMap.GROUP, "GroupComponent")
        {
            Reset();
        }
        #endregion

        //---------------------------------------------------------------------
        #region Protected Methods
        private void UpdateActive()
        {
            try
            {
                // Exceptions from listeners are logged here instead of being propagated.
                if (eOnActiveChange != null) eOnActiveChange(this, new UInt16EventArgs(active.state.ToCrestronBool()));
            }
            catch (Exception e)
            {
                Debug(string.Format("UpdateActive.Exception - {0}", e.Message));
            }
        }
        //---------------------------------------------------------------------
        private void OnActiveStateUpdate(object sender, BoolEventArgs args)
        {
            // The arguments are ignored and active.state is read again, so the event always
            // reflects the stored value.
            UpdateActive();
        }
        //---------------------------------------------------------------------
        protected override void Subscribe()
        {
            // Base subscriptions are queued before the Active subscription, at command priority.
            base.Subscribe();

            SendMessage(active, MethodMap.SUBSCRIBE, Constants.PRIORITY_COMMAND);
        }
        #endregion

        //---------------------------------------------------------------------
        #region Public Methods
        public void SetActive(ushort state)
        {
            Debug(string.Format("SetActive - {0}", state));

            // The value is sent as decimal text without a range check; for example, 1 is sent as
            // "1".
            SendMessage(active, MethodMap.SET, state.ToString(), Constants.PRIORITY_COMMAND);
        }
        //---------------------------------------------------------------------
        public void ToggleActive()
        {
            if (commandProcessor != null)
            {
                // Toggling does nothing until a first Active value has been received.
                if (active.state.HasValue)
                {
                    // The inverse of the current state is sent, so true sends 0 and false sends 1.
                    bool currentState = active.state.Value;
                    SetActive(currentState ? (ushort)0 : (ushort)1);
                }
            }
        }
        //---------------------------------------------------------------------
        public override void Poll()
        {
            // Base queries are queued first, then the Active query.
            base.Poll();

            SendMessage(active, MethodMap.GET, Constants.PRIORITY_QUERY);
        }
        //---------------------------------------------------------------------
        public override void UpdateAll()
        {
            base.UpdateAll();

            UpdateActive();
        }
        //---------------------------------------------------------------------
        public override void Reset()
        {
            base.Reset();

            // The new state object uses this component's target and index, and its value is
            // unknown until the next reply.
            active = new DigitalComponentState(ParameterMap.ACTIVE, target, index);
            active.OnComponentStateUpdate += OnActiveStateUpdate;
        }
        //---------------------------------------------------------------------
        public override bool IsInitialized()
        {
            // Both the base state and Active must be known before the component counts as
            // initialized.
            return base.IsInitialized() &&
                active.IsInitialized();
        }
        #endregion

        //---------------------------------------------------------------------
        #region Response/Meter Methods
        public override void ProcessResponse(Param param)
        {
            try
            {
                // Replies with a null or empty parameter name are ignored.
                if (!string.IsNullOrEmpty(param.param))
                {
                    // "GroupActive_3" yields target Group, parameter Active and index 3. The
                    // pattern is not anchored, so it also matches inside a longer name.
                    Match match = Regex.Match(param.param, @"(?<target>Group)(?<parameter>Gain|Mute|Name|Source|Active)_(?<index>\d+)");
                    if (match.Success)
                    {
                        TargetMap target = TargetMap.Find(match.Groups["target"].Value);

                        // Replies for a different target are dropped here, before the index is
                        // checked.
                        if (target.Equals(base.target))
                        {
                            ParameterMap parameter = ParameterMap.Find(match.Groups["parameter"].Value);

                            // An index longer than ushort allows makes Parse throw. The outer
                            // catch logs it.
                            if (ushort.Parse(match.Groups["index"].Value).Equals(index))
                            {
                                // Gain, Mute, Name and Source fall through to
                                // base.ProcessResponse.
                                if (parameter.Equals(ParameterMap.ACTIVE))
                                {
                                    Debug(string.Format("ProcessResponse - {0}", param.ToString()));

                                    // Only a ValueParam updates Active; its short value is passed
                                    // on as text, for example "1".
                                    if (param is ValueParam) active.UpdateState(((ValueParam)param).val.ToString());

                                    // The same one-time initialization step as in the base class,
                                    // repeated here because Active can be the last value to
                                    // arrive.
                                    if (!initialized && IsInitialized())
                                    {
                                        initialized = true;
                                        UpdateInitialized();

                                        Debug("Component Initialized");
                                        Subscribe();
                                    }
                                }
                                else base.ProcessResponse(param);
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
        #endregion

        //---------------------------------------------------------------------
        #region IDisposable Methods
        public override void Dispose()
        {
            base.Dispose();

            // Removes this component's handler from the current state object only.
            if (active != null) active.OnComponentStateUpdate -= OnActiveStateUpdate;
        }
        #endregion
    }
}
