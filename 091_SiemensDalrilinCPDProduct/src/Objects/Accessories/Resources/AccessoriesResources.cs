/*
 * Names the CSV association tables embedded in the assembly and reads one of them as a sequence of
 * lines. Each resource path is this class's namespace plus a file name, and ReadResourceFile loads
 * the whole text before splitting it.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Siemens.Dalrilin.CPD.Product.Objects.Accessories.Resources
{
    public static class AccessoriesResources {
    public static string WiringKitAssociationTableResourcePath { get; } = typeof(AccessoriesResources).Namespace + ".WiringKitAssociation.csv";

    public static string MountingKitAssociationTableResourcePath { get; } = typeof(AccessoriesResources).Namespace + ".MountingKitAssociation.csv";

    public static string LinkModulesAndStandaloneSupporTableResourcePath { get; } = typeof(AccessoriesResources).Namespace + ".LinkModulesAndStandaloneSupportAssociation.csv";

    public static string TerminalBlockTableResourcePath { get; } = typeof(AccessoriesResources).Namespace + ".TerminalBlockAssociation.csv";

    public static string BuBarAdapterTableResourcePath { get; } = typeof(AccessoriesResources).Namespace + ".BusBarAdapterAssociation.csv";

    /// <summary>
    /// The stream comes from the assembly that contains AutoAccessoriesCreatorIec. A name with no
    /// matching resource yields a null stream, which the StreamReader constructor rejects with an
    /// exception.
    /// </summary>
    public static IEnumerable<string> ReadResourceFile(string resourcePath) {
        using StreamReader reader = new StreamReader(typeof(AutoAccessoriesCreatorIec).Assembly.GetManifestResourceStream(resourcePath));
        string resource = reader.ReadToEnd();
        // Lines split on any common newline sequence, and empty lines are dropped, so blank rows
        // never reach the parsers.
        return resource.Split(new string[3] { "\r\n", "\r", "\n" }, StringSplitOptions.RemoveEmptyEntries);
    }
}
}
