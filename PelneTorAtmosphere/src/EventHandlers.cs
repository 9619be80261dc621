/*
 * Generic delegate for events whose arguments wrap a typed payload in CustomEventArgs<T>.
 */
namespace PelneTor.Atmosphere
{
    public delegate void CustomEventHandler<T>(object sender, CustomEventArgs<T> args);
}
