/*
 * Same request with an added id member that every constructor sets to 1; the meter query in
 * SignedAnalogComponentState is built from this type.
 */
using Newtonsoft.Json;

namespace PelneTor.Atmosphere
{
	public class RequestWithId : Request
	{
		public ushort id { get; set; }

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public RequestWithId() : base()
		{
			this.id = 1;
		}

		public RequestWithId(string method, Param @params) : base(method, @params)
		{
			this.id = 1;
		}

		public RequestWithId(string msg) : base(msg)
		{
			this.id = 1;
		}
	}
}
