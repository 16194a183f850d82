/*
 * MessageStrings exposes numbered strings from one resource base name, and each getter looks up a
 * key taken from StringTable. It uses a ResourceManager that is created on first use. The shown
 * data classes pass several of these strings to SQLCommand as command text. SetCulture changes the
 * culture for all later lookups. While the culture is null, ResourceManager falls back to the
 * current UI culture.
 */
using System.Diagnostics;

[DebuggerNonUserCode]
internal sealed class MessageStrings
{
    /// <summary>
    /// Created lazily by GetResourceManager and then shared by every getter.
    /// </summary>
    private static global::System.Resources.ResourceManager resourceManager;

    /// <summary>
    /// Null until SetCulture is called.
    /// </summary>
    private static global::System.Globalization.CultureInfo resourceCulture;

    internal MessageStrings() {}

    /// <summary>
    /// Creates the manager on the first call without locking, so two threads arriving together may
    /// each build one, and the last assignment is kept.
    /// </summary>
    internal static global::System.Resources.ResourceManager GetResourceManager()
    {
        if (object.ReferenceEquals(resourceManager, null))
        {
            global::System.Resources.ResourceManager manager = new global::System.Resources.ResourceManager(StringTable.DecodeString(-2072771121), typeof(MessageStrings).Assembly);
            resourceManager = manager;
        }
        return resourceManager;
    }
    internal static global::System.Globalization.CultureInfo GetCulture()
    {
        return resourceCulture;
    }
    /// <summary>
    /// Affects only lookups made after the call; strings already fetched are unchanged.
    /// </summary>
    internal static void SetCulture(global::System.Globalization.CultureInfo culture)
    {
        resourceCulture = culture;
    }
    /// <summary>
    /// Every getter in this class follows one pattern: decode the key, then look it up with
    /// resourceCulture. If the key is missing from the resources, ResourceManager.GetString returns
    /// null.
    /// </summary>
    internal static string GetMessage1()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072771137), resourceCulture);
    }
    /// <summary>
    /// Attribute.Delete runs this as its command text.
    /// </summary>
    internal static string GetMessage2()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072771178), resourceCulture);
    }
    internal static string GetMessage3()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769944), resourceCulture);
    }
    internal static string GetMessage4()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769922), resourceCulture);
    }
    internal static string GetMessage5()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769957), resourceCulture);
    }
    internal static string GetMessage6()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769999), resourceCulture);
    }
    internal static string GetMessage7()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770044), resourceCulture);
    }
    internal static string GetMessage8()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769818), resourceCulture);
    }
    internal static string GetMessage9()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769800), resourceCulture);
    }
    internal static string GetMessage10()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769833), resourceCulture);
    }
    /// <summary>
    /// Used by both single-record Attribute constructors, which differ only in which of the two
    /// parameters is DBNull.
    /// </summary>
    internal static string GetMessage11()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769878), resourceCulture);
    }
    /// <summary>
    /// Attribute.GetAttributes runs this and reads every returned row.
    /// </summary>
    internal static string GetMessage12()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769857), resourceCulture);
    }
    internal static string GetMessage13()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769901), resourceCulture);
    }
    internal static string GetMessage14()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769892), resourceCulture);
    }
    internal static string GetMessage15()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769676), resourceCulture);
    }
    internal static string GetMessage16()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769709), resourceCulture);
    }
    internal static string GetMessage17()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769750), resourceCulture);
    }
    internal static string GetMessage18()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769789), resourceCulture);
    }
    internal static string GetMessage19()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769775), resourceCulture);
    }
    internal static string GetMessage20()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769562), resourceCulture);
    }
    internal static string GetMessage21()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769546), resourceCulture);
    }
    internal static string GetMessage22()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769585), resourceCulture);
    }
    internal static string GetMessage23()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769629), resourceCulture);
    }
    internal static string GetMessage24()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769612), resourceCulture);
    }
    internal static string GetMessage25()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769647), resourceCulture);
    }
    internal static string GetMessage26()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770451), resourceCulture);
    }
    internal static string GetMessage27()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770493), resourceCulture);
    }
    internal static string GetMessage28()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770480), resourceCulture);
    }
    internal static string GetMessage29()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770518), resourceCulture);
    }
    internal static string GetMessage30()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770557), resourceCulture);
    }
    internal static string GetMessage31()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770537), resourceCulture);
    }
    internal static string GetMessage32()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770331), resourceCulture);
    }
    /// <summary>
    /// Attribute.Save runs this when _id is -1, without an id parameter.
    /// </summary>
    internal static string GetMessage33()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770310), resourceCulture);
    }
    internal static string GetMessage34()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770356), resourceCulture);
    }
    internal static string GetMessage35()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770398), resourceCulture);
    }
    internal static string GetMessage36()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770369), resourceCulture);
    }
    internal static string GetMessage37()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770411), resourceCulture);
    }
    internal static string GetMessage38()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770200), resourceCulture);
    }
    internal static string GetMessage39()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770230), resourceCulture);
    }
    internal static string GetMessage40()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770212), resourceCulture);
    }
    internal static string GetMessage41()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770245), resourceCulture);
    }
    internal static string GetMessage42()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770290), resourceCulture);
    }
    /// <summary>
    /// Attribute.Save runs this when _id is set, adding the id parameter first.
    /// </summary>
    internal static string GetMessage43()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770071), resourceCulture);
    }
    internal static string GetMessage44()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770109), resourceCulture);
    }
    internal static string GetMessage45()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770095), resourceCulture);
    }
    internal static string GetMessage46()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770130), resourceCulture);
    }
    internal static string GetMessage47()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770172), resourceCulture);
    }
    internal static string GetMessage48()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072770145), resourceCulture);
    }
    internal static string GetMessage49()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072768907), resourceCulture);
    }
    internal static string GetMessage50()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072768937), resourceCulture);
    }
    internal static string GetMessage51()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072768983), resourceCulture);
    }
    internal static string GetMessage52()
    {
        return GetResourceManager().GetString(StringTable.DecodeString(-2072769024), resourceCulture);
    }
}
