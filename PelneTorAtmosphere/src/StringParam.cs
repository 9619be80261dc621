/*
 * A Param that carries a string value in str. BellScheduleComponent reads str as the schedule name
 * from replies whose parameter matches BellScheduleName_<n>.
 */
namespace PelneTor.Atmosphere
{
    public class StringParam : Param
    {
        public string str { get; set; }

        //---------------------------------------------------------------------
        #region Constructors
        public StringParam()
            : base()
        {
            // Empty rather than null by default.
            str = string.Empty;
        }
        //---------------------------------------------------------------------
        public StringParam(string param, string str)
            : base(param)
        {
            this.str = str;
        }
        #endregion
    }
}
