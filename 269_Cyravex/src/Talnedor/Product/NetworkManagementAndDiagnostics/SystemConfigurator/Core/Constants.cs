/*
 * Text ids and fixed strings for the system configurator. Ids are composed at compile time from
 * nameof and joined with dots; for example, Calculationerrortextid is
 * "NetworkManagementAndDiagnostics.CalculationError". TextIdPrefix has no trailing dot, so the
 * top-level ids add "." themselves, while the page prefixes below end in a dot and members are
 * appended directly.
 */
namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core
{
    internal struct Constants
    {
        /// <summary>
        /// Every text id in this struct starts with this value, though the page prefixes repeat the
        /// nameof instead of referring to it.
        /// </summary>
        public const string TextIdPrefix = nameof(Texts.NetworkManagementAndDiagnostics);

        public const string Calculationerrortextid = Constants.TextIdPrefix + "." + nameof(Texts.NetworkManagementAndDiagnostics.CalculationError);

        public const string IconPath = @"/Graphics/NetworkManagementAndDiagnostics_r12.ico";
        public const string DefaultProjectNameId = TextIdPrefix + "." + nameof(Texts.NetworkManagementAndDiagnostics.ProjectName);
        public const string WaitingContentTextId = TextIdPrefix + "." + nameof(Texts.NetworkManagementAndDiagnostics.WaitingContent);
        public const string WaitingTitleTextId   = TextIdPrefix + "." + nameof(Texts.NetworkManagementAndDiagnostics.WaitingTitle);
        public const string CatalogPopupTitle = TextIdPrefix + "." + nameof(Texts.NetworkManagementAndDiagnostics.CatalogPopupTitle);

        public struct GlobalConstants
        {
            public struct NetworkOptions
            {
                /// <summary>
                /// Plain literals, not text ids; each value equals its constant name, as in
                /// VersionTypes too.
                /// </summary>
                public const string NMS = "NMS";
                public const string INS = "INS";
            }

            public struct VersionTypes
            {
                public const string Update      = "Update";
                public const string FullVersion = "FullVersion";
            }
        }

        public struct DiagnosticsPage
        {
            /// <summary>
            /// An interpolated constant that ends with a dot, so Device becomes
            /// "NetworkManagementAndDiagnostics.Diagnostics.Device".
            /// </summary>
            private const string DiagnosticsPrefix = $"{nameof(Texts.NetworkManagementAndDiagnostics)}.{nameof(Texts.NetworkManagementAndDiagnostics.Diagnostics)}.";

            public const string Device              = DiagnosticsPrefix + nameof(Texts.NetworkManagementAndDiagnostics.Diagnostics.Device);
            public const string Network             = DiagnosticsPrefix + nameof(Texts.NetworkManagementAndDiagnostics.Diagnostics.Network);
            public const string WithoutEvaluation   = DiagnosticsPrefix + nameof(Texts.NetworkManagementAndDiagnostics.Diagnostics.WithoutEvaluation);
            public const string WithEvaluation      = DiagnosticsPrefix + nameof(Texts.NetworkManagementAndDiagnostics.Diagnostics.WithEvaluation);
            /// <summary>
            /// The name InfoTextId differs from its member, AnalyzerInfoText, so the id ends in
            /// ".AnalyzerInfoText".
            /// </summary>
            public const string InfoTextId = DiagnosticsPrefix + nameof(Texts.NetworkManagementAndDiagnostics.Diagnostics.AnalyzerInfoText);
        }

        public struct ManagementPage
        {
            /// <summary>
            /// Follows the same pattern as DiagnosticsPrefix; V12V13 becomes
            /// "NetworkManagementAndDiagnostics.Management.V12V13".
            /// </summary>
            private const string ManagementPrefix = $"{nameof(Texts.NetworkManagementAndDiagnostics)}.{nameof(Texts.NetworkManagementAndDiagnostics.Management)}.";

            public const string V12V13 = ManagementPrefix + nameof(Texts.NetworkManagementAndDiagnostics.Management.V12V13);
            public const string V13V14 = ManagementPrefix + nameof(Texts.NetworkManagementAndDiagnostics.Management.V13V14);
            public const string OperatingSystemInfoContent = ManagementPrefix + nameof(Texts.NetworkManagementAndDiagnostics.Management.OperatingSystemInfoContent);

        }

        public struct SystemPage
        {
            /// <summary>
            /// Its two ids end in ".System.Management" and ".System.Diagnostics", because the
            /// members of System reuse the page names.
            /// </summary>
            private const string SystemPrefix = $"{nameof(Texts.NetworkManagementAndDiagnostics)}.{nameof(Texts.NetworkManagementAndDiagnostics.System)}.";

            public const string Management          = SystemPrefix + nameof(Texts.NetworkManagementAndDiagnostics.System.Management);
            public const string Diagnostics         = SystemPrefix + nameof(Texts.NetworkManagementAndDiagnostics.System.Diagnostics);
        }
    }
}
