/*
 * Tracks a text device value and builds string-format requests for it. Unlike the base class, both
 * builders require a known parameter as well as a known target.
 */
using ZENLETIX.SimplSharp.Library.Comm.Model;

namespace PelneTor.Atmosphere
{
	public class SerialComponentState : BaseComponentState<string>
	{
		public event SerialCallback OnComponentStateUpdate;

		public SerialComponentState(ParameterMap parameter, TargetMap target, ushort index)
			: base(parameter, target, index)
		{

		}

		public override void UpdateState(string value)
		{
			// Null or empty replies leave the state untouched, and the first non-empty reply
			// always raises the event since state starts null.
			if (!string.IsNullOrEmpty(value))
			{
				if (this.state == null || !value.Equals(this.state))
				{
					this.state = value;

					if (this.OnComponentStateUpdate != null)
						OnComponentStateUpdate(this, new SerialEventArgs(value));
				}
			}
		}

		public override MessagePackage<Request> GetCommand(MethodMap method)
		{
			if (this.parameter.Equals(ParameterMap.UNKNOWN) || this.target.Equals(TargetMap.UNKNOWN))
				return null;

			string cmd = string.Format("{0}{1}_{2}", this.target.cmd, this.parameter.cmd, this.index);
			return new MessagePackage<Request>()
			{
				Message = new Request(method.cmd, new FormatParam(cmd, FormatMap.STRING.cmd))
			};
		}

		public override MessagePackage<Request> GetCommand(MethodMap method, string value)
		{
			if (this.parameter.Equals(ParameterMap.UNKNOWN) || this.target.Equals(TargetMap.UNKNOWN))
				return null;

			try
			{
				// The value goes out as given, in a StringParam, with no parsing, so unlike the
				// base builder it does not fail on non-numeric text.
				string cmd = string.Format("{0}{1}_{2}", this.target.cmd, this.parameter.cmd, this.index);
				return new MessagePackage<Request>()
				{
					Message = new Request(method.cmd, new StringParam(cmd, value))
				};
			}
			catch
			{
				return null;
			}
		}
	}
}
