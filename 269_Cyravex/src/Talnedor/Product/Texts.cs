// Texts: the text-id names that 269's configurators take with nameof (Texts.X.Y gives the id part "Y"); each
// constant holds its own name. The program texts themselves come from the text provider under these ids.
namespace Cyravex.Talnedor.Product;

internal static class Texts
{
    public static class InfeedSettingsPopup
    {
        /// <summary>
        /// nameof takes the identifier as written, so renaming a constant here changes the text id
        /// it stands for, while references to it stay valid.
        /// </summary>
        public const string Block1LInfo = nameof(Block1LInfo);
        public const string Block2LInfo = nameof(Block2LInfo);
        public const string Current1L = nameof(Current1L);
        public const string Current2L = nameof(Current2L);
        public const string Header1L = nameof(Header1L);
        public const string Header2L = nameof(Header2L);
        public const string Infeed2L = nameof(Infeed2L);
        public const string Infeed2LInfo = nameof(Infeed2LInfo);
        public const string Name1L = nameof(Name1L);
        public const string Name2L = nameof(Name2L);
        public const string PrivateConsumption2L = nameof(PrivateConsumption2L);
        /// <summary>
        /// Sum, Sum1L and Sum2L are three separate ids, because nameof takes the whole identifier
        /// and never builds one id from another.
        /// </summary>
        public const string Sum = nameof(Sum);
        public const string Sum1L = nameof(Sum1L);
        public const string Sum2L = nameof(Sum2L);
        public const string Sum2LInfo = nameof(Sum2LInfo);
        public const string TotalSumHeader = nameof(TotalSumHeader);
        public const string TotalSumInfo = nameof(TotalSumInfo);
    }
    public static class Module
    {
        /// <summary>
        /// The underscore is part of the id, since nameof(ET200_AL) yields exactly "ET200_AL".
        /// </summary>
        public const string ET200_AL = nameof(ET200_AL);
    }
    public static class NetworkManagementAndDiagnostics
    {
        public const string CalculationError = nameof(CalculationError);
        public const string CatalogPopupTitle = nameof(CatalogPopupTitle);
        /// <summary>
        /// The nested class names Diagnostics and Management are not ids themselves; only the
        /// constants in System with those names give the ids "Diagnostics" and "Management".
        /// </summary>
        public static class Diagnostics
        {
            public const string AccessoriesList = nameof(AccessoriesList);
            public const string AnalyzerInfoText = nameof(AnalyzerInfoText);
            public const string AnalyzerMlfb = nameof(AnalyzerMlfb);
            public const string Device = nameof(Device);
            public const string DiagnosticsDeliveryType = nameof(DiagnosticsDeliveryType);
            public const string DiagnosticsMlfb = nameof(DiagnosticsMlfb);
            public const string DiagnosticsNodeCount = nameof(DiagnosticsNodeCount);
            public const string DiagnosticsUpdate = nameof(DiagnosticsUpdate);
            public const string DiagnosticsUpdateArticles = nameof(DiagnosticsUpdateArticles);
            public const string Evaluate = nameof(Evaluate);
            public const string Layer = nameof(Layer);
            public const string Network = nameof(Network);
            public const string TapMlfb = nameof(TapMlfb);
            public const string WithEvaluation = nameof(WithEvaluation);
            public const string WithoutEvaluation = nameof(WithoutEvaluation);
        }
        public static class Management
        {
            public const string ManagementDeliveryType = nameof(ManagementDeliveryType);
            public const string ManagementMlfb = nameof(ManagementMlfb);
            public const string ManagementNetworkOption = nameof(ManagementNetworkOption);
            public const string ManagementNodeCount = nameof(ManagementNodeCount);
            public const string ManagementUpdateArticles = nameof(ManagementUpdateArticles);
            public const string ManagementUpgrade = nameof(ManagementUpgrade);
            public const string OperatingSystemInfoContent = nameof(OperatingSystemInfoContent);
            public const string V12V13 = nameof(V12V13);
            public const string V13V14 = nameof(V13V14);
        }
        public const string ProjectName = nameof(ProjectName);
        public const string Result = nameof(Result);
        /// <summary>
        /// A nested class named System hides the System namespace inside
        /// NetworkManagementAndDiagnostics, so code placed here that needs the namespace must write
        /// global::System.
        /// </summary>
        public static class System
        {
            public const string Diagnostics = nameof(Diagnostics);
            public const string Management = nameof(Management);
        }
        public const string WaitingContent = nameof(WaitingContent);
        public const string WaitingTitle = nameof(WaitingTitle);
    }
    /// <summary>
    /// This constant sits directly in Texts rather than in a group, and its id is still only its
    /// own name.
    /// </summary>
    public const string SinumerikDeleteControlPanelWarning = nameof(SinumerikDeleteControlPanelWarning);
}
