/*
 * Builds the fixed heartbeat request, a GET of "FirmwareVersion" in string format, wrapped in a
 * new MessagePackage on every call.
 */
namespace PelneTor.Atmosphere
{
	public static class CommandBuilder
	{
		public static ZENLETIX.SimplSharp.Library.Comm.Model.MessagePackage<Request> DoHeartbeat()
		{
			return new ZENLETIX.SimplSharp.Library.Comm.Model.MessagePackage<Request>()
			{
				Message = new Request(MethodMap.GET.cmd, new FormatParam("FirmwareVersion", FormatMap.STRING.cmd))
			};
		}
	}
}
