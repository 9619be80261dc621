/*
 * Event arguments carrying a string, with null by default.
 */
namespace PelneTor.Atmosphere
{
    public class SerialEventArgs : CustomEventArgs<string>
    {
        public SerialEventArgs() : base(null) { }
        public SerialEventArgs(string payload) : base(payload) { }
    }
} 
