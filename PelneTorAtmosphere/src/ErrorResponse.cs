using Newtonsoft.Json;

namespace PelneTor.Atmosphere
{
	/// <summary>
	/// Reply carrying an "error" member; chosen only when the line lacks a "result" member, so a
	/// line with both becomes a GenericResponse.
	/// </summary>
	public class ErrorResponse : Response
	{
		public Error error { get; set; }

		public ErrorResponse()
		{
			this.error = new Error();
		}
	}

	public class Error
	{
		public int code { get; set; }

		public string message { get; set; }

		/// <summary>
		/// Default Constructor.
		/// </summary>
		public Error()
		{
			// int.MinValue marks a code the reply never supplied.
			this.code = int.MinValue;
			this.message = string.Empty;
		}
	}
}
