/*
 * Wraps a ushort payload in CustomEventArgs. The parameterless form carries 0.
 */
namespace PelneTor.Atmosphere
{
    public class UInt16EventArgs : CustomEventArgs<ushort>
    {
        public UInt16EventArgs()
            : base(0) { }
        //---------------------------------------------------------------------
        public UInt16EventArgs(ushort payload)
            : base(payload) { }
    }
}
