/*
 * Delegate type for events that carry a ushort payload, used for the initialized, index, active
 * and analog state events.
 */
namespace PelneTor.Atmosphere
{
    public delegate void UInt16Callback(object sender, UInt16EventArgs args);
}
