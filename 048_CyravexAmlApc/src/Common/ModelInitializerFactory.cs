/*
 * Reads the AutomationML version from a CAEX file's additional information and picks the matching
 * versioned ModelInitializer. Versions above 1.4.0 map to Unknown, which the V140 initializer also
 * serves.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using Cyravex.Aml.Common.Schema;

namespace Cyravex.Aml.Apc.Common;

public static class ModelInitializerFactory
{
    public static ApcVersion GetApcVersion(CAEXFile document)
    {
        // Only XmlNode[] entries are considered; if there are none at all, ArgumentNullException
        // is thrown.
        var additionalInformation = document.AdditionalInformation?.OfType<XmlNode[]>().ToList();

        if (additionalInformation?.FirstOrDefault() == null)
            throw new ArgumentNullException();

        foreach (var nodeList in additionalInformation)
        {
            // Each array is checked only at its first XmlElement that has attributes; if that
            // element lacks a Version attribute, the next array is tried.
            var version =
                nodeList.FirstOrDefault(x => (x is XmlElement) && x.Attributes is { Count: > 0 });
            if (version?.Attributes?["Version"] != null)
            {
                return Map(version.Attributes["Version"]!.Value);
            }
        }

        throw new InvalidDataException("No AML Version specified");
    }

    /// <summary>
    /// Will return the right ModelInitializer type for the loaded version.
    /// </summary>
    public static IModelInitializer Initialize(CAEXFile document)
    {
        var apcVersion = GetApcVersion(document);

        return apcVersion switch
        {
            ApcVersion.V100 => new Apc.V100.Implementation.ModelInitializer(document),
            ApcVersion.V110 => new Apc.V110.Implementation.ModelInitializer(document),
            ApcVersion.V120 => new Apc.V120.Implementation.ModelInitializer(document),
            ApcVersion.V130 => new Apc.V130.Implementation.ModelInitializer(document),
            ApcVersion.V140 => new Apc.V140.Implementation.ModelInitializer(document),
            ApcVersion.Unknown => new Apc.V140.Implementation.ModelInitializer(document),
            _ => throw new ArgumentOutOfRangeException("version", apcVersion, null)
        };
    }

    private static ApcVersion Map(string versionString)
    {
        // A single number such as "1" does not parse and throws ArgumentException.
        if (!Version.TryParse(versionString, out var amlVersion))
        {
            throw new ArgumentException("couldn't parse AML-Version string");
        }

        // Each bound is inclusive, and a missing build part sorts below zero: "1.3" is above 1.2.0
        // but not above 1.3.0, so it gives V130, "1.3.1" gives V140 and "2.0" gives Unknown.
        if (amlVersion <= new Version("1.0.0"))
            return ApcVersion.V100;
        
        if (amlVersion <= new Version("1.1.0"))
            return ApcVersion.V110;
        
        if (amlVersion <= new Version("1.2.0"))
            return ApcVersion.V120;
        
        if (amlVersion <= new Version("1.3.0"))
            return ApcVersion.V130;
        
        if (amlVersion <= new Version("1.4.0"))
            return ApcVersion.V140;

        return ApcVersion.Unknown;
    }
}
