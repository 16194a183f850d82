/*
 * StringTable returns strings stored in an embedded resource stream, each found by an int offset,
 * and caches every result. On the first call it opens the stream and reads a header that gives
 * either one key for all entries or a key length. Each entry is then located by transforming the
 * offset into a position. The entry's bytes go through StreamCipher and, depending on the
 * assembly's public key token, a further XOR. Once 1265 entries are cached, the stream is closed
 * and later calls read the cache without locking.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;

internal static class StringTable
{
    private static global::System.IO.BinaryReader reader;

    private static byte[] fixedKey;

    private static short keyLength;

    private static bool hashMode;

    private static byte[] publicKeyToken;

    private static bool complete;

    /// <summary>
    /// Starts with capacity 1265, the same count at which DecodeString marks the table complete.
    /// </summary>
    private static readonly global::System.Collections.Generic.Dictionary<int, string> cache = new global::System.Collections.Generic.Dictionary<int, string>(1265);

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static string DecodeString(int offset)
    {
        string cached;
        // Once complete is set, lookups skip the lock; an offset not in the cache returns null.
        if (complete)
        {
            cache.TryGetValue(offset, out cached);
            return cached;
        }
        string result;
        global::System.Collections.Generic.Dictionary<int, string> syncRoot;
        // Locking on cache serialises the stream seeks and reads, which share a single reader.
        global::System.Threading.Monitor.Enter(syncRoot = cache);
        try
        {
            if (cache.TryGetValue(offset, out result))
            {
                return result;
            }
            if (reader == null)
            {
                Assembly assembly = Assembly.GetExecutingAssembly();
                hashMode = false;
                reader = new BinaryReader(assembly.GetManifestResourceStream("\u2002\u2009\u2007\u200A\u2009\u2001\u2005\u2008\u2001\u2007\u2004\u2008"));
                // A zero header value means each entry carries its own key; otherwise that many
                // bytes form one key shared by every entry.
                short headerLength = unchecked((short)(reader.ReadInt16() ^ -12950));
                if (headerLength == 0)
                {
                    keyLength = unchecked((short)(reader.ReadInt16() ^ -16609));
                }
                else
                {
                    fixedKey = reader.ReadBytes(headerLength);
                }
                global::System.Reflection.AssemblyName assemblyName = assembly.GetName();
                publicKeyToken = assemblyName.GetPublicKeyToken();
                // An empty token is treated the same as having no token.
                if (publicKeyToken != null && publicKeyToken.Length == 0)
                {
                    publicKeyToken = null;
                }
            }
            int position = offset ^ -2072767901;
            reader.BaseStream.Position = position;
            byte[] key;
            if (fixedKey != null)
            {
                key = fixedKey;
            }
            else
            {
                short length;
                // A key length of -1 means each entry stores its own length before its key bytes.
                if (keyLength == -1)
                {
                    length = unchecked((short)(reader.ReadInt16() ^ 21198 ^ position));
                }
                else
                {
                    length = keyLength;
                }
                if (length == 0)
                {
                    key = null;
                }
                else
                {
                    key = reader.ReadBytes(length);
                }
            }
            int count = reader.ReadInt32() ^ position ^ -564250338;
            // The top bit of the stored count flags single-byte text and is cleared before the
            // count is used as a length.
            bool isSingleByte = (count & int.MinValue) != 0;
            if (isSingleByte)
            {
                count &= int.MaxValue;
            }
            byte[] bytes = StreamCipher.ApplyKeystream(key, reader.ReadBytes(count));
            if ((publicKeyToken != null) != hashMode)
            {
                int index = 0;
                while (index < count)
                {
                    // Cycles through the first eight token bytes, rotating each left by three
                    // bits; for example, 0x81 becomes 0x0C.
                    byte tokenByte = publicKeyToken[index & 7];
                    tokenByte = (byte)(tokenByte << 3 | tokenByte >> 5);
                    bytes[index] = (byte)(bytes[index] ^ tokenByte);
                    index++;
                }
            }
            if (isSingleByte && !hashMode)
            {
                // Single-byte entries map each byte to one char; other entries are read as UTF-16
                // little-endian.
                var chars = new char[count];
                int charIndex = 0;
                while (charIndex < count)
                {
                    chars[charIndex] = (char)bytes[charIndex];
                    charIndex++;
                }
                result = new string(chars);
            }
            else
            {
                result = global::System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length);
            }
            if (hashMode)
            {
                result = (offset + count ^ 936568).ToString("X");
            }
            // Interning makes repeated lookups of the same text return one shared instance.
            result = string.Intern(result);
            cache.Add(offset, result);
            // After the last expected entry is added, the stream and keys are released and the
            // lock-free path takes over.
            if (cache.Count == 1265)
            {
                reader.Close();
                reader = null;
                publicKeyToken = null;
                fixedKey = null;
                complete = true;
            }
            return result;
        }
        finally
        {
            global::System.Threading.Monitor.Exit(syncRoot);
        }
    }
}
