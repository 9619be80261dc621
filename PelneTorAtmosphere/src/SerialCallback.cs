/*
 * Delegate type for events that carry a SerialEventArgs, such as the schedule name updates in
 * BellScheduleComponent.
 */
namespace PelneTor.Atmosphere
{
    public delegate void SerialCallback(object sender, SerialEventArgs args);
}
