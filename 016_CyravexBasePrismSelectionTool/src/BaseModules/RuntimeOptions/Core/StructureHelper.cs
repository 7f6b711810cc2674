/*
 * Reads back the string options that RuntimeOptionFactory creates on the "MainPage" composition,
 * one accessor per option. Each accessor is a by-name lookup through
 * UserSelectionStructureHelper.GetStringOnPage. The page and option names are literal strings that
 * must match the factory's.
 */
using Cyravex.Talnedor.Base.UserSelection.Engine.Core;
using Cyravex.Talnedor.Base.UserSelection.Engine.Helper;
using Cyravex.Talnedor.Base.UserSelection.Engine.Model;
using Cyravex.Graph;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.RuntimeOptions.Core
{
    public static class StructureHelper
    {
        public static UserSelectionConfiguratorOptionalString GetCpuMlfbOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "CpuMlfb");
        }

        public static UserSelectionConfiguratorOptionalString GetControlDeviceTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "ControlDeviceType");
        }

        public static UserSelectionConfiguratorOptionalString GetPanelTypeOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "PanelType");
        }

        public static UserSelectionConfiguratorOptionalString GetPanelMlfbOption(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "PanelMlfb");
        }

        /// <summary>
        /// Unlike the other accessors, its name lacks the Option suffix, but it returns the same
        /// kind of option.
        /// </summary>
        public static UserSelectionConfiguratorOptionalString GetGraphPathValues(IGraph model)
        {
            return UserSelectionStructureHelper.GetStringOnPage(model, "MainPage", "GraphPathValues");
        }
    }
}
