// Hidden strings: Brarira's literals were moved into an encrypted resource that this assembly's
// StringTable reads by token, the same scheme as GeoScout's StringTable.DecodeString. That resource and
// its decoder are not part of the program, and none is written here: Get gives the name of the
// entry it is asked for, which stands for the hidden text and is not it.

/// <summary>
/// The string table of this assembly, declared with the called member only.
/// </summary>
internal static class StringTable
{
    internal static string Get(int token)
    {
        return "StringTable.Get(" + token + ")";
    }
}
