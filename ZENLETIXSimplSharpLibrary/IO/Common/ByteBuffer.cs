using System.Collections.Generic;
using System.Text;
using ZENLETIX.SimplSharp.Library.IO.Utilities;

namespace ZENLETIX.SimplSharp.Library.IO.Common
{
    /// <summary>
    /// A growing run of received bytes, for framing messages out of a stream. Positions are byte
    /// positions; text is UTF-8.
    /// </summary>
    public class ByteBuffer
    {
        private List<byte> bytes;

        public ByteBuffer()
        {
            bytes = new List<byte>();
        }

        /// <summary>
        /// Adds the first count bytes of data.
        /// </summary>
        public void Append(byte[] data, int count)
        {
            for (int i = 0; i < count; i++)
                bytes.Add(data[i]);
        }

        public int Length()
        {
            return bytes.Count;
        }

        /// <summary>
        /// The position of the first occurrence of text, or -1 when it is absent.
        /// </summary>
        public int IndexOf(string text)
        {
            byte[] pattern = StringUtil.toByteArray(text);

            for (int start = 0; start + pattern.Length <= bytes.Count; start++)
            {
                int i = 0;
                while (i < pattern.Length && bytes[start + i] == pattern[i])
                    i++;

                if (i == pattern.Length)
                    return start;
            }

            return -1;
        }

        /// <summary>
        /// A copy of the bytes from start up to, not including, end.
        /// </summary>
        public ByteBuffer SubByteBuffer(int start, int end)
        {
            ByteBuffer result = new ByteBuffer();
            result.bytes.AddRange(bytes.GetRange(start, end - start));
            return result;
        }

        /// <summary>
        /// Removes the bytes from start up to, not including, end.
        /// </summary>
        public void Delete(int start, int end)
        {
            bytes.RemoveRange(start, end - start);
        }

        public override string ToString()
        {
            return Encoding.UTF8.GetString(bytes.ToArray());
        }
    }
}
