/*
 * Binds the shared name, level, mute and meter handling to the SOURCE target, adding nothing else.
 */
using Crestron.SimplSharp;

namespace PelneTor.Atmosphere
{
    public class SourceComponent : BaseInputOutputComponent
    {
        #region Constructors

        public SourceComponent() : base(TargetMap.SOURCE, "SourceComponent") { }

        #endregion
    }
}
