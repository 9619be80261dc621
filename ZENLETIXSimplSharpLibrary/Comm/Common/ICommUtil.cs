namespace ZENLETIX.SimplSharp.Library.Comm.Common
{
    /// <summary>
    /// The owner of a command queue: the queue calls these back for timing, failures, heartbeats
    /// and trace lines.
    /// </summary>
    public interface ICommUtil
    {
        /// <summary>
        /// No response came within GetResponseTime() ms.
        /// </summary>
        void FailedResponse();

        /// <summary>
        /// Three responses in a row failed.
        /// </summary>
        void Strikeout();

        int GetResponseTime();

        int GetHeartbeatTime();

        void SendHeartbeat();

        void SendTrace(string message);
    }

    /// <summary>
    /// The owner of a queue of T, which sends each message when its turn comes.
    /// </summary>
    public interface ICommUtil<T> : ICommUtil
    {
        void SendMessage(T message);
    }
}
