namespace ZENLETIX.SimplSharp.Library.Comm.Model
{
    /// <summary>
    /// A message on its way through a queue, with the object that asked for it.
    /// </summary>
    public class MessagePackage<T>
    {
        object _Sender;
        /// <summary>
        /// Gets or sets the object that built the message.
        /// </summary>
        public object Sender
        {
            get
            {
                return _Sender;
            }
            set
            {
                _Sender = value;
            }
        }

        T _Message;
        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        public T Message
        {
            get
            {
                return _Message;
            }
            set
            {
                _Message = value;
            }
        }
    }
}
