using Newtonsoft.Json;

namespace PelneTor.Atmosphere
{
	/// <summary>
	/// Reply carrying a "result" member; the TCP reader picks this type for any line that has that
	/// member.
	/// </summary>
	public class GenericResponse : Response
	{
		public string result { get; set; }

		public ushort id { get; set; }

		/// <summary>
		/// Default Constructor
		/// </summary>
		public GenericResponse()
		{
			this.result = string.Empty;
			this.id = 0;
		}
	}
}
