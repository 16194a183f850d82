using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

internal static class StringResources {

  #region " Attributes "
  private static BinaryReader reader;
  private static byte[] sharedIv;
  private static short ivLength;
  private static bool textMode;
  private static byte[] publicKeyToken;
  private static bool completed;
  #endregion

  /// <summary>
  /// The capacity equals the total number of strings. When the pool reaches that count, the reader
  /// is released and later lookups skip the lock.
  /// </summary>
  private static readonly Dictionary<int, string> pool = new Dictionary<int, string>(1327);

  [MethodImpl(MethodImplOptions.NoInlining)]
  internal static string LookupString(int token) {
    
    // All strings are loaded, only the pool is used
    if (completed) {
      // Once loading is complete, a token that is not in the pool returns null.
      pool.TryGetValue(token, out var cached);
      return cached;
    }

    lock (pool) {

      // Take the value from the pool if already loaded
      if (pool.TryGetValue(token, out var value))
        // Exit
        return value;

      // Get reference to executing assembly and lazy initialize binary reader
      if (reader == null) {
        // The reader is created only once and kept open across calls until every string has been
        // read.
        var assembly = Assembly.GetExecutingAssembly();

        textMode = false;

        // Open the resource
        reader = new BinaryReader(assembly.GetManifestResourceStream("\u2009\u200A\u2005\u200B\u2009\u2001\u2003\u2003\u2008\u2002"));

        // Read the length of the shared initialization vector
        short length = (short)(reader.ReadInt16() ^ 0x8A4);

        // A zero header means there is no shared IV. The next value gives either a fixed IV length
        // for every entry or -1, meaning each entry stores its own length.
        if (length == 0) {
          ivLength = (short)(reader.ReadInt16() ^ -0x5D14);
        } else {
          // Read the shared initialization vector
          sharedIv = reader.ReadBytes(length);
        }

        // Get assembly name
        var name = assembly.GetName();

        // Read actual public-key token
        publicKeyToken = name.GetPublicKeyToken();
        // An empty token is treated like a missing one, so the key mixing below is skipped for
        // unsigned assemblies.
        if (publicKeyToken != null && publicKeyToken.Length == 0)
          // Treat an empty key as null
          publicKeyToken = null;
      }

      // Offset within the resource from the passed token
      var offset = token ^ -6709511;
      // Each token maps to its own byte offset in the resource, so entries can be read in any
      // order.
      reader.BaseStream.Position = offset;

      byte[] iv;

      // If the IV is shared, use it
      if (sharedIv != null)
        iv = sharedIv;
      else {
        short length;
        if (ivLength == -1) {
          // Decode the IV length
          length = (short)(reader.ReadInt16() ^ -8401 ^ offset);
        } else
          length = ivLength;

        // An entry with a zero IV length is passed to the cipher with a null IV.
        if (length == 0)
          iv = null;
        else
          iv = reader.ReadBytes(length);
      }

      // Decode the length of the data
      var count = (reader.ReadInt32() ^ offset ^ -96746035);

      // The high bit marks data stored with one byte per character
      var narrow = (count & int.MinValue) != 0;
      // The high bit is cleared before count is used as a byte length.
      if (narrow)
        count &= int.MaxValue;

      // Decrypt the data
      var data = PayloadCipher.Decipher(iv, reader.ReadBytes(count));

      // Combine with the public-key token
      if (publicKeyToken != null != textMode) {
        var i = 0;
        for (; i < count; i++) {
          // The token bytes are used in a cycle of eight, with i & 7 selecting the byte. Each byte
          // is rotated left by 3 bits, for example 0x81 becomes 0x0C.
          var key = publicKeyToken[i & 0x7];
          key = (byte)((key << 0x3) | (key >> 0x5));
          data[i] = (byte)((data[i]) ^ key);
        }
      }

      // Build the string either byte per character or with Unicode encoding
      if (narrow && !textMode) {
        var chars = new char[count];
        for (var j = 0; j < count; j++)
          chars[j] = (char)data[j];
        // Narrow data maps each byte directly to a char from 0 to 255 without any encoding.
        value = new string(chars);
      } else
        value = Encoding.Unicode.GetString(data, 0, data.Length);

      if (textMode) {
        // Return a hexadecimal string instead
        value = ((token + count) ^ 936568).ToString("X");
      }

      // Intern the string and save it to the pool
      value = string.Intern(value);
      // Add throws if the token is already present, which cannot happen here because the lookup at
      // the top of the lock has already returned for any token in the pool.
      pool.Add(token, value);

      // The stream stays open until the last distinct string has been read.
      if (pool.Count != 1327)
        return value;

      // All strings are loaded: close the stream and release memory
      reader.Close();
      // Clearing these fields together with setting completed means the lock path is never used
      // again.
      reader = null;
      publicKeyToken = null;
      sharedIv = null;
      completed = true;

      // Exit
      return value;
    }
  }
}
