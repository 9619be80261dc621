/*
 * Tracks an on/off device value as a nullable bool and raises OnComponentStateUpdate only when it
 * changes.
 */
using ZENLETIX.SimplSharp.Library.Comm.Model;

namespace PelneTor.Atmosphere
{
	public class DigitalComponentState : BaseComponentState<bool?>
	{
		public event BoolCallback OnComponentStateUpdate;

		public DigitalComponentState(ParameterMap parameter, TargetMap target, ushort index)
			: base(parameter, target, index)
		{

		}

		public DigitalComponentState(TargetMap target, ushort index)
			: base(target, index)
		{

		}

		public override void UpdateState(string value)
		{
			try
			{
				// Only the exact text "1" counts as on, so "0", "true", empty or null all read as
				// off. Because state starts null, the first reply always counts as a change.
				bool tmpState = (value == "1");

				if (!tmpState.Equals(this.state))
				{
					this.state = tmpState;

					if (this.OnComponentStateUpdate != null)
						OnComponentStateUpdate(this, new BoolEventArgs(tmpState));
				}
			}
			catch { }
		}
	}
}
