/*
 * JSON-RPC 2.0 request body, serialized by Json.NET from its public properties unless a raw
 * message text was supplied.
 */
using Newtonsoft.Json;

namespace PelneTor.Atmosphere
{
	public class Request
	{
		private string msg;

		public string jsonrpc { get; set; }

		public string method { get; set; }

		public Param @params { get; set; }

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public Request()
		{
			this.jsonrpc = "2.0";
			this.method = string.Empty;
			this.@params = null;

			this.msg = null;
		}

		public Request(string method, Param @params)
		{
			this.jsonrpc = "2.0";
			this.method = method;
			this.@params = @params;

			this.msg = null;
		}

		/// <summary>
		/// Raw form: ToString sends msg verbatim, while jsonrpc, method and params stay unset.
		/// </summary>
		public Request(string msg)
		{
			this.msg = msg;
		}

		public override string ToString()
		{
			return string.IsNullOrEmpty(this.msg) ? JsonConvert.SerializeObject(this) : this.msg;
		}
	}
}
