/*
 * Maps the names found in "$type" properties to the concrete feature-flag expression and condition
 * types that may be created during deserialization. IEvaluateableConverter passes each name to
 * GetTypeByName, and a null result makes it skip that value. Both tables are public static mutable
 * fields, so any runtime change to them affects every later lookup in the process.
 */
using System;
using System.Collections.Generic;

using Cyravex.SelectionTool.Platform.FeatureFlags.Conditions;

namespace Cyravex.SelectionTool.Platform.FeatureFlags.Serialization;

using Expressions;

public static class FeatureSerializationTypeProvider
{
    /// <summary>
    /// Returns null for names not in KnownTypes and for names on Blocklist, and otherwise the
    /// mapped type. Lookups are exact and case-sensitive, so "and" finds nothing. A null name makes
    /// Dictionary.ContainsKey throw ArgumentNullException.
    /// </summary>
    public static Type GetTypeByName(string typeName)
    {
        if (KnownTypes.ContainsKey(typeName))
        {
            // Blocklist takes precedence over KnownTypes: a name present in both yields null.
            if (Blocklist.Contains(typeName))
            {
                return null;
            }

            return KnownTypes[typeName];
        }

        return null;
    }

    /// <summary>
    /// Three key styles resolve to the same types. Short names such as "And" are one style. Full
    /// names with the "Platform" assembly, matching the "FullName, AssemblyName" text the Write
    /// methods emit, are another. Older names such as "Region" and RegionCondition are the third,
    /// and both map to MallRegionCondition. The edition and interface-type conditions are reachable
    /// only through their full names. Keys must be unique, or the collection initializer throws
    /// when the class is first used.
    /// </summary>
    public static Dictionary<string, Type> KnownTypes = new()
        {
            // DTO artifacts
            { "And", typeof(AndExpression) },
            { "Not", typeof(NotExpression) },
            { "Or", typeof(OrExpression) },
            { "AssemblyVersion", typeof(AssemblyVersionCondition) },
            { "Date", typeof(DateCondition) },
            { "Development", typeof(DevelopmentCondition) },
            { "IsConfigValueTrue", typeof(IsConfigValueTrueCondition) },
            { "IsInDebug", typeof(IsInDebugCondition) },
            { "IsLoggedIn", typeof(IsLoggedInCondition) },
            { "IsTstCloud", typeof(IsTstCloudCondition) },
            { "MallRegion", typeof(MallRegionCondition) },
            { "BrowserLanguage", typeof(BrowserLanguageCondition) },
            { "User", typeof(UserCondition) },
            { "Mlfb", typeof(MlfbCondition) },
            { "DeviceType", typeof(DeviceTypeCondition) },

            // Namespace variants
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Conditions.IsEditionCondition, Platform", typeof(IsEditionCondition) },
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Conditions.EditionNameCondition, Platform", typeof(EditionNameCondition) },
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Conditions.InterfaceTypeCondition, Platform", typeof(InterfaceTypeCondition) },

            { "Cyravex.SelectionTool.Platform.FeatureFlags.Expressions.AndExpression, Platform", typeof(AndExpression) },
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Expressions.NotExpression, Platform", typeof(NotExpression) },
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Expressions.OrExpression, Platform", typeof(OrExpression) },
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Conditions.AssemblyVersionCondition, Platform", typeof(AssemblyVersionCondition) },
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Conditions.DateCondition, Platform", typeof(DateCondition) },
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Conditions.DevelopmentCondition, Platform", typeof(DevelopmentCondition) },
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Conditions.IsConfigValueTrueCondition, Platform", typeof(IsConfigValueTrueCondition) },
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Conditions.IsInDebugCondition, Platform", typeof(IsInDebugCondition) },
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Conditions.IsLoggedInCondition, Platform", typeof(IsLoggedInCondition) },
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Conditions.IsTstCloudCondition, Platform", typeof(IsTstCloudCondition) },
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Conditions.MallRegionCondition, Platform", typeof(MallRegionCondition) },
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Conditions.BrowserLanguageCondition, Platform", typeof(BrowserLanguageCondition) },
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Conditions.UserCondition, Platform", typeof(UserCondition) },
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Conditions.MlfbCondition, Platform", typeof(MlfbCondition) },
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Conditions.DeviceTypeCondition, Platform", typeof(DeviceTypeCondition) },

            // Deprecated names. Should not be needed in newer configurations.
            { "Region", typeof(MallRegionCondition) },
            { "Cyravex.SelectionTool.Platform.FeatureFlags.Conditions.RegionCondition, Platform", typeof(MallRegionCondition) },
        };

    /// <summary>
    /// Names listed here are refused by GetTypeByName even when mapped, and the comparison is exact
    /// string equality.
    /// </summary>
    public static List<string> Blocklist = new()
    {
        "System.Windows.Data.ObjectDataProvider, PresentationFramework"
    };
}
