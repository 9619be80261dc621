/*
 * Represents one numbered device action, which can be a message, routine, scene or GPO preset. The
 * component can fire the action and keeps track of its name. Configure picks the action and index
 * and registers the component. Once a command processor is attached, Poll asks for the name,
 * ProcessResponse picks out replies for this action and index and stores the name, and the first
 * time the name is known the component reports itself initialized and subscribes to name changes.
 * Name updates flow from the state object through OnNameStateUpdate to the OnNameChange event.
 */
using System;
using System.Text.RegularExpressions;
using ZENLETIX.SimplSharp.Library.Comm.Model;
using ZENLETIX.SimplSharp.Library.IO.Utilities;

namespace PelneTor.Atmosphere {
    public class ActionComponent : BaseComponent {
        public event UInt16Callback OnInitializedChange;
        public event SerialCallback OnNameChange;
        
        /// <summary>
        /// Set by Configure and UNKNOWN until then; ProcessResponse only accepts replies whose
        /// action resolves to this value.
        /// </summary>
        private ActionMap action;
        private string className;
        /// <summary>
        /// Holds the name parameter for the current target and index, and is replaced with a new
        /// object on every Reset.
        /// </summary>
        protected SerialComponentState name;

        public ActionComponent() {
            action = ActionMap.UNKNOWN;
            target = TargetMap.UNKNOWN;
            className = "ActionComponent";
            Reset();
        }

        /// <summary>
        /// Each line is prefixed with class, target cmd and index, such as
        /// ActionComponent[Scene|3]; nothing is written until a command processor is attached.
        /// </summary>
        protected void Debug(string message) {
            if (commandProcessor != null) {
                commandProcessor.Debug(string.Format("{0}[{1}|{2}] - {3}", className, target.cmd, index, message));
            }
        }

        protected void UpdateInitialized() {
            try {
                if (OnInitializedChange != null) {
                    OnInitializedChange(this, new UInt16EventArgs(CrestronSimplPlusHelper.ToCrestronBool(initialized)));
                }
            }
            catch (System.Exception e) {
                Debug(string.Format("UpdateInitialized.Exception - {0}", e.Message));
            }
        }

        private void UpdateName() {
            try {
                if (OnNameChange != null) {
                    OnNameChange(this, new SerialEventArgs(name.state));
                }
            }
            catch (System.Exception e) {
                Debug(string.Format("UpdateName.Exception - {0}", e.Message));
            }
        }

        /// <summary>
        /// Re-raises the current name whenever the state object reports an update.
        /// </summary>
        private void OnNameStateUpdate(object sender, SerialEventArgs args) {
            UpdateName();
        }

        /// <summary>
        /// Sent once, right after initialization, so that later name changes are pushed by the
        /// device.
        /// </summary>
        private void Subscribe() {
            Debug("Subscribe");
            SendMessage(name, MethodMap.SUBSCRIBE, Constants.PRIORITY_COMMAND);
        }

        /// <summary>
        /// The target follows from the action's name, and Reset runs afterwards so the name state
        /// is rebuilt with the new target and index.
        /// </summary>
        public void Configure(ushort commandProcessorID, ushort parameterIndex, ushort actionType) {
            this.commandProcessorID = commandProcessorID;
            index = parameterIndex;
            action = ActionMap.Find(actionType);
            target = TargetMap.Find(action.name);
            Reset();
            
            Registrar.Register(this);
        }

        public void TriggerAction() {
            Debug("TriggerAction");
            if (commandProcessor != null) {
                // Joins the action cmd and the index with an underscore, so index 3 gives
                // "<cmd>_3", and sets that parameter to 0.
                string param = string.Format("{0}_{1}", action.cmd, index);
                MessagePackage<Request> message = new MessagePackage<Request> {
                    Message = new RequestWithId(MethodMap.SET.cmd, new ValueParam(param, 0)),
                    Sender = this
                };
                commandProcessor.Enqueue(message, Constants.PRIORITY_COMMAND);
            }
        }

        /// <summary>
        /// Queries the name at query priority; the reply comes back through ProcessResponse.
        /// </summary>
        public override void Poll() {
            Debug("Poll");
            SendMessage(name, MethodMap.GET, Constants.PRIORITY_QUERY);
        }
        
        public override void UpdateAll() {
            UpdateInitialized();
            UpdateName();
        }

        /// <summary>
        /// Clears the initialized flag without raising its event; Reinitialize follows this with
        /// UpdateAll to tell listeners.
        /// </summary>
        public override void Reset() {
            initialized = false;
            name = new SerialComponentState(ParameterMap.NAME, target, index);
            name.OnComponentStateUpdate += OnNameStateUpdate;
        }

        /// <summary>
        /// The component is initialized as soon as the name state has received a value.
        /// </summary>
        public override bool IsInitialized() {
            return name.IsInitialized();
        }

        public override void ProcessResponse(Param param) {
            try {
                if (!string.IsNullOrEmpty(param.param)) {
                    // A param such as "SceneName_3" yields action "Scene", parameter "Name" and
                    // index 3; the pattern is not anchored, so it can also match inside a longer
                    // param.
                    Match match = Regex.Match(param.param, "(?<action>Message|Routine|Scene|GpoPreset)(?<parameter>Name)_(?<index>\\d+)");
                    if (match.Success) {
                        ActionMap actionName = ActionMap.FindByName(match.Groups["action"].Value);
                        if (actionName.Equals(action)) {
                            ParameterMap parameterName = ParameterMap.Find(match.Groups["parameter"].Value);
                            // An index above 65535 makes Parse throw, and the catch below logs it.
                            if (ushort.Parse(match.Groups["index"].Value).Equals(index)) {
                                Debug(string.Format("ProcessResponse - {0}", param.ToString()));
                                // Only string params carry the name; other types still reach the
                                // initialization check.
                                if (parameterName.Equals(ParameterMap.NAME) && param is StringParam) name.UpdateState(((StringParam) param).str);
                                // Runs only once, because the flag stops later replies from
                                // raising the event or subscribing again.
                                if (!initialized && IsInitialized()) {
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
            catch (System.Exception e) {
                Debug(string.Format("ProcessResponse.Exception - {0}", e.Message));
            }
        }

        /// <summary>
        /// Metering data has no effect on actions.
        /// </summary>
        public override void ProcessMeter(Param param) {}
        
        public override void Dispose() {
            // Unhooks the handler so the name state no longer calls back into this component.
            if (name != null) name.OnComponentStateUpdate -= OnNameStateUpdate;
        }
    }
}
