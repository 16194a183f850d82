/*
 * StreamCipher transforms a byte array in place with a keystream from a linear congruential
 * generator, and StringTable uses it to turn stored entries into text. CaptionStrings exposes four
 * resource strings in the same way MessageStrings does, using its own resource base name.
 */
using System.Diagnostics;

internal static class StreamCipher
{
    /// <summary>
    /// key must hold at least three bytes because indexes 0 to 2 are read. The array passed in is
    /// changed in place and returned.
    /// </summary>
    public static byte[] ApplyKeystream(byte[] key, byte[] data)
    {
        byte keyByte = key[1];
        int length = data.Length;
        byte previous = (byte)(length + 11 ^ (int)keyByte + 7);
        uint seed = (key[0] | (uint)key[2] << 8) + (uint)((uint)previous << 3);
        ushort random = 0;
        for (int index = 0; index < length; index++)
        {
            if ((index & 1) == 0)
            {
                // Arithmetic wraps modulo 2^32. Each step gives 16 bits, used as two mask bytes,
                // low byte first, so a new step is taken only on even indexes.
                seed = seed * 214013U + 2531011U;
                random = (ushort)(seed >> 16);
            }
            byte mask = (byte)random;
            random >>= 8;
            byte current = data[index];
            data[index] = (byte)((int)current ^ (int)keyByte ^ ((int)previous + 3) ^ (int)mask);
            // Chaining on the input byte rather than the output byte means each position depends
            // on the stored data before it.
            previous = current;
        }
        return data;
    }
}
[DebuggerNonUserCode]
internal sealed class CaptionStrings
{
    private static global::System.Resources.ResourceManager resourceManager;

    private static global::System.Globalization.CultureInfo resourceCulture;

    internal CaptionStrings() {}

    /// <summary>
    /// Built lazily without locking, the same as in MessageStrings.
    /// </summary>
    internal static global::System.Resources.ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceManager, null))
        {
            global::System.Resources.ResourceManager manager = new global::System.Resources.ResourceManager(StringTable.DecodeString(-2072767524), typeof(CaptionStrings).Assembly);
            resourceManager = manager;
        }
        return resourceManager;
    }
    internal static global::System.Globalization.CultureInfo GetCulture()
    {
        return resourceCulture;
    }
    internal static void SetCulture(global::System.Globalization.CultureInfo culture)
    {
        resourceCulture = culture;
    }
    internal static string GetMessage1()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072767603), resourceCulture);
    }
    internal static string GetMessage2()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072768401), resourceCulture);
    }
    internal static string GetMessage3()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072768442), resourceCulture);
    }
    internal static string GetMessage4()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072768475), resourceCulture);
    }
}
