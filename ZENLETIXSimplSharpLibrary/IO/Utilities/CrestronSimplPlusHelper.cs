namespace ZENLETIX.SimplSharp.Library.IO.Utilities
{
    /// <summary>
    /// SIMPL+ has no bool: digital signals are 1 for true and 0 for false.
    /// </summary>
    public static class CrestronSimplPlusHelper
    {
        public static ushort ToCrestronBool(this bool value)
        {
            return value ? (ushort)1 : (ushort)0;
        }

        /// <summary>
        /// An unknown value (null) gives 0.
        /// </summary>
        public static ushort ToCrestronBool(this bool? value)
        {
            return (value == true) ? (ushort)1 : (ushort)0;
        }

        /// <summary>
        /// Any nonzero value is true.
        /// </summary>
        public static bool FromCrestronBool(this ushort value)
        {
            return value != 0;
        }
    }
}
