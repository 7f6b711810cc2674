/*
 * Holds the fixed text identifiers the configurator works with: system types, diagnostics layers,
 * evaluation choices, upgrade choices and version types. The order of SystemTypes matters, because
 * ResultCalculator compares the system chooser value against the first and last entries to decide
 * which articles to add.
 */
using System.Collections.Generic;
using Cyravex.Shared.Units;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core
{
    internal struct ConstantLists
    {
        /// <summary>
        /// The first entry is Management and the last is Diagnostics, and ResultCalculator relies
        /// on First() and Last(). Reordering these entries swaps which branch adds articles.
        /// </summary>
        public static readonly IEnumerable<string> SystemTypes = new[]
        {
            "NetworkManagementAndDiagnostics.System.Management",
            "NetworkManagementAndDiagnostics.System.Diagnostics"
        };

        public static readonly IEnumerable<string> DiagnosticsLayers = new[]
        {
            "NetworkManagementAndDiagnostics.Diagnostics.Device",
            "NetworkManagementAndDiagnostics.Diagnostics.Network"
        };

        public static readonly IEnumerable<string> EvaluateOptions = new[]
        {
            "NetworkManagementAndDiagnostics.Diagnostics.WithoutEvaluation",
            "NetworkManagementAndDiagnostics.Diagnostics.WithEvaluation"
        };

        public static readonly IEnumerable<string> UpgradeOptions = new[]
        {
            "NetworkManagementAndDiagnostics.Management.V12V13",
            "NetworkManagementAndDiagnostics.Management.V13V14"
        };

        /// <summary>
        /// The keys are the same strings as the UpgradeOptions entries, and each maps to its target
        /// version, for example V12V13 to "V13".
        /// </summary>
        public static Dictionary<string, string> UpgradeTypeTextIdToPropertyValue = new()
        {
            { "NetworkManagementAndDiagnostics.Management.V12V13", "V13" },
            { "NetworkManagementAndDiagnostics.Management.V13V14", "V14" },
        };

        /// <summary>
        /// Sorting in ascending order puts Update (0) before FullVersion (1).
        /// </summary>
        public static readonly IReadOnlyDictionary<string, VersionTypeInfo> VersionTypes = new Dictionary<string, VersionTypeInfo>
        {
            { "FullVersion", new VersionTypeInfo(1, "FullVersion") },
            { "Update", new VersionTypeInfo(0, "Update") }
        };

        public class VersionTypeInfo
        {
            public VersionTypeInfo(int sorting, string textIdPostfix)
            {
                Sorting       = sorting;
                // The postfix "FullVersion" gives the text id
                // "NetworkManagementAndDiagnostics.VersionTypes.FullVersion". The property value
                // keeps only the bare postfix, as a string-unit value.
                TextId        = "NetworkManagementAndDiagnostics.VersionTypes." + textIdPostfix;
                PropertyValue = textIdPostfix.As(Unit.String);
            }

            public ValueWithUnit PropertyValue { get; }

            public int Sorting { get; }

            public string TextId { get; }
        }
    }
}
