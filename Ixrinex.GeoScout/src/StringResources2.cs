/// <summary>
///   Provides access to language-dependent UI strings.
/// </summary>
[System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class StringResources2 {
    
    /// <summary>
    /// GetResourceManager creates this on first use, and every getter in the class then shares it.
    /// </summary>
    private static System.Resources.ResourceManager resourceMan;
    
    /// <summary>
    /// Every lookup passes this culture. It stays null until SetResourceCulture is called, and a
    /// null culture makes ResourceManager use the current UI culture.
    /// </summary>
    private static System.Globalization.CultureInfo resourceCulture;
    
    /// <summary>
    /// All lookups are static, so no instance is needed to fetch a string.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
    internal StringResources2() {
    }
    
    /// <summary>
    ///   Gets the cached ResourceManager instance used by this class.
    /// </summary>
    internal static System.Resources.ResourceManager GetResourceManager() {
        // The first call builds a manager over the Ixrinex.GeoScout.Properties.Strings resources
        // in this assembly, and later calls return that same instance.
        if (object.ReferenceEquals(resourceMan, null)) {
            System.Resources.ResourceManager temp = new System.Resources.ResourceManager("Ixrinex.GeoScout.Properties.Strings", typeof(StringResources2).Assembly);
            resourceMan = temp;
        }
        return resourceMan;
    }
    
    /// <summary>
    ///   Gets the locale used by this resource class.
    /// </summary>
    internal static System.Globalization.CultureInfo GetResourceCulture() {
        // Returns null until SetResourceCulture has been called.
        return resourceCulture;
    }
    
    /// <summary>
    ///   Sets the locale used by this resource class.
    /// </summary>
    internal static void SetResourceCulture(System.Globalization.CultureInfo culture) {
        // The change applies from the next getter call, because each getter reads the field when
        // it runs; passing null returns lookups to the current UI culture.
        resourceCulture = culture;
    }
    
    internal static string GetResourceString01() {
        // Each getter finds its resource name at call time through StringResources.LookupString
        // with a fixed integer key, then fetches that name from the shared manager. GetString
        // returns null when the manager has no entry by that name.
        return GetResourceManager().GetString(StringResources.LookupString(-6690732), resourceCulture);
    }
    
    internal static string GetResourceString02() {
        return GetResourceManager().GetString(StringResources.LookupString(-6690760), resourceCulture);
    }
    
    internal static string GetResourceString03() {
        return GetResourceManager().GetString(StringResources.LookupString(-6690771), resourceCulture);
    }
    
    internal static string GetResourceString04() {
        return GetResourceManager().GetString(StringResources.LookupString(-6690799), resourceCulture);
    }
    
    internal static string GetResourceString05() {
        return GetResourceManager().GetString(StringResources.LookupString(-6690305), resourceCulture);
    }
    
    internal static string GetResourceString06() {
        return GetResourceManager().GetString(StringResources.LookupString(-6690340), resourceCulture);
    }
    
    internal static string GetResourceString07() {
        return GetResourceManager().GetString(StringResources.LookupString(-6690374), resourceCulture);
    }
    
    internal static string GetResourceString08() {
        return GetResourceManager().GetString(StringResources.LookupString(-6690393), resourceCulture);
    }
    
    internal static string GetResourceString09() {
        return GetResourceManager().GetString(StringResources.LookupString(-6690418), resourceCulture);
    }
    
    internal static string GetResourceString10() {
        return GetResourceManager().GetString(StringResources.LookupString(-6690449), resourceCulture);
    }
    
    internal static string GetResourceString11() {
        return GetResourceManager().GetString(StringResources.LookupString(-6690480), resourceCulture);
    }
    
    internal static string GetResourceString12() {
        return GetResourceManager().GetString(StringResources.LookupString(-6690494), resourceCulture);
    }
    
    internal static string GetResourceString13() {
        return GetResourceManager().GetString(StringResources.LookupString(-6690519), resourceCulture);
    }
    
    internal static string GetResourceString14() {
        return GetResourceManager().GetString(StringResources.LookupString(-6690543), resourceCulture);
    }
    
    internal static string GetResourceString15() {
        return GetResourceManager().GetString(StringResources.LookupString(-6690557), resourceCulture);
    }
    
    internal static string GetResourceString16() {
        return GetResourceManager().GetString(StringResources.LookupString(-6691084), resourceCulture);
    }
    
    internal static string GetResourceString17() {
        return GetResourceManager().GetString(StringResources.LookupString(-6691109), resourceCulture);
    }
    
    internal static string GetResourceString18() {
        return GetResourceManager().GetString(StringResources.LookupString(-6691136), resourceCulture);
    }
    
    internal static string GetResourceString19() {
        return GetResourceManager().GetString(StringResources.LookupString(-6691160), resourceCulture);
    }
    
    internal static string GetResourceString20() {
        return GetResourceManager().GetString(StringResources.LookupString(-6691169), resourceCulture);
    }
    
    internal static string GetResourceString21() {
        return GetResourceManager().GetString(StringResources.LookupString(-6691198), resourceCulture);
    }
    
    internal static string GetResourceString22() {
        return GetResourceManager().GetString(StringResources.LookupString(-6691221), resourceCulture);
    }
    
    internal static string GetResourceString23() {
        return GetResourceManager().GetString(StringResources.LookupString(-6691248), resourceCulture);
    }
    
    internal static string GetResourceString24() {
        return GetResourceManager().GetString(StringResources.LookupString(-6691265), resourceCulture);
    }
    
    internal static string GetResourceString25() {
        return GetResourceManager().GetString(StringResources.LookupString(-6691290), resourceCulture);
    }
    
    internal static string GetResourceString26() {
        return GetResourceManager().GetString(StringResources.LookupString(-6691316), resourceCulture);
    }
    
    internal static string GetResourceString27() {
        // The result depends on resourceCulture at the moment of the call, so a string fetched
        // before SetResourceCulture keeps the earlier language.
        return GetResourceManager().GetString(StringResources.LookupString(-6690838), resourceCulture);
    }
    
    internal static string GetResourceString28() {
        return GetResourceManager().GetString(StringResources.LookupString(-6690859), resourceCulture);
    }
    
    internal static string GetResourceString29() {
        return GetResourceManager().GetString(StringResources.LookupString(-6690881), resourceCulture);
    }
    
    internal static string GetResourceString30() {
        // Each call does a fresh lookup, and nothing in this class caches the returned strings.
        return GetResourceManager().GetString(StringResources.LookupString(-6690923), resourceCulture);
    }
}
