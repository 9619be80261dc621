/*
 * Delegate type for events that carry a signed 16-bit payload in Int16EventArgs.
 */
namespace PelneTor.Atmosphere
{
    public delegate void Int16Callback(object sender, Int16EventArgs args);
}
