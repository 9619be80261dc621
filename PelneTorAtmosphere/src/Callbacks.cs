/*
 * Delegate type for events that carry a BoolEventArgs, such as GroupComponent's active-state
 * updates.
 */
namespace PelneTor.Atmosphere
{
    public delegate void BoolCallback(object sender, BoolEventArgs args);
}
