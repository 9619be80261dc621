using System.Text;

namespace ZENLETIX.SimplSharp.Library.IO.Utilities
{
    public static class StringUtil
    {
        /// <summary>
        /// Encodes as UTF-8, the encoding that ByteBuffer.ToString decodes.
        /// </summary>
        public static byte[] toByteArray(string value)
        {
            return Encoding.UTF8.GetBytes(value);
        }
    }
}
