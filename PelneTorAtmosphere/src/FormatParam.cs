/*
 * A Param with an extra fmt field that names the reply format being asked for.
 * BellScheduleComponent fills fmt with FormatMap.VALUE.cmd or FormatMap.STRING.cmd in its get and
 * subscribe requests.
 */
namespace PelneTor.Atmosphere
{
    public class FormatParam : Param
    {
        public string fmt { get; set; }

        //---------------------------------------------------------------------
        #region Constructors
        public FormatParam()
            : base()
        {
            // The default is an empty string rather than null.
            fmt = string.Empty;
        }
        //---------------------------------------------------------------------
        public FormatParam(string param, string fmt)
            : base(param)
        {
            this.fmt = fmt;
        }
        #endregion
    }
}
