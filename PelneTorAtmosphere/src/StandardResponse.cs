/*
 * Reply with a method name and a list of key/value parameter maps; both start non-null, so an
 * absent member reads as empty.
 */
using System.Collections.Generic;

namespace PelneTor.Atmosphere
{
	public class StandardResponse : Response
	{
		public string method { get; set; }

		public List<Dictionary<string, object>> @params { get; set; }

		/// <summary>
		/// Default Constructor
		/// </summary>
		public StandardResponse()
		{
			this.method = string.Empty;
			this.@params = new List<Dictionary<string, object>>();
		}
	}
}
