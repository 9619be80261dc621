/*
 * A Param that carries a value in pct as a ushort. The type itself does not limit the range, so
 * any value from 0 to 65535 can be stored.
 */
namespace PelneTor.Atmosphere
{
    public class PercentParam : Param
    {
        public ushort pct { get; set; }

        //---------------------------------------------------------------------
        #region Constructors
        public PercentParam()
            : base()
        {
            // The default is 0.
            pct = 0;
        }
        //---------------------------------------------------------------------
        public PercentParam(string param, ushort pct)
            : base(param)
        {
            this.pct = pct;
        }
        #endregion
    }
}
