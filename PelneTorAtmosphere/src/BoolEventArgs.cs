/*
 * Event arguments that carry a bool; the parameterless form carries false.
 */
namespace PelneTor.Atmosphere {
    public class BoolEventArgs : CustomEventArgs<bool> {
        public BoolEventArgs() : base(false) {
        }

        public BoolEventArgs(bool payload) : base(payload) {
        }
    }
}
