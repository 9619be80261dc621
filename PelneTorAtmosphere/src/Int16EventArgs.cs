/*
 * Event arguments carrying a signed 16-bit value, with 0 by default.
 */
namespace PelneTor.Atmosphere
{
    public class Int16EventArgs : CustomEventArgs<short>
    {
        public Int16EventArgs() : base(0) { }
        public Int16EventArgs(short payload) : base(payload) { }
    }
} 
