/*
 * Event arguments that carry one typed payload, fixed at construction because the setter is
 * private.
 */
using System;

namespace PelneTor.Atmosphere {
    public class CustomEventArgs<T> : EventArgs {
        public T payload { get; private set; }

        public CustomEventArgs(T payload) {
            this.payload = payload;
        }
    }
}
