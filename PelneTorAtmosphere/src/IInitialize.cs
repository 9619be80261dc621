/*
 * An initialization check plus a Reinitialize hook, shared by components and component states.
 */
namespace PelneTor.Atmosphere
{
    public interface IInitialize
    {
        bool IsInitialized();
        void Reinitialize();
    }
}
