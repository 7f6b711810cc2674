/*
 * Names of the system configurator's structure elements, one nested struct per page. Unlike the
 * text ids in Constants, these are bare identifiers, because nameof returns only the last name;
 * for example, ManagementPage.ManagementUpgrade is just "ManagementUpgrade". Apart from each Name,
 * every value equals its own constant name; each Name holds the page word instead, such as
 * "System" or "Diagnostics".
 */
namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core
{
    internal struct StructureNames
    {
        /// <summary>
        /// A plain literal, and the only value here not taken from nameof.
        /// </summary>
        public const string RootName = "Root";

        public struct SystemPage
        {
            public const string Name        = nameof(Texts.NetworkManagementAndDiagnostics.System);
            /// <summary>
            /// This nameof refers to the constant itself, so the value is "SystemChooser".
            /// OperatingSystemInfo and InfoText below follow the same pattern instead of naming a
            /// Texts member.
            /// </summary>
            public const string SystemChooser = nameof(SystemChooser);
        }

        public struct ManagementPage
        {
            public const string Name = nameof(Texts.NetworkManagementAndDiagnostics.Management);
            public const string ManagementUpgrade       = nameof(Texts.NetworkManagementAndDiagnostics.Management.ManagementUpgrade);
            public const string ManagementNodeCount     = nameof(Texts.NetworkManagementAndDiagnostics.Management.ManagementNodeCount);
            public const string ManagementDeliveryType  = nameof(Texts.NetworkManagementAndDiagnostics.Management.ManagementDeliveryType);
            public const string ManagementMlfb          = nameof(Texts.NetworkManagementAndDiagnostics.Management.ManagementMlfb);
            public const string ManagementUpdateArticles = nameof(Texts.NetworkManagementAndDiagnostics.Management.ManagementUpdateArticles);
            public const string ManagementNetworkOption = nameof(Texts.NetworkManagementAndDiagnostics.Management.ManagementNetworkOption);
            public const string OperatingSystemInfo = nameof(OperatingSystemInfo);
        }
        
        public struct DiagnosticsPage
        {
            public const string Name        = nameof(Texts.NetworkManagementAndDiagnostics.Diagnostics);
            public const string Layer                   = nameof(Texts.NetworkManagementAndDiagnostics.Diagnostics.Layer);
            public const string Evaluate                = nameof(Texts.NetworkManagementAndDiagnostics.Diagnostics.Evaluate);
            public const string AnalyzerMlfb            = nameof(Texts.NetworkManagementAndDiagnostics.Diagnostics.AnalyzerMlfb);
            public const string TapMlfb                 = nameof(Texts.NetworkManagementAndDiagnostics.Diagnostics.TapMlfb);
            public const string InfoText = nameof(InfoText);
            public const string DiagnosticsMlfb         = nameof(Texts.NetworkManagementAndDiagnostics.Diagnostics.DiagnosticsMlfb);
            public const string DiagnosticsNodeCount    = nameof(Texts.NetworkManagementAndDiagnostics.Diagnostics.DiagnosticsNodeCount);
            public const string DiagnosticsUpdate       = nameof(Texts.NetworkManagementAndDiagnostics.Diagnostics.DiagnosticsUpdate);
            public const string DiagnosticsUpdateArticles = nameof(Texts.NetworkManagementAndDiagnostics.Diagnostics.DiagnosticsUpdateArticles);
            public const string DiagnosticsDeliveryType = nameof(Texts.NetworkManagementAndDiagnostics.Diagnostics.DiagnosticsDeliveryType);
            public const string AccessoriesList         = nameof(Texts.NetworkManagementAndDiagnostics.Diagnostics.AccessoriesList);
        }

        public struct ResultPage
        {
            public const string Name        = nameof(Texts.NetworkManagementAndDiagnostics.Result);
        }

        public struct Accessory
        {
            /// <summary>
            /// nameof(Accessory.Mlfb) names this constant itself, so the value is "Mlfb".
            /// </summary>
            public const string Mlfb          = nameof(Accessory.Mlfb);
        }

    }
}
