using System;
using System.Text;

namespace Utils
{
    public class Utils
    {
        /// <summary>
        /// Expands packed BCD: each byte gives two ASCII characters, high nibble first, and a
        /// nibble above 9 is written as its upper-case hex letter. {0x45, 0x80, 0x1F} gives
        /// "45801F".
        /// </summary>
        public static byte[] CompressedBytesToBytes(byte[] buff)
        {
            return Encoding.ASCII.GetBytes(Convert.ToHexString(buff));
        }
    }
}
