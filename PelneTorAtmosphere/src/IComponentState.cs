/*
 * A single tracked device parameter that parses incoming text through UpdateState and builds
 * request messages for a given method. The generic form also exposes the typed state.
 */
using ZENLETIX.SimplSharp.Library.Comm.Model;

namespace PelneTor.Atmosphere
{
    public interface IComponentState : IInitialize
    {
        ParameterMap parameter { get; }

        void UpdateState(string value);
        MessagePackage<Request> GetCommand(MethodMap method);
        MessagePackage<Request> GetCommand(MethodMap method, string value);
    }

    public interface IComponentState<T> : IComponentState, IInitialize
    {
        T state { get; }
    }
}
