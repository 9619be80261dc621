/*
 * Tracks a signed 16-bit device value, raising OnComponentStateUpdate only when a parsed reply
 * differs from the stored one.
 */
using ZENLETIX.SimplSharp.Library.Comm.Model;

namespace PelneTor.Atmosphere
{
	public class SignedAnalogComponentState : BaseComponentState<short?>
	{
		public event Int16Callback OnComponentStateUpdate;

		public SignedAnalogComponentState(ParameterMap parameter, TargetMap target, ushort index)
			: base(parameter, target, index)
		{

		}

		public override void UpdateState(string value)
		{
			try
			{
				// Unparseable or out-of-range text throws and is swallowed, leaving the state and
				// listeners untouched.
				short tmpState = short.Parse(value);

				if (!tmpState.Equals(this.state))
				{
					this.state = tmpState;

					if (this.OnComponentStateUpdate != null)
						OnComponentStateUpdate(this, new Int16EventArgs(tmpState));
				}
			}
			catch { }
		}


		public override MessagePackage<Request> GetCommand(MethodMap method)
		{
			// Requires both a known parameter and a known target; otherwise it returns null.
			if (this.parameter.Equals(ParameterMap.UNKNOWN) || this.target.Equals(TargetMap.UNKNOWN))
				return null;

			string cmd = string.Format("{0}{1}_{2}", this.target.cmd, this.parameter.cmd, this.index);
			// Meter reads go out as RequestWithId, so the body carries an id member; every other
			// parameter uses a plain Request.
			if (this.parameter.Equals(ParameterMap.METER))
			{
				return new MessagePackage<Request>()
				{
					Message = new RequestWithId(method.cmd, new FormatParam(cmd, FormatMap.VALUE.cmd))
				};
			}
			else
			{
				return new MessagePackage<Request>()
				{
					Message = new Request(method.cmd, new FormatParam(cmd, FormatMap.VALUE.cmd))
				};
			}
		}
	}
}
