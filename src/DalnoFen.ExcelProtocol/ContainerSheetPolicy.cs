/*
 * Maps the three container wire types LIST, SET and MAP to kind strings. It gives one preferred
 * spelling for new sheet names, an ordered list of spellings to try when looking sheets up, and a
 * set accepted when parsing, where the older "lst" still counts as a list.
 */
using System;
namespace DalnoFen.Protocol
{
public static class ContainerSheetPolicy
{
    public static bool IsContainerType(DpWireType wt)
        => wt == DpWireType.LIST ||
           wt == DpWireType.SET  ||
           wt == DpWireType.MAP;

    /// <summary>Preferred kind string for new output: "list" | "set" | "map".</summary>
    public static string GetKindForWireType(DpWireType wt)
    {
        if (wt == DpWireType.LIST) return "list";
        if (wt == DpWireType.SET)  return "set";
        if (wt == DpWireType.MAP)  return "map";
        // Any non-container wire type gives null.
        return null;
    }

    /// <summary>Accepted kind strings for parse; "lst" included for backward compat with legacy files.</summary>
    public static readonly string[] ValidKindsForParsing = { "lst", "list", "set", "map" };

    public static string[] GetKindVariantsForLookup(DpWireType wt)
    {
        // "list" comes before "lst" so lookups try the current spelling first; non-container types
        // get an empty array.
        if (wt == DpWireType.LIST) return new[] { "list", "lst" };
        if (wt == DpWireType.SET)  return new[] { "set" };
        if (wt == DpWireType.MAP)  return new[] { "map" };
        return Array.Empty<string>();
    }

    public static bool IsValidKind(string kind)
    {
        if (string.IsNullOrEmpty(kind)) return false;
        // Trimming and lowercasing make " LIST " valid; null or empty is not.
        string k = kind.Trim().ToLowerInvariant();
        foreach (string v in ValidKindsForParsing)
            if (k == v) return true;
        return false;
    }
}
}
