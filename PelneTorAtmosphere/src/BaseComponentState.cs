/*
 * Holds one addressable device value (a target, an optional parameter and an index) together with
 * the last value seen for it, and turns that address into JSON-RPC requests. Subclasses fix the
 * value type, parse incoming text in UpdateState and may replace the request builders. State
 * starts at default(T), so for the nullable and string types used here IsInitialized reads false
 * until the first update stores a value.
 */
using ZENLETIX.SimplSharp.Library.Comm.Model;
using System;

namespace PelneTor.Atmosphere
{
	/// <summary>
	/// Base component state class to handle basic state functionality.
	/// </summary>
	public abstract class BaseComponentState<T> : IComponentState<T>
	{
		public ParameterMap parameter { get; protected set; }

		public TargetMap target { get; protected set; }

		public ushort index { get; protected set; }

		public T state { get; protected set; }

		public BaseComponentState(ParameterMap parameter, TargetMap target, ushort index)
		{
			this.parameter = parameter;
			this.target = target;
			this.index = index;

			this.state = default(T);
		}

		public BaseComponentState(TargetMap target, ushort index)
		{
			this.parameter = ParameterMap.UNKNOWN;
			this.target = target;
			this.index = index;

			this.state = default(T);
		}

		ParameterMap IComponentState.parameter
		{
			get { return this.parameter; }
		}

		/// <summary>
		/// Builds a value-format request. The name is target.cmd, then parameter.cmd when the
		/// parameter is known, then an underscore and the index; for example, parameter GAIN with
		/// index 3 gives a name ending in "Gain_3". Returns null when the target is UNKNOWN.
		/// </summary>
		public virtual MessagePackage<Request> GetCommand(MethodMap method)
		{
			if (this.parameter.Equals(ParameterMap.UNKNOWN))
			{
				if (this.target.Equals(TargetMap.UNKNOWN))
					return null;

				string cmd = string.Format("{0}_{1}", this.target.cmd, this.index);
				return new MessagePackage<Request>()
				{
					Message = new Request(method.cmd, new FormatParam(cmd, FormatMap.VALUE.cmd))
				};
			}
			else
			{
				if (this.target.Equals(TargetMap.UNKNOWN))
					return null;

				string cmd = string.Format("{0}{1}_{2}", this.target.cmd, this.parameter.cmd, this.index);
				return new MessagePackage<Request>()
				{
					Message = new Request(method.cmd, new FormatParam(cmd, FormatMap.VALUE.cmd))
				};
			}
		}

		public virtual MessagePackage<Request> GetCommand(MethodMap method, string value)
		{
			if (this.parameter.Equals(ParameterMap.UNKNOWN))
			{
				if (this.target.Equals(TargetMap.UNKNOWN))
					return null;

				try
				{
					string cmd = string.Format("{0}_{1}", this.target.cmd, this.index);
					// A non-numeric, null or out-of-range value such as "40000" throws here, and
					// the catch turns it into a null result.
					short val = short.Parse(value);
					return new MessagePackage<Request>()
					{
						Message = new Request(method.cmd, new ValueParam(cmd, val))
					};
				}
				catch
				{
					return null;
				}
			}
			else
			{
				if (this.target.Equals(TargetMap.UNKNOWN))
					return null;

				try
				{
					string cmd = string.Format("{0}{1}_{2}", this.target.cmd, this.parameter.cmd, this.index);
					short val = short.Parse(value);
					return new MessagePackage<Request>()
					{
						Message = new Request(method.cmd, new ValueParam(cmd, val))
					};
				}
				catch
				{
					return null;
				}
			}
		}

		public abstract void UpdateState(string value);

		public bool IsInitialized()
		{
			return (this.state != null);
		}

		public void Reinitialize()
		{
			this.state = default(T);
		}
	}
}
