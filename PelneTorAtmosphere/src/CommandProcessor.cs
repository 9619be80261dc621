/*
 * Owns the link to one device: a TCP transport for requests and replies, a UDP transport for
 * metering, and a priority queue that paces outgoing requests. Components register against its id,
 * and RegistrationFinished attaches them and connects. Each request the queue sends is kept in
 * lastOut so the matching TCP reply can be routed. A firmware-version reply to the processor's own
 * request starts component polling, and other replies fan out to every component. The processor is
 * initialized once it is communicating and every component reports initialized, and a 15-second
 * timer armed by Strikeout keeps reconnecting until TCP data arrives.
 */
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;
using Newtonsoft.Json;
using ZENLETIX.SimplSharp.Library.IO.Utilities;
using ZENLETIX.SimplSharp.Library.Comm.Common;
using ZENLETIX.SimplSharp.Library.Comm.Model;
using ZENLETIX.SimplSharp.Library.Comm.Priority;

namespace PelneTor.Atmosphere {
	public class CommandProcessor : IProcessor, IDebugger, ITCPTransportListener, IUDPTransportListener, ITransportListener, ICommUtil<MessagePackage<Request>>, ICommUtil, IDisposable {
		public event SerialCallback OnDebugChange;
		public event UInt16Callback OnCommunicatingChange;
		public event UInt16Callback OnInitializedChange;
		public event UInt16Callback OnDebugEnabledChange;
		public event UInt16Callback OnPassbackEnabledChange;
		public event SerialCallback OnPassbackChange;

		private ushort commandProcessorID;
        private TCPTransportComm mainTransport;
        private UDPTransportComm meteringTransport;
		private PriorityCommUtil<MessagePackage<Request>> comm;
		/// <summary>
		/// Holds the request that is waiting for its reply, or null when none is outstanding; its
		/// Sender separates the processor's own requests from those of components.
		/// </summary>
		private MessagePackage<Request> lastOut;
		private bool communicating;
		/// <summary>
		/// Set while a round of component polls is out, so GetInitialized does not start a second
		/// round.
		/// </summary>
		private bool initializing;
		private bool initialized;
		private bool debugEnabled;
		private bool passbackEnabled;
		private string ipAddress;
		/// <summary>
		/// RegistrationFinished replaces this with the components registered to this processor.
		/// </summary>
		private List<IComponent> components;
		/// <summary>
		/// Non-null only while a reinit countdown is pending.
		/// </summary>
		private CTimer reinitTimer;
		
		public CommandProcessor() {
			commandProcessorID = 0;
			mainTransport = null;
			meteringTransport = null;
			comm = null;
			lastOut = null;
			communicating = false;
			initializing = false;
			initialized = false;
			debugEnabled = false;
			passbackEnabled = false;
			ipAddress = string.Empty;
			components = new List<IComponent>();
			reinitTimer = null;

			// Hooks program status so the processor disposes itself when the program is stopping.
			CrestronEnvironment.ProgramStatusEventHandler += new ProgramStatusEventHandler(OnProgramStatusChange);
		}

		private void UpdateDebug(string msg) {
			// Emitted only while debugging is enabled, and each line carries the processor id.
			if (debugEnabled && OnDebugChange != null) OnDebugChange(this, new SerialEventArgs(string.Format("Atmosphere.Comm[{0}] - {1}", commandProcessorID, msg)));
		}

		private void UpdateCommunicating() {
			try {
				if (OnCommunicatingChange != null) {
					OnCommunicatingChange(this, new UInt16EventArgs(CrestronSimplPlusHelper.ToCrestronBool(communicating)));
				}
			}
			catch (System.Exception e) {
				UpdateDebug(string.Format("UpdateCommunicating.Exception - {0}", e.Message));
			}
		}

		private void UpdateInitialized() {
			try {
				if (OnInitializedChange != null) {
					OnInitializedChange(this, new UInt16EventArgs(CrestronSimplPlusHelper.ToCrestronBool(initialized)));
				}
			}
			catch (System.Exception e) {
				UpdateDebug(string.Format("UpdateInitialized.Exception - {0}", e.Message));
			}
		}

		private void UpdateDebugEnabled() {
			try {
				if (OnDebugEnabledChange != null) {
					OnDebugEnabledChange(this, new UInt16EventArgs(CrestronSimplPlusHelper.ToCrestronBool(debugEnabled)));
				}
			}
			catch (System.Exception e) {
				UpdateDebug(string.Format("UpdateDebugEnabled.Exception - {0}", e.Message));
			}
		}
		
		private void UpdatePassbackEnabled() {
			try {
				if (OnPassbackEnabledChange != null) {
					OnPassbackEnabledChange(this, new UInt16EventArgs(CrestronSimplPlusHelper.ToCrestronBool(passbackEnabled)));
				}
			}
			catch (System.Exception e) {
				UpdateDebug(string.Format("UpdatePassbackEnabled.Exception - {0}", e.Message));
			}
		}

		private void UpdatePassback(string message) {
			try {
				if (passbackEnabled && OnPassbackChange != null) {
					OnPassbackChange(this, new SerialEventArgs(message));
				}
			}
			catch (System.Exception e) {
				UpdateDebug(string.Format("UpdatePassback.Exception - {0}", e.Message));
			}
		}

		/// <summary>
		/// Pushes all four flags to listeners at once.
		/// </summary>
		private void UpdateAll() {
			try {
				UpdateDebug("UpdateAll");
				UpdateCommunicating();
				UpdateInitialized();
				UpdateDebugEnabled();
				UpdatePassbackEnabled();
			}
			catch (System.Exception e) {
				UpdateDebug(string.Format("UpdateAll.Exception - {0}", e.Message));
			}
		}

		/// <summary>
		/// Only stores the settings; nothing connects until RegistrationFinished or Reinitialize
		/// runs.
		/// </summary>
		public void Configure(ushort commandProcessorID, string ipAddress) {
			try {
				this.commandProcessorID = commandProcessorID;
				this.ipAddress = ipAddress;
				
				Registrar.Register(this);
			}
			catch (System.Exception e) {
				UpdateDebug(string.Format("Configure.Exception - {0}", e.Message));
			}
		}

        public void Connect() {
            try {
                // Without an address nothing is created. Transports are built on the first connect
                // and reused after that, and the queue is created and started only when the field
                // is null, which is why Disconnect clears it.
                if (!string.IsNullOrEmpty(ipAddress)) {
                    Debug("Connect");
                    
                    if (mainTransport == null) mainTransport = new TCPTransportComm(this);
                    if (meteringTransport == null) meteringTransport = new UDPTransportComm(this);

                    if (mainTransport != null) {
                        mainTransport.Configure(this, ipAddress);
                        mainTransport.Connect();
                    }
                    
                    if (meteringTransport != null) {
                        meteringTransport.Configure(this, ipAddress);
                        meteringTransport.Start();
                    }
                    
                    if (comm == null) {
                        comm = new PriorityCommUtil<MessagePackage<Request>>(this);
						comm.Start();
					}
				}
			}
			catch (System.Exception e) {
				UpdateDebug(string.Format("Connect.Exception - {0}", e.Message));
			}
		}

		public void Disconnect() {
			try {
				// Listeners and components are reset only if the link had been up, so
				// disconnecting an idle processor raises no events.
				bool oldState = communicating;

				communicating = false;
				initializing = false;
				initialized = false;
				lastOut = null;
				
				if (oldState == true) {
					UpdateAll();
					if (components != null) {
						foreach (IComponent component in components) {
							component.Reinitialize();
						}
					}
				}
				
				if (mainTransport != null) {
					mainTransport.Disconnect();
					mainTransport.Dispose();
					mainTransport = null;
				}
				
				if (meteringTransport != null) {
					meteringTransport.Stop();
					meteringTransport.Dispose();
					meteringTransport = null;
				}
				
				if (comm != null) {
					// Pending requests are dropped before the queue stops, and a later Connect
					// creates a new queue.
					comm.Clear();
					comm.Stop();
					comm = null;
				}
			}
			catch (System.Exception e) {
				UpdateDebug(string.Format("Disconnect.Exception - {0}", e.Message));
			}
		}
		
		/// <summary>
		/// Tears down the transports and the queue, then builds them again.
		/// </summary>
		public void Reinitialize() {
		    Disconnect();
		    Connect();
		}

		public void EnableDebug(ushort state) {
			try {
				UpdateDebug(string.Format("EnableDebug - {0}", state));
				debugEnabled = CrestronSimplPlusHelper.FromCrestronBool(state);
				UpdateDebugEnabled();
			}
			catch (System.Exception e) {
				UpdateDebug(string.Format("EnableDebug.Exception - {0}", e.Message));
			}
		}
		
		public void EnablePassback(ushort state) {
			try {
				UpdateDebug(string.Format("EnablePassback - {0}", state));
				passbackEnabled = CrestronSimplPlusHelper.FromCrestronBool(state);
				UpdatePassbackEnabled();
			}
			catch (System.Exception e) {
				UpdateDebug(string.Format("EnablePassback.Exception - {0}", e.Message));
			}
		}

		/// <summary>
		/// Queues raw text at command priority with the processor as sender, so a firmware-version
		/// reply to it starts component polling.
		/// </summary>
		public void SetPassthru(string message) {
			try {
				UpdateDebug(string.Format("SetPassthru - {0}", message));

				MessagePackage<Request> package = new MessagePackage<Request> {
					Sender = this,
					Message = new Request(message)
				};

				comm.Enqueue(package, Constants.PRIORITY_COMMAND);
			}
			catch (System.Exception e) {
				UpdateDebug(string.Format("SetPassthru.Exception - {0}", e.Message));
			}
		}

		/// <summary>
		/// Default priority is PRIORITY_QUERY.
		/// </summary>
		public void Enqueue(MessagePackage<Request> message) {
			Enqueue(message, Constants.PRIORITY_QUERY);
		}

		/// <summary>
		/// Null messages are dropped, and so is everything sent before Connect creates the queue or
		/// after Disconnect clears it.
		/// </summary>
		public void Enqueue(MessagePackage<Request> message, ushort priority) {
			if (comm != null && message != null)
				comm.Enqueue(message, priority);
		}

		public ushort id {
			get { return commandProcessorID; }
		}
		
		/// <summary>
		/// Every registered component is attached before connecting, so their first polls have a
		/// processor to go through; if the registrar returns null, nothing connects.
		/// </summary>
		public void RegistrationFinished() {
			components = Registrar.GetMyComponents(this);
			if (components != null) {
				UpdateDebug(string.Format("RegistrationFinished - {0} components", components.Count));
			    foreach (IComponent component in components) {
			        component.SetCommandProcessor(this);
			    }

				Reinitialize();
			}
		}

		public void Debug(string message) {
			UpdateDebug(message);
		}

		/// <summary>
		/// Starts a single 15000 ms countdown, or does nothing if one is already pending.
		/// </summary>
		private void StartReinitTimer() {
			if (reinitTimer == null)
				reinitTimer = new CTimer(new CTimerCallbackFunction(ReinitTimerEvent), 15000);
		}

		private void StopReinitTimer() {
			if (reinitTimer != null) {
				reinitTimer.Stop();
				reinitTimer.Dispose();
				reinitTimer = null;
			}
		}

		private void RestartReinitTimer() {
			StopReinitTimer();
			StartReinitTimer();
		}

		/// <summary>
		/// Reconnects and then arms a new countdown, so this repeats every 15 seconds until TCP
		/// data stops it.
		/// </summary>
		private void ReinitTimerEvent(object sender) {
			Reinitialize();
			RestartReinitTimer();
		}

        public void ConnectStatusChange(bool state) {
            Debug(string.Format("TCPTransportComm.ConnectStatusChange - {0}", state));
        }

		/// <summary>
		/// Picks the param type by which key text appears in the JSON, tested in the order pct,
		/// val, str, fmt. The first hit wins and no hit gives null. For example,
		/// {"param":"SceneName_3","str":"Lobby"} becomes a StringParam.
		/// </summary>
		private Param GetParam(string param) {
			Param result = null;

			if (param.Contains("pct"))
				result = JsonConvert.DeserializeObject<PercentParam>(param);
			else if (param.Contains("val"))
				result = JsonConvert.DeserializeObject<ValueParam>(param);
			else if (param.Contains("str"))
				result = JsonConvert.DeserializeObject<StringParam>(param);
			else if (param.Contains("fmt"))
				result = JsonConvert.DeserializeObject<FormatParam>(param);

			return result;
		}

		/// <summary>
		/// Non-standard responses are ignored. Each entry in params is serialized back to JSON,
		/// typed, and offered to every component, and components skip entries that are not theirs.
		/// </summary>
		private void ProcessResponse(Response message) {
			StandardResponse response = message as StandardResponse;
			if (response != null) {
				foreach(Dictionary<string, object> result in response.@params) {
					if (result != null) {
						if (components != null) {
							foreach(IComponent component in components) {
								component.ProcessResponse(GetParam(JsonConvert.SerializeObject(result)));
							}
						}
					}
				}
			}
		}

		public void TcpDataReceived(Response message) {
			try {
				// Any TCP data, even a null message, cancels a pending reinit countdown.
				StopReinitTimer();
				if (message != null) {
					Debug(string.Format("TcpDataReceived - {0}", message.ToString()));
					// The first reply after connecting marks the link as communicating.
					if (communicating == false) {
						communicating = true;
						UpdateCommunicating();
					}
					if (passbackEnabled == true)
						UpdatePassback(message.ToString());
					// With a request outstanding, the reply is paired with that request; otherwise
					// it goes straight to the components.
					if (lastOut != null) {
						// A firmware-version reply to the processor's own request starts polling
						// instead of being routed to components.
						if (lastOut.Sender == this && message.ToString().Contains("FirmwareVersion"))
							GetInitialized();
						else
							ProcessResponse(message);
						// Cleared first, since GoodResponse may send the next request at once.
						lastOut = null;
						comm.GoodResponse();
						// Checked after each paired reply, so initialization completes on the
						// reply that fills the last component's state.
						if (initialized == false && IsInitialized()) {
							initializing = false;
							initialized = true;
							UpdateInitialized();
						}
					}
					else
						ProcessResponse(message);
				}
			}
			catch (System.Exception e) {
				UpdateDebug(string.Format("TcpDataReceived.Exception - {0}", e.Message));
			}
		}

		/// <summary>
		/// Metering params reach each component's ProcessMeter in the same way TCP replies reach
		/// ProcessResponse.
		/// </summary>
		public void UdpDataReceived(Response message) {
			try {
				StandardResponse response = message as StandardResponse;
				if (response != null) {
					foreach(Dictionary<string, object> result in response.@params) {
						if (result != null) {
							if (components != null) {
								foreach(IComponent component in components) {
									component.ProcessMeter(GetParam(JsonConvert.SerializeObject(result)));
								}
							}
						}
					}
				}
			}
			catch (System.Exception e) {
				UpdateDebug(string.Format("UdpDataReceived.Exception - {0}", e.Message));
			}
		}

		/// <summary>
		/// Called by the queue to transmit. Keeping the message lets TcpDataReceived pair the reply
		/// with its sender. Nothing is sent while no transport exists.
		/// </summary>
		public void SendMessage(MessagePackage<Request> message) {
			if (message != null && mainTransport != null) {
				lastOut = message;
				Debug(string.Format("SendMessage - {0}", message.Message.ToString()));
				mainTransport.SendMessage(message.Message);
			}
		}

		/// <summary>
		/// The queue has given up on the outstanding request, so no reply will be paired with it.
		/// </summary>
		public void FailedResponse() {
			Debug("FailedResponse");
			lastOut = null;
		}

		public int GetHeartbeatTime() {
			return Constants.HEARTBEAT_TIME;
		}

		/// <summary>
		/// Starts a poll round only when one is not already running and the processor is not yet
		/// initialized. The flag is cleared in TcpDataReceived once everything is initialized, or
		/// by Disconnect.
		/// </summary>
		public void GetInitialized() {
			if (initializing == false && IsInitialized() == false) {
				Debug("GetInitialized");
				initializing = true;
				if (components != null) {
					foreach (IComponent component in components) {
						component.GetInitialized();
					}
				}
			}
		}

		public int GetResponseTime() {
			return Constants.RESPONSE_TIME;
		}

		/// <summary>
		/// Returns false while not communicating; with no components, communicating alone is
		/// enough.
		/// </summary>
		public bool IsInitialized() {
			if (communicating == false)
				return false;
			else {
				if (components != null ) {
					foreach (IComponent component in components) {
						if (component.IsInitialized() == false)
							return false;
					}
				}

                return true;
			}
		}
		
		public void Reconnect() {
		}

		/// <summary>
		/// Heartbeats are queued only when the queue reports ready, at query priority and with the
		/// processor as sender.
		/// </summary>
		public void SendHeartbeat() {
		    if (comm != null && comm.IsReady()) {
					UpdateDebug("SendHeartbeat");
					MessagePackage<Request> message = CommandBuilder.DoHeartbeat();
					message.Sender = this;
					comm.Enqueue(message, Constants.PRIORITY_QUERY);
		    }
		}

		public void SendTrace(string message) {
			UpdateDebug(string.Format("CommUtil - {0}", message));
		}

		/// <summary>
		/// Restarting rather than starting means each call resets the 15-second countdown.
		/// </summary>
		public void Strikeout() {
			RestartReinitTimer();
		}
		
		/// <summary>
		/// Disconnect runs first, then each component releases its handlers, and any pending
		/// countdown is stopped.
		/// </summary>
		public void Dispose() {
			Debug("Dispose");
			Disconnect();
			if (components != null) {
				foreach(IComponent component in components) {
					component.Dispose();
				}
			}
			StopReinitTimer();
		}

		private void OnProgramStatusChange(eProgramStatusEventType programEventType) {
			if (programEventType.Equals(eProgramStatusEventType.Stopping)) {
				Dispose();
			}
		}
	}
}
