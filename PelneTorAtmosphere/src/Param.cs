/*
 * Base of the parameter types used in requests and replies. It holds the parameter name, which
 * components match by substring or by regex, and ToString renders the object as JSON for Debug
 * lines.
 */
using Newtonsoft.Json;

namespace PelneTor.Atmosphere
{
    public class Param
    {
        public string param { get; set; }

        //---------------------------------------------------------------------
        #region Constructors
        public Param()
        {
            // Empty rather than null, so substring checks such as Contains can run on a default
            // instance.
            param = string.Empty;
        }
        //---------------------------------------------------------------------
        public Param(string param)
        {
            this.param = param;
        }
        #endregion

        //---------------------------------------------------------------------
        #region ToString
        public override string ToString()
        {
            // The runtime type is serialized, so a ValueParam shows both param and val.
            return JsonConvert.SerializeObject(this);
        }
        #endregion
    }
}
