/*
 * Destination for diagnostic text. Components send their Debug output through their processor.
 */
namespace PelneTor.Atmosphere
{
    public interface IDebugger
    {
        void Debug(string message);
    }
}
