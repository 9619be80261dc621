/*
 * A Param that carries a signed 16-bit value in val. Components convert val to ushort or to text
 * when they read it.
 */
using System;

namespace PelneTor.Atmosphere
{
    public class ValueParam : Param
    {
        public short val { get; set; }

        //---------------------------------------------------------------------
        #region Constructors
        public ValueParam()
            : base()
        {
            // The default is Int16.MinValue (-32768), so a default instance does not read as 0.
            val = Int16.MinValue;
        }
        //---------------------------------------------------------------------
        public ValueParam(string param, short val)
            : base(param)
        {
            this.val = val;
        }
        #endregion
    }
}
