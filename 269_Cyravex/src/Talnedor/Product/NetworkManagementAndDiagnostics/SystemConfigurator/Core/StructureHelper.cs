/*
 * Extension methods on IGraph that find named elements in the user-selection configurator
 * structure. Most pass a page name and an element name to UserSelectionStructureHelper. The pages
 * are "Diagnostics", "Management" or "System", and the element names must match those defined in
 * the structure. GetAccessoryMlfbOption works differently: it looks up the "Mlfb" child of an
 * element already taken from the accessories list. Callers fetch the list with
 * GetDiagnosticsAccessoriesList, iterate its elements, and pass each one here to reach that
 * accessory's Mlfb string.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.NetworkManagementAndDiagnostics.SystemConfigurator.Core;

public static class StructureHelper
{
    /// <summary>
    /// Searches under the given list element rather than on a page. The return is declared
    /// nullable, so callers must handle a missing child.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString? GetAccessoryMlfbOption(this IGraph model, UserSelectionConfiguratorListElement accessoryListElement)
    {
        return UserSelectionStructureHelper.GetChildString(model, accessoryListElement, "Mlfb");
    }


    /// <summary>
    /// The only lookup here that returns a list rather than an optional string. Its elements feed
    /// GetAccessoryMlfbOption.
    /// </summary>
    public static UserSelectionConfiguratorList GetDiagnosticsAccessoriesList(this IGraph model)
    {
        return UserSelectionStructureHelper.GetListOnPage(model, "Diagnostics", "AccessoriesList");
    }

    /// <summary>
    /// Analyzer, evaluate, info text, layer and tap lookups all sit on the "Diagnostics" page next
    /// to the diagnostics article choices.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString GetDiagnosticsAnalyzerMlfbOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "AnalyzerMlfb");
    }

    /// <summary>
    /// The Diagnostics and Management pages each have their own delivery type element, so the two
    /// selections are stored separately.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString GetDiagnosticsDeliveryTypeOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "DiagnosticsDeliveryType");
    }

    public static UserSelectionConfiguratorOptionalString GetDiagnosticsEvaluateOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "Evaluate");
    }

    public static UserSelectionConfiguratorOptionalString GetDiagnosticsInfoTextOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "InfoText");
    }

    public static UserSelectionConfiguratorOptionalString GetDiagnosticsLayerOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "Layer");
    }

    /// <summary>
    /// Holds the chosen diagnostics article number, distinct from the analyzer and tap article
    /// numbers on the same page.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString GetDiagnosticsMlfbOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "DiagnosticsMlfb");
    }

    /// <summary>
    /// Paired with GetManagementNodeCountOption, which reads the same kind of value from the
    /// "Management" page.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString GetDiagnosticsNodeCountOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "DiagnosticsNodeCount");
    }

    public static UserSelectionConfiguratorOptionalString GetDiagnosticsTapMlfbOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "TapMlfb");
    }

    /// <summary>
    /// Names end in "UpdateArticles" on both pages and are separate from the plain update option
    /// below.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString GetDiagnosticsUpdateArticlesOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "DiagnosticsUpdateArticles");
    }

    /// <summary>
    /// The Diagnostics element is named "DiagnosticsUpdate", while the Management counterpart is
    /// named "ManagementUpgrade".
    /// </summary>
    public static UserSelectionConfiguratorOptionalString GetDiagnosticsUpdateOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Diagnostics", "DiagnosticsUpdate");
    }


    public static UserSelectionConfiguratorOptionalString GetManagementDeliveryTypeOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Management", "ManagementDeliveryType");
    }

    public static UserSelectionConfiguratorOptionalString GetManagementMlfbOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Management", "ManagementMlfb");
    }

    public static UserSelectionConfiguratorOptionalString GetManagementNodeCountOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Management", "ManagementNodeCount");
    }

    public static UserSelectionConfiguratorOptionalString GetManagementUpdateArticlesOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Management", "ManagementUpdateArticles");
    }

    /// <summary>
    /// Reads the element named "ManagementUpgrade", not "ManagementUpdate". Callers go by the
    /// method name, so the element name must stay as it is.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString GetManagementUpdateOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Management", "ManagementUpgrade");
    }

    /// <summary>
    /// An element on the "Management" page. ServiceWrapper.GetNetworkOptions supplies the two
    /// values "NMS" and "INS" it can take.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString GetManagementNetworkOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Management", "ManagementNetworkOption");
    }

    /// <summary>
    /// The only lookup on the "System" page.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString GetSystemChooserOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "System", "SystemChooser");
    }

    /// <summary>
    /// Reads from the "Management" page despite its position after the System lookup. The return is
    /// declared nullable, unlike the other page lookups, so callers must check for null.
    /// </summary>
    public static UserSelectionConfiguratorOptionalString? GetOperatingSystemInfoOption(this IGraph model)
    {
        return UserSelectionStructureHelper.GetStringOnPage(model, "Management", "OperatingSystemInfo");
    }
}
