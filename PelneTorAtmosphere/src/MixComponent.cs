/*
 * Input and output component bound to TargetMap.MIX, with all of its behaviour inherited from
 * BaseInputOutputComponent.
 */
namespace PelneTor.Atmosphere
{
    public class MixComponent : BaseInputOutputComponent
    {
        #region Constructors
        public MixComponent()
            : base(TargetMap.MIX, "MixComponent")
        {
        }
        #endregion
    }
}
