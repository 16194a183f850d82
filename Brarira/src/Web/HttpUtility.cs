/*
 * Percent-encodes text byte by byte over its UTF-8 form and decodes HTML character references.
 */
using System.IO;
using System.Text;

namespace Brarira.Web
{
    public static class HttpUtility
    {
        public static string UrlEncode(string strSrc)
        {
            char[] hexDigits = "0123456789ABCDEF".ToCharArray();
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] bytes = encoding.GetBytes(strSrc);
            MemoryStream output = new MemoryStream();
            int length = bytes.Length;
            for (int i = 0; i < length; i++)
            {
                char ch = (char)bytes[i];
                // Only digits, letters, '-', '.' and '_' pass through unchanged. Every other byte
                // is escaped, including space and bytes above 0x7F, so "a b" becomes "a%20b" and
                // "é" (UTF-8 C3 A9) becomes "%C3%A9".
                if ((((ch == ' ') || (ch < '0')) && ((ch != '-') && (ch != '.'))) || (((ch < 'A') && (ch > '9')) || (((ch > 'Z') && (ch < 'a')) && (ch != '_') || (ch > 'z'))))
                {
                    output.WriteByte((byte)'%');
                    // The high nibble gives the first hex digit and the low nibble the second:
                    // 0xC3 >> 4 is 12, giving 'C', and 0xC3 & 0xF is 3.
                    int nibble = ch >> 4;
                    output.WriteByte((byte)hexDigits[nibble]);
                    nibble = ch & '\x000f';
                    output.WriteByte((byte)hexDigits[nibble]);
                }
                else
                {
                    output.WriteByte((byte)ch);
                }
            }
            // Every byte written is below 0x80, so ASCII decoding yields the same characters.
            return new ASCIIEncoding().GetString(output.ToArray(), 0, output.ToArray().Length);
        }

        /// <summary>
        /// Replaces HTML character references (&amp;amp;, &amp;#39;, ...) with the characters they stand for.
        /// </summary>
        public static string HtmlDecode(string s)
        {
            return System.Net.WebUtility.HtmlDecode(s);
        }
    }
}
