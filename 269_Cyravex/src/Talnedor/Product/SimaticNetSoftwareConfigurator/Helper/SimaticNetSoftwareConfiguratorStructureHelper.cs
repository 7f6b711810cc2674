/*
 * Maps each named field of the user selection model to its typed option. Page-level options are
 * found on "MainPage" by key, while row-level options are found as children of a given list
 * element. Callers therefore first get a list option, read its rows, and then pass a row in. The
 * key strings must match the page structure that the import and export use, so renaming one here
 * breaks the lookup of that field.
 */
using Cyravex.Graph;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;

namespace Cyravex.Talnedor.Product.SimaticNetSoftwareConfigurator.Helper
{
    /// <summary>
    /// Use this to create a proper structure for the xml import and export.
    /// </summary>
    class SimaticNetSoftwareConfiguratorStructureHelper
    {
        public static UserSelectionConfiguratorList GetAllSoftwareListOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "MainPage", "AllSoftware");
        }

        public static UserSelectionConfiguratorOptionalString GetConnectionOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "Connection");
        }

        public static UserSelectionConfiguratorOptionalString GetExistingCpIpcOption(IGraph model)
        {
            // The value stored under "ExistingIpc" is read by SimaticNetSoftwareConfiguratorHelper
            // as a device id in the solution graph.
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "ExistingIpc");
        }

        public static UserSelectionConfiguratorOptionalString GetExistingProcessorMlfbOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            // The available values of this per-row option become the processor ids when no IPC
            // device supplies one.
            return UserSelectionStructureHelper.GetChildString(model, articleRow, "ExistingProcessorMlfb");
        }

        public static UserSelectionConfiguratorList GetExistingProcessorsListOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "MainPage", "ExistingProcessors");
        }

        public static UserSelectionConfiguratorList GetProcessorSoftwareListOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildList(model, articleRow, "ProcessorSoftware");
        }

        public static UserSelectionConfiguratorOptionalBool GetSoftwareChosenOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildBool(model, articleRow, "SoftwareChosen");
        }

        public static UserSelectionConfiguratorList GetSoftwareListOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetListOnPage(model, "MainPage", "Software");
        }

        public static UserSelectionConfiguratorOptionalString GetSoftwareMlfbOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildString(model, articleRow, "SoftwareMlfb");
        }

        public static UserSelectionConfiguratorOptionalBool GetSoftwareStatusOption(IGraph model, UserSelectionConfiguratorListElement articleRow)
        {
            return UserSelectionStructureHelper.GetChildBool(model, articleRow, "SoftwareStatus");
        }
    }
}
