using System;

namespace PelneTor.Atmosphere {
    /// <summary>
    /// Event argument that carries one value, fixed when the argument is constructed.
    /// </summary>
    public class CustomEventArgs<T> : EventArgs {
        private T m;
        public T payload { get { return m; } private set { m = value; } }

        public CustomEventArgs(T payload) {
            this.payload = payload;
        }
    }
}
