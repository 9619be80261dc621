/*
 * Reports one on/off device state, chosen by a numeric state type, to listeners through UInt16
 * events built with CrestronSimplPlusHelper.ToCrestronBool. Configure resolves the state type and
 * target, rebuilds the tracker and registers the component, and Poll sends a GET. ProcessResponse
 * acts only on replies whose name matches this component's type and index. The first such reply
 * marks it initialized and sends a subscribe request; later changes reach OnStateChange through
 * the tracker's event.
 */
using ZENLETIX.SimplSharp.Library.Comm.Model;
using ZENLETIX.SimplSharp.Library.IO.Utilities;
using System;
using System.Text.RegularExpressions;

namespace PelneTor.Atmosphere
{
	public class StateFeedbackComponent : BaseComponent
	{
		public event UInt16Callback OnInitializedChange;

		public event UInt16Callback OnStateChange;

		private StateMap stateType;

		private string className;

		/// <summary>
		/// DigitalComponentState to track digital state of attribute.
		/// </summary>
		protected DigitalComponentState state;

		/// <summary>
		/// Starts with an UNKNOWN state type and target, so the tracker built by Reset yields no
		/// requests until Configure runs.
		/// </summary>
		public StateFeedbackComponent()
		{
			this.stateType = StateMap.UNKNOWN;
			this.target = TargetMap.UNKNOWN;

			this.className = "StateFeedbackComponent";

			this.Reset();
		}

		/// <summary>
		/// Console debug helper.
		/// </summary>
		protected void Debug(string message)
		{
			if (this.commandProcessor != null)
				this.commandProcessor.Debug(string.Format("{0}[{1}|{2}] - {3}", this.className, target.cmd, this.index, message));

		}

		protected void UpdateInitialized()
		{
			try
			{
				if (this.OnInitializedChange != null)
					OnInitializedChange(this, new UInt16EventArgs(CrestronSimplPlusHelper.ToCrestronBool(initialized)));
			}
			catch (Exception ex)
			{
				Debug(string.Format("UpdateInitialized.Exception - {0}", ex.Message));
			}
		}

		private void UpdateState()
		{
			try
			{
				if (this.OnStateChange != null)
					OnStateChange(this, new UInt16EventArgs(CrestronSimplPlusHelper.ToCrestronBool(state.state)));
			}
			catch (Exception ex)
			{
				Debug(string.Format("UpdateState.Exception - {0}", ex.Message));
			}
		}

		private void OnStateUpdate(object sender, BoolEventArgs args)
		{
			this.UpdateState();
		}

		private void Subscribe()
		{
			Debug("Subscribe");

			this.SendMessage(this.state, MethodMap.SUBSCRIBE, Constants.PRIORITY_COMMAND);
		}

		/// <summary>
		/// Configures component for initialization.
		/// </summary>
		public void Configure(ushort commandProcessorID, ushort parameterIndex, ushort stateType)
		{
			this.commandProcessorID = commandProcessorID;
			this.index = parameterIndex;
			this.stateType = StateMap.Find(stateType);

			this.target = TargetMap.Find(this.stateType.cmd);

			// Reset must follow the target and index assignments because the new
			// DigitalComponentState copies them at construction; without it the tracker would keep
			// the old address.
			this.Reset();

			Registrar.Register(this);
		}

		/// <summary>
		/// Sends a message to the room component requesting information on the attribute.
		/// </summary>
		public override void Poll()
		{
			Debug("Poll");

			this.SendMessage(this.state, MethodMap.GET, Constants.PRIORITY_QUERY);
		}

		public override void UpdateAll()
		{
			this.UpdateInitialized();
			this.UpdateState();
		}

		/// <summary>
		/// Resets component.
		/// </summary>
		public override void Reset()
		{
			this.initialized = false;
			// A fresh tracker drops any earlier value, so IsInitialized reads false until the next
			// matching reply.
			this.state = new DigitalComponentState(this.target, this.index);

			this.state.OnComponentStateUpdate += new BoolCallback(this.OnStateUpdate);
		}

		/// <summary>
		/// Returns true if component is initialized.
		/// </summary>
		public override bool IsInitialized()
		{
			return this.state.IsInitialized();
		}

		public override void ProcessResponse(Param param)
		{
			try
			{
				if (!string.IsNullOrEmpty(param.param))
				{
					// Example: the name "GpoState_2" gives state type "GpoState" and index 2. It
					// is handled only if StateMap.Find of that text equals this component's type
					// and 2 equals its index.
					Match match = Regex.Match(param.param, "(?<stateType>LoudNoise|GpoState)_(?<index>\\d+)");
					if (match.Success)
					{
						StateMap tmpType = StateMap.Find(match.Groups["stateType"].Value);
						if (tmpType.Equals(this.stateType))
						{
							if (UInt16.Parse(match.Groups["index"].Value).Equals(this.index))
							{
								Debug(string.Format("ProcessResponse - {0}", param.ToString()));

								// A matching reply must be a ValueParam; any other Param type
								// makes this cast throw, and the outer catch logs it.
								this.state.UpdateState(((ValueParam)param).val.ToString());

								// The flag latches the first transition, so the subscribe request
								// goes out once per Reset rather than on every reply.
								if (!this.initialized && this.IsInitialized())
								{
									this.initialized = true;
									this.UpdateInitialized();

									Debug("Component Initialized");

									this.Subscribe();
								}
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				Debug(string.Format("ProcessResponse.Exception - {0}", ex.Message));
			}
		}

		public override void ProcessMeter(Param param)
		{
			//Not implemented
		}

		/// <summary>
		/// Dispose method for removal of event handlers.
		/// </summary>
		public override void Dispose()
		{
			if (this.state != null)
				this.state.OnComponentStateUpdate -= new BoolCallback(this.OnStateUpdate);
		}
	}
}
