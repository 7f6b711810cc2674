using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;

/// <summary>
/// Looks up the user-selection elements by page name and element name; each string pair must match
/// the names in the selection structure, or the lookup finds nothing.
/// </summary>
public static class StructureHelper
{
    /// <summary>
    /// Reads the "Mlfb" child of one entry of the accessories list, as opposed to the page-level
    /// strings below.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString? GetAccessoryMlfbOption(IGraph model, UserSelectionConfiguratorListElement accessoryListElement)
    {
        return UserSelectionStructureHelper.GetChildString(model, accessoryListElement, "Mlfb");
    }


    /// <summary>
    /// The accessories list lives on the "Diagnostics" page, so its entries belong to the
    /// diagnostics selection only.
    /// </summary>
    public static UserSelectionConfiguratorList GetDiagnosticsAccessoriesList(IGraph model)
    {
        return UserSelectionStructureHelper.GetListOnPage(model, "Diagnostics", "AccessoriesList");
    }

    public static UserSelectionConfiguratorOptionalString GetDiagnosticsAnalyzerMlfbOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "AnalyzerMlfb");
    }

    public static UserSelectionConfiguratorOptionalString GetDiagnosticsDeliveryTypeOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "DiagnosticsDeliveryType");
    }

    public static UserSelectionConfiguratorOptionalString GetDiagnosticsEvaluateOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "Evaluate");
    }

    public static UserSelectionConfiguratorOptionalString GetDiagnosticsInfoTextOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "InfoText");
    }

    public static UserSelectionConfiguratorOptionalString GetDiagnosticsLayerOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "Layer");
    }

    public static UserSelectionConfiguratorOptionalString GetDiagnosticsMlfbOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "DiagnosticsMlfb");
    }

    public static UserSelectionConfiguratorOptionalString GetDiagnosticsNodeCountOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "DiagnosticsNodeCount");
    }

    public static UserSelectionConfiguratorOptionalString GetDiagnosticsTapMlfbOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "TapMlfb");
    }

    public static UserSelectionConfiguratorOptionalString GetDiagnosticsUpdateArticlesOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "DiagnosticsUpdateArticles");
    }

    public static UserSelectionConfiguratorOptionalString GetDiagnosticsUpdateOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "DiagnosticsUpdate");
    }


    public static UserSelectionConfiguratorOptionalString GetManagementDeliveryTypeOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Management", "ManagementDeliveryType");
    }

    public static UserSelectionConfiguratorOptionalString GetManagementMlfbOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Management", "ManagementMlfb");
    }

    public static UserSelectionConfiguratorOptionalString GetManagementNodeCountOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Management", "ManagementNodeCount");
    }

    public static UserSelectionConfiguratorOptionalString GetManagementUpdateArticlesOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Management", "ManagementUpdateArticles");
    }

    /// <summary>
    /// The element name here is "ManagementUpgrade", not "ManagementUpdate", unlike its diagnostics
    /// counterpart "DiagnosticsUpdate".
    /// </summary>
    public static UserSelectionConfiguratorOptionalString GetManagementUpdateOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Management", "ManagementUpgrade");
    }

    public static UserSelectionConfiguratorOptionalString GetManagementNetworkOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Management", "ManagementNetworkOption");
    }

    /// <summary>
    /// This is the only element read from the "System" page; all others sit on "Diagnostics" or
    /// "Management".
    /// </summary>
    public static UserSelectionConfiguratorOptionalString GetSystemChooserOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "System", "SystemChooser");
    }

    /// <summary>
    /// Reads from the "Management" page although the name sounds system-wide.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString? GetOperatingSystemInfoOption(IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Management", "OperatingSystemInfo");
    }
}
